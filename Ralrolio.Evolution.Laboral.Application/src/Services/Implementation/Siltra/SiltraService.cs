/*
 * Builds a per-account overview of bank data for the companies and work centres tied to one SILTRA
 * authorised user, then writes chosen rows into an XML bank-data communication file.
 * GetEmpresasComunicacionDatosBancarios reads the labour companies and drops those the
 * authorization manager reports as inaccessible. It keeps the centres whose social-security setup
 * points to the given autorizado and emits one row per bank account, flagging rows and companies
 * that lack an IBAN. GenerarFicheroComunicacionDatosBancarios turns such rows into
 * AccionDatosBancarios entries and serializes them. The file name and the ReferenciaExterna inside
 * the XML share one random reference, picked so the name does not clash with an existing file.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using CuentaCotizacion = Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios.CtaCot;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    /// <summary>
    /// Holds no data of its own between calls: its only state is the injected services, and each
    /// method reads the repository afresh.
    /// </summary>
    public class SiltraService : ISiltraService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Dependencied Services

        /// <summary>
        /// Filled by Unity property injection after construction, so it is not available inside the
        /// constructor.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory { get; set; }

        [Dependency]
        public ITypeAdapter TypeAdapter { get; set; }

        private IPreferenciaService PreferenciaService { get; set; }

        private IAuthorizationManager AuthorizationManager { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Preferences and authorization arrive by constructor injection, unlike the repository
        /// factory and adapter, which are set as properties.
        /// </summary>
        public SiltraService(IPreferenciaService preferenciaService, IAuthorizationManager authorizationManager)
        {
            this.PreferenciaService = preferenciaService;
            this.AuthorizationManager = authorizationManager;
        }

        #endregion

        /// <summary>
        /// Returns the AutorizadoSistemaRed entities from the repository projected to DTOs,
        /// typically to pick the autorizado passed to the other two methods.
        /// </summary>
        public IList<AutorizadoSistemaRedDto> GetAutorizados()
        {
            return RepositoryFactory.GetAll<AutorizadoSistemaRed>().ProjectedAsCollection<AutorizadoSistemaRed, AutorizadoSistemaRedDto>();
        }

        /// <summary>
        /// With a null autorizado no centre is selected, so every company is dropped and the result
        /// is an empty list.
        /// </summary>
        public IList<EmpresaComunicacionDatosBancariosDto> GetEmpresasComunicacionDatosBancarios(AutorizadoSistemaRedDto autorizado)
        {
            var ret = new List<EmpresaComunicacionDatosBancariosDto>();

            var empresas = RepositoryFactory.GetAll<EmpresaLaboral>()
                                            .Select(item => new
                                            {
                                                item.Id,
                                                item.Empresa.Codigo,
                                                Nombre = item.Empresa.NombreEmpresa,
                                                item.Empresa.RazonSocial,
                                                item.Empresa.NombrePersona,
                                                item.Empresa.Apellido,
                                                item.Empresa.SegundoApellido,
                                                item.Empresa.NifCif,
                                                item.MainCentro,
                                                item.Centros
                                            }).ToList();

            // Returns company Ids, not codes, which the loop below compares against empresa.Id to
            // skip inaccessible companies.
            var codigos = this.AuthorizationManager.EmpresasWithoutAccess(empresas.Select(x => x.Id).ToList());

            foreach (var empresa in empresas.OrderBy(x => x.Codigo))
            {
                if (codigos.Any(x => x == empresa.Id))
                    continue;

                var empresaComDatosBancarios = new EmpresaComunicacionDatosBancariosDto
                {
                    Id = empresa.Id,
                    CodigoEmpresa = empresa.Codigo,
                    NombreEmpresa = empresa.Nombre,
                    Centros = new System.Collections.ObjectModel.ObservableCollection<CentroComunicacionDatosBancariosDto>()
                };

                // Collects the main centre and secondary centres in one list so they share a
                // single ordering by Codigo.
                var centros = new List<Centro>();

                if (autorizado != null)
                {

                    // A centre qualifies only when it has a social-security setup, is not marked
                    // NoIncluirProyectoCreta and names this exact autorizado by Id; MainCentro
                    // itself must be non-null here.
                    if (empresa.MainCentro.ConfiguracionSeguridadSocial != null && !empresa.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta &&
                        empresa.MainCentro.ConfiguracionSeguridadSocial.AutorizadoSistemaRed != null &&
                        empresa.MainCentro.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id == autorizado.Id)
                    {
                        centros.Add(empresa.MainCentro);
                    }

                    // Same filter as for the main centre, applied to the company's other centres.
                    centros.AddRange(empresa.Centros.Where(x => x.ConfiguracionSeguridadSocial != null && !x.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta &&
                                                                x.ConfiguracionSeguridadSocial.AutorizadoSistemaRed != null &&
                                                                x.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id == autorizado.Id));
                }


                // A centre with several bank accounts yields one row per account, and a centre
                // with none still yields one row with empty account fields.
                foreach (var centro in centros.OrderBy(x => x.Codigo))
                {

                    CentroComunicacionDatosBancariosDto centroCtaBancaria;
                    // A null or empty CuentasBanco falls through to the single placeholder row
                    // below.
                    if (centro.CuentasBanco != null && centro.CuentasBanco.Count > 0)
                    {
                        foreach (var cb in centro.CuentasBanco)
                        {
                            centroCtaBancaria = new CentroComunicacionDatosBancariosDto
                            {
                                Id = centro.Id,
                                CodigoCentro = centro.Codigo,
                                NombreCentro = centro.Nombre
                            };

                            // Either pattern counts as a personal identifier, for example
                            // "12345678Z" through the first or "X1234567L" through the second.
                            // Each anchor binds to its own alternative, and the first alternative
                            // of the second pattern is not anchored. NifCif must not be null,
                            // since Regex.IsMatch throws on a null input.
                            if (Regex.IsMatch(empresa.NifCif, @"^[0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[KLM][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$") ||
                                Regex.IsMatch(empresa.NifCif, @"[X][0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[XYZ][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
                            {
                                // Personal holders get their full name, for example "Ana", "Ruiz",
                                // "Gil" gives "Ana Ruiz Gil"; a null part becomes an empty slot
                                // between the spaces.
                                centroCtaBancaria.RazonSocialPersona = string.Format("{0} {1} {2}", empresa.NombrePersona, empresa.Apellido, empresa.SegundoApellido);
                            }
                            else
                            {
                                centroCtaBancaria.RazonSocialPersona = empresa.RazonSocial;
                            }

                            centroCtaBancaria.NifCif = empresa.NifCif;
                            // Falls back to an empty string when the centre has no social-security
                            // setup or no labour regime.
                            centroCtaBancaria.Regimen = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.RegimenLaboral != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial : string.Empty;
                            // Uses the General cotización account, and only when CuentasCotizacion
                            // is present.
                            centroCtaBancaria.CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General) : string.Empty;

                            centroCtaBancaria.TipoCuenta = cb.TipoCuenta.ToString();
                            centroCtaBancaria.Orden = cb.Orden.ToString();
                            centroCtaBancaria.IBAN = cb.IBAN;

                            // Only an exactly empty IBAN counts here; a null IBAN leaves the row
                            // unflagged. One flagged row is enough to flag the whole company.
                            if (centroCtaBancaria.IBAN == string.Empty)
                            {
                                empresaComDatosBancarios.Incomplete = true;
                                centroCtaBancaria.Incomplete = true;
                            }

                            empresaComDatosBancarios.Centros.Add(centroCtaBancaria);
                        }
                    }
                    else
                    {
                        // Placeholder row for a centre without bank accounts, built with the same
                        // holder and regime rules as the per-account rows above.
                        centroCtaBancaria = new CentroComunicacionDatosBancariosDto
                        {
                            Id = centro.Id,
                            CodigoCentro = centro.Codigo,
                            NombreCentro = centro.Nombre
                        };

                        // Same personal-identifier test as for per-account rows, so both row kinds
                        // name the holder the same way.
                        if (Regex.IsMatch(empresa.NifCif, @"^[0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[KLM][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$") ||
                            Regex.IsMatch(empresa.NifCif, @"[X][0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[XYZ][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
                        {
                            centroCtaBancaria.RazonSocialPersona = string.Format("{0} {1} {2}", empresa.NombrePersona, empresa.Apellido, empresa.SegundoApellido);
                        }
                        else
                        {
                            centroCtaBancaria.RazonSocialPersona = empresa.RazonSocial;
                        }

                        centroCtaBancaria.NifCif = empresa.NifCif;
                        centroCtaBancaria.Regimen = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.RegimenLaboral != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial : string.Empty;
                        centroCtaBancaria.CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General) : string.Empty;

                        // Empty account fields mark the row as having no bank data.
                        centroCtaBancaria.TipoCuenta = string.Empty;
                        centroCtaBancaria.Orden = string.Empty;
                        centroCtaBancaria.IBAN = string.Empty;

                        // IBAN was just set to empty, so this branch always flags both the row and
                        // its company as incomplete.
                        if (centroCtaBancaria.IBAN == string.Empty)
                        {
                            empresaComDatosBancarios.Incomplete = true;
                            centroCtaBancaria.Incomplete = true;
                        }

                        empresaComDatosBancarios.Centros.Add(centroCtaBancaria);
                    }
                }

                // Companies with no qualifying centres are omitted entirely.
                if (empresaComDatosBancarios.Centros.Count > 0)
                {
                    ret.Add(empresaComDatosBancarios);
                }
            }


            return ret;
        }

        #region Generación del fichero

        /// <summary>
        /// Expects rows shaped like those from GetEmpresasComunicacionDatosBancarios, each with a
        /// non-null NifCif and CodigoCuentaCotizacion. Returns the full path of the written file.
        /// </summary>
        public string GenerarFicheroComunicacionDatosBancarios(IList<CentroComunicacionDatosBancariosDto> centros, AutorizadoSistemaRedDto autorizado, TipoComunicacionDatosBancariosEnum tipoComunicacion, string directorio)
        {
            ComunicacionDatosBancarios comunicacion = new ComunicacionDatosBancarios();

            string referenciaExterna = string.Empty;
            var nombreFichero = "DatosBancarios";
            var extension = ".xml";
            // Returns a path that did not exist yet and, through the ref argument, the reference
            // embedded in that file name.
            string ret = GetRutaFicheroSalida(directorio, nombreFichero, ref referenciaExterna, extension);

            // autorizado must be non-null; its ClaveAutorizacion goes into the document header.
            comunicacion.Autorizado = autorizado.ClaveAutorizacion;
            comunicacion.ReferenciaExterna = referenciaExterna;

            IList<AccionDatosBancarios> accionesDatosBancarios = new List<AccionDatosBancarios>();
            foreach (var datosBanco in centros)
            {
                var accion = new AccionDatosBancarios();

                var ccc = new CuentaCotizacion();
                ccc.Regimen = datosBanco.Regimen;
                // The cotización code is split at position 2: arguments (0, 2) give Provincia and
                // (2, 9) give Numero.
                ccc.Provincia = datosBanco.CodigoCuentaCotizacion.SubstringSafe(0, 2);
                ccc.Numero = datosBanco.CodigoCuentaCotizacion.SubstringSafe(2, 9);

                accion.Ccc = ccc;
                accion.TipoMovimiento = TipoMovimiento.URSDatosBancarios;

                // Alta/modificación requests produce TipoAccion.Item1; every other communication
                // type produces Item2.
                if (tipoComunicacion == TipoComunicacionDatosBancariosEnum.TipoComunicacionDatosBancariosEnum_AltaModificacion)
                    accion.TipoAccion = TipoAccion.Item1;
                else
                    accion.TipoAccion = TipoAccion.Item2;

                var datosBancarios = new DatosBancarios();
                datosBancarios.IBAN = datosBanco.IBAN;

                var titular = new Titular();
                titular.NombreTitular = datosBanco.RazonSocialPersona;

                var ipf = new Ipf();
                // The patterns are tried in order, so a value matching the first gets "1" even if
                // it also matches the second, and anything matching neither gets "9".
                if (Regex.IsMatch(datosBanco.NifCif, @"^[0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[KLM][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
                    ipf.TipoIpf = "1";
                else if (Regex.IsMatch(datosBanco.NifCif, @"[X][0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[XYZ][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
                    ipf.TipoIpf = "6";
                else
                    ipf.TipoIpf = "9";

                // Left-pads to ten characters, for example "12345678Z" becomes "012345678Z";
                // longer values stay unchanged.
                ipf.NumeroIpf = datosBanco.NifCif.PadLeft(10, '0');
                titular.IpfTitular = ipf;
                datosBancarios.Titular = titular;
                accion.DatosBancarios = datosBancarios;

                accionesDatosBancarios.Add(accion);
            }

            // With no rows the action array is left unset rather than assigned an empty array.
            if (accionesDatosBancarios.Count > 0)
                comunicacion.AccionDatosBancarios = accionesDatosBancarios.ToArray();

            XmlSerializer serializerFicheroSalida = new XmlSerializer(typeof(ComunicacionDatosBancarios));

            // The append flag is false, so the target is created or overwritten, and the XML is
            // written as ISO-8859-1.
            System.IO.TextWriter writerFicheroSalida = new System.IO.StreamWriter(ret, false, Encoding.GetEncoding("ISO-8859-1"));
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Declares the xsi prefix on the root element of the serialized document.
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            serializerFicheroSalida.Serialize(writerFicheroSalida, comunicacion, ns);

            // Closing flushes the buffered XML to disk; the returned path is only complete after
            // this.
            writerFicheroSalida.Close();

            return ret;
        }

        /// <summary>
        /// Keeps drawing new references until the combined path names no existing file, and hands
        /// the last reference back so the caller can store it in the XML.
        /// </summary>
        private string GetRutaFicheroSalida(string directorio, string nombreFichero, ref string referenciaExterna, string extension)
        {
            string ret = string.Empty;
            do
            {
                referenciaExterna = GetReferenciaExterna();
                // Example path: directorio\DatosBancarios_R1234567.xml, joined with the system's separator.
                ret = System.IO.Path.Combine(directorio, string.Format("{0}{1}{2}{3}", nombreFichero, "_", referenciaExterna, extension));
            }
            while (System.IO.File.Exists(ret));
            return ret;
        }

        /// <summary>
        /// Random.Next excludes the upper bound, so the number runs from 1000000 to 9999998 and the
        /// result is always "R" plus seven digits, for example "R1234567".
        /// </summary>
        private string GetReferenciaExterna()
        {
            int minValue = 1000000;
            int maxValue = 9999999;

            Random rnd = new Random();
            return "R" + rnd.Next(minValue, maxValue);
        }

        #endregion

    }
}
