/*
 * Builds master collective-agreement records (ConvenioMaestro) from two sources: an agreement
 * object received from a server, and XML data downloaded from an agreement web server. For the web
 * source, a list XML is parsed into list DTOs, and each DTO's code names a per-agreement XML file
 * that GetConvenioWeb downloads and deserializes. Both sources either fill a new agreement or
 * merge into the stored agreement with the highest Anyo for the same social-security agreement
 * code. AddDatosGenerales writes the general fields for both paths. The paths share the
 * repository, the ConveniosCloner and the ConveniosWebUrl base address.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService
    {
        /// <summary>
        /// Copies a server agreement wholesale into an empty one, or copies only its document and
        /// IT guarantees into an existing one.
        /// </summary>
        private IConveniosCloner ConveniosCloner { get; set; }

        #region GetConvenioFromConvenioWeb
        /// <summary>
        /// Returns either a fresh copy of convenioServer or the existing stored agreement updated
        /// from it. An existing one is looked up only when actualizarConvenioExistente is true, so
        /// with false a new agreement is always produced even if a matching one is stored.
        /// </summary>
        private ConvenioMaestro GetConvenioMaestroFromConvenioServer(ConvenioMaestro convenioServer, IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacion, IList<CategoriaConvenioRelacionDto> categoriasRelacion, Boolean actualizarConvenioExistente)
        {
            // Both collections of the server agreement are prepared before either the cloning path
            // or the update path reads them.
            CreateTablaPagasGarantias(convenioServer.PagasExtra);
            CreateTablaPagasGarantias(convenioServer.GarantiasIt);
            ConvenioMaestro convenioNuevo = ConvenioFactory.CreateConvenioEmpty();


            ConvenioMaestro convenioExistente = null;

            if(actualizarConvenioExistente)
            {
                // Picks the stored agreement with the same social-security code and the highest
                // Anyo, compared as a string. With four-digit years, "2023" sorts above "2022".
                convenioExistente = this.RepositoryFactory.GetAll<ConvenioMaestro>()
                .Where(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == convenioServer.ConvenioSeguridadSocial.Codigo)
                .OrderByDescending(x => x.Anyo).FirstOrDefault();
            }

            var convenioSeguridadSocial = GetOrCreateConvenioSeguridadSocial(convenioServer.ConvenioSeguridadSocial.Descripcion, convenioServer.ConvenioSeguridadSocial.Codigo);
            // An update keeps the existing agreement's code, while a new agreement gets a code
            // from GetCodigoConvenioFactible.
            convenioServer.Codigo = convenioExistente?.Codigo ?? GetCodigoConvenioFactible();

            // The document data is decompressed before cloning, so both paths copy the
            // decompressed bytes. A document with no name keeps its data unchanged.
            if (convenioServer.Documento != null && !String.IsNullOrEmpty(convenioServer.Documento.Nombre))
                convenioServer.Documento.Data = FileHelper.Decompress(convenioServer.Documento.Data);

            if (convenioExistente == null)
            {
                ConveniosCloner.Clone<ConvenioMaestro>(
                    convenioServer,
                    convenioNuevo
                    );
            }
            else
            {
                // From here convenioNuevo and convenioExistente are the same instance, so every
                // Add call below modifies the stored entity in place.
                convenioNuevo = convenioExistente;
                AddDatosGenerales(convenioServer.Descripcion, convenioServer.Anyo, convenioServer.FechaAplicacion,
                    convenioServer.FechaEntradaVigor, convenioServer.FechaCaducidad, convenioServer.AmbitoAplicacion,
                    convenioServer.Boletin, convenioServer.ConvenioSeguridadSocial.Descripcion, convenioServer.ConvenioSeguridadSocial.Codigo,
                    convenioNuevo, convenioExistente, convenioServer.HorasTrabajoAnyo, convenioServer.FechaRevision, convenioServer.DiasTrabajoAnyo, convenioServer.PeriodoCambioAntiguedad
                    );

                AddDiasPermiso(convenioServer, convenioNuevo);
                ConveniosCloner.CloneDocumento(convenioServer, convenioNuevo);
                // In this call the server relations go in the fourth argument, while the web path
                // passes its own relation list in the third.
                AddConceptosSalariales(convenioNuevo, convenioExistente, null, conceptosRelacion, null, false);
                AddPagasExtras(convenioNuevo, convenioExistente, convenioServer, false);
                ConveniosCloner.CloneGarantiasIT(convenioServer, convenioNuevo);
                AddCategorias(convenioNuevo, convenioExistente, convenioServer, conceptosRelacion, categoriasRelacion);
            }

            // Set last so the social-security agreement from GetOrCreateConvenioSeguridadSocial
            // replaces whatever object the clone copied from the server.
            convenioNuevo.ConvenioSeguridadSocial = convenioSeguridadSocial;

            return convenioNuevo;
        }


        #endregion

        #region TakeConveniosFromConvenioWeb

        /// <summary>
        /// Turns the list XML into one DTO per row, skipping one hard-coded code. Returns an empty
        /// list for a null or empty string. Year and entry-into-force dates that fail to parse
        /// throw out of the method, while publication and expiry dates that fail only stay unset.
        /// </summary>
        private IList<ConvenioWebListDto> GetConveniosWebListDto(string xml)
        {
            List<ConvenioWebListDto> listado = new List<ConvenioWebListDto>();

            if (!String.IsNullOrEmpty(xml))
            {
                // deserializar el objeto
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(root));

                using (System.IO.TextReader reader = new System.IO.StringReader(xml))
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(reader))
                {
                    var response = (root)serializer.Deserialize(xmlReader);

                    if (response != null)
                    {
                        foreach (var row in response.row)
                        {
                            ConvenioWebListDto dto = new ConvenioWebListDto();


                            // Example: "C1234.PDF" becomes "c1234". The Replace is case-sensitive,
                            // so a lowercase ".pdf" suffix would remain in the code.
                            dto.CodigoWebExterno = row.Documento.Replace(".PDF", "").Safe().Trim().ToLower();

                            if (String.Equals(dto.CodigoWebExterno, "C0002000", StringComparison.OrdinalIgnoreCase)){ //EXCEPCION POR CONVENIO SALIDO ERRORES EN EL XML
                                continue;
                            }

                            // A territory other than "ESPAÑA" is appended. For example, Convenio
                            // "HOSTELERIA" with Territorio "MADRID" gives "HOSTELERIA DE MADRID".
                            dto.Descripcion = row.Convenio.Safe().Trim() + (row.Territorio.Safe().Trim() == "ESPAÑA" ? String.Empty : " DE " + row.Territorio.Safe().Trim());

                            // Convert.ToDateTime parses with the current culture, and only the
                            // year of the entry-into-force date is kept.
                            dto.Anyo = Convert.ToDateTime(row.Vigencia.Safe()).Year.ToString();

                            dto.AmbitoAplicacion = row.Ambito;

                            try
                            {
                                // Publicacion is read as "date, bulletin". For example,
                                // "12/03/2021, BOE" gives FechaAplicacion 12/03/2021 and Boletin
                                // "BOE". If the date fails to parse, the next line does not run
                                // and Boletin stays null as well.
                                dto.FechaAplicacion = Convert.ToDateTime(row.Publicacion.Safe().Split(',').FirstOrDefault().Safe().Trim());
                                dto.Boletin = row.Publicacion.Safe().Split(',').Count() > 1 ? row.Publicacion.Safe().Split(',')[1].Safe().Trim() : null;
                            }
                            catch (Exception ex)
                            {
                                //Se ha producido un error al tratar los caracteres especiales de algún convenio
                            }

                            dto.FechaEntradaVigor = Convert.ToDateTime(row.Vigencia.Safe());

                            try
                            {
                                // Only exactly two comma-separated parts are used. The first part,
                                // split on spaces, gives a registry code plus an expiry date when
                                // it has two tokens, or just the expiry date when it has one. Any
                                // other shape leaves both unset.
                                string[] parameters = row.Codigo_y_duracion.Split(',');
                                if (parameters != null && parameters.Length == 2)
                                {
                                    var param = parameters[0].Split(' ');
                                    if (param != null)
                                    {
                                        if (param.Length == 2)
                                        {
                                            dto.CodigoRegistro = param[0].Safe();
                                            dto.FechaCaducidad = Convert.ToDateTime(param[1]);
                                        }
                                        else if (param.Length == 1)
                                        {
                                            dto.FechaCaducidad = Convert.ToDateTime(param[0]);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                //se ha producido un error al decodificar la fecha de caducidad. Este campo ha sido anulado
                            }


                            listado.Add(dto);
                        }
                    }
                }
            }

            return listado;
        }

        /// <summary>
        /// Returns the agreement's salary concept catalog, or an empty list when nothing could be
        /// downloaded.
        /// </summary>
        private IList<CPTO_IT> GetConceptosConvenioWeb(ConvenioWebListDto convenioWebList)
        {
            var convenioWeb = GetConvenioWeb(convenioWebList);
            return convenioWeb != null ? convenioWeb.CATALOGO_CPTOS_RETRIB.ToList() : new List<CPTO_IT>();
        }

        /// <summary>
        /// The agreement's file on the agreement web server (the setting ConveniosWebUrl, this
        /// machine unless set), or null when it is empty.
        /// </summary>
        private CONVENIO_XML GetConvenioWeb(ConvenioWebListDto convenioWebList)
        {
            CONVENIO_XML convenioWeb = null;

            // The file name is the lowercased external code plus ".xml", for example "c1234.xml"
            // appended to ConveniosWebUrl.
            var downloadfile = ConveniosWebUrl + convenioWebList.CodigoWebExterno + ".xml";
            var user = "<user>";
            var password = "<password>";

            // A null or empty download skips deserialization, so the method returns null.
            var xml = Ralrolio.Core.Application.Helpers.FileHelper.DownloadFileXML(downloadfile, user, password);

            if (!String.IsNullOrEmpty(xml))
            {
                // deserializar el objeto
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CONVENIO_XML));

                using (System.IO.TextReader reader = new System.IO.StringReader(xml))
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(reader))
                {
                    convenioWeb = (CONVENIO_XML)serializer.Deserialize(xmlReader);
                }
            }

            return convenioWeb;
        }


        /// <summary>
        /// Builds a ConvenioMaestro from a downloaded agreement. Every call looks for the latest
        /// stored agreement with the same social-security code. The general data is written only
        /// when no such agreement exists.
        /// </summary>
        private ConvenioMaestro GetConvenioMaestroFromConvenioWeb(CONVENIO_XML convenioWeb, ConvenioWebListDto convenioWebList, IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacion, DatosAntiguedadDto datosAntiguedad)
        {
            // The new agreement is created from the ConceptosPagasGarantias record whose code is
            // 2.
            ConvenioMaestro convenioNuevo = ConvenioFactory.CreateConvenioMaestro(
                this.RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(
                    ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)
                )
            );

            var convenioExistente = this.RepositoryFactory.GetAll<ConvenioMaestro>()
                                            .Where(x => x.ConvenioSeguridadSocial != null && x.ConvenioSeguridadSocial.Codigo == convenioWeb.DATOS_GENERALES.CODIGO_SS)
                                            .OrderByDescending(x => x.Anyo).FirstOrDefault();

            // Set before branching, so even an agreement that receives nothing else carries its
            // social-security agreement and external code.
            convenioNuevo.ConvenioSeguridadSocial = GetOrCreateConvenioSeguridadSocial(convenioWeb.DATOS_GENERALES.NOMBRE, convenioWeb.DATOS_GENERALES.CODIGO_SS);
            convenioNuevo.CodigoWebExterno = convenioWebList.CodigoWebExterno;

            if (convenioExistente == null)
            {
                // Hours come from the salary table with the highest AÑO. This needs at least one
                // table, because with none FirstOrDefault yields null and the property access
                // throws.
                var horasConvenio = (int)convenioWeb.TABLAS_SALARIALES.OrderByDescending(x => x.AÑO).FirstOrDefault().COMPUTO_HORAS.COMPUTO_HORAS_TOTAL;

                // A new agreement starts with the current date as revision date, 224 working days
                // a year and seniority changing in the month it falls due.
                AddDatosGenerales(convenioWebList.Descripcion, convenioWebList.Anyo, convenioWebList.FechaAplicacion,
                    convenioWebList.FechaEntradaVigor, convenioWebList.FechaCaducidad, convenioWebList.AmbitoAplicacion,
                    convenioWebList.Boletin, convenioWeb.DATOS_GENERALES.NOMBRE, convenioWeb.DATOS_GENERALES.CODIGO_SS,
                    convenioNuevo, convenioExistente, horasConvenio, DateTime.Now, 224, PeriodoCambioAntiguedad.MesVencimiento);

                // The new path also adds IT guarantees, which the update path below does not.
                AddConceptosSalariales(convenioNuevo, convenioExistente, conceptosRelacion, null, null, false);
                AddPagasExtras(convenioNuevo, convenioExistente, null, false);
                AddGarantiasIT(convenioNuevo, convenioExistente, null, false);
                AddCategorias(convenioWeb, convenioNuevo, convenioExistente, conceptosRelacion, datosAntiguedad);
            }
            else
            {
                // When the external codes differ, no Add step runs. The returned object is then
                // the fresh agreement with only its social-security agreement and external code
                // set.
                if (convenioExistente.CodigoWebExterno == convenioNuevo.CodigoWebExterno)
                {
                    //Mismo codigo webExterno --> Actualizar Conceptos, Pagas Extra y Categorias
                    convenioNuevo = convenioExistente;
                    // Here convenioNuevo is the stored entity, so the concepts, extra payments and
                    // categories are merged into it in place.
                    AddConceptosSalariales(convenioNuevo, convenioExistente, conceptosRelacion, null, null, false);
                    AddPagasExtras(convenioNuevo, convenioExistente, null, false);
                    AddCategorias(convenioWeb, convenioNuevo, convenioExistente, conceptosRelacion, datosAntiguedad);
                }
            }

            return convenioNuevo;
        }

        /// <summary>
        /// Writes the general fields onto convenioNuevo. When convenioExistente is non-null, it is
        /// the same instance as convenioNuevo in every call shown here.
        /// </summary>
        private void AddDatosGenerales(string descripcionConvenio, string anyo, DateTime? fechaAplicacion, DateTime? fechaEntradaVigor,
            DateTime? fechaCaducidad, string ambito, string boletin, string descripcionConvenioSS, string codigoConvenioSS,
            Convenio convenioNuevo, Convenio convenioExistente, int horasTrabajoAnyo, DateTime? fechaRevision = null, int? diasTrabajoAnyo = null, PeriodoCambioAntiguedad? periodoCambioAntiguedad = null)
        {
            // A new agreement always takes the given description. On an update, the description is
            // overwritten only if the stored one is non-empty, so an empty stored description
            // stays empty.
            if (convenioExistente == null)
                convenioNuevo.Descripcion = descripcionConvenio;
            else if (!String.IsNullOrEmpty(convenioNuevo.Descripcion))
                convenioNuevo.Descripcion = descripcionConvenio;

            convenioNuevo.Anyo = anyo;
            convenioNuevo.FechaAplicacion = fechaAplicacion;
            // The publication date is always set equal to the application date.
            convenioNuevo.FechaPublicacion = fechaAplicacion;
            convenioNuevo.FechaEntradaVigor = fechaEntradaVigor;
            convenioNuevo.FechaCaducidad = fechaCaducidad;
            convenioNuevo.AmbitoAplicacion = ambito;
            convenioNuevo.Boletin = boletin;
            // This runs on every call, so the update path in GetConvenioMaestroFromConvenioServer
            // looks up the social-security agreement twice.
            convenioNuevo.ConvenioSeguridadSocial = GetOrCreateConvenioSeguridadSocial(descripcionConvenioSS, codigoConvenioSS);
            convenioNuevo.Codigo = convenioExistente != null ? convenioExistente.Codigo : GetCodigoConvenioFactible();
            // Assigned even when null, which clears any stored revision date on an update.
            convenioNuevo.FechaRevision = fechaRevision;
            // Zero or negative hours keep the current value. For the days and seniority period,
            // the same happens when null is passed, and for days also when zero or negative.
            if (horasTrabajoAnyo > 0)
                convenioNuevo.HorasTrabajoAnyo = horasTrabajoAnyo;
            if (diasTrabajoAnyo != null && diasTrabajoAnyo > 0)
                convenioNuevo.DiasTrabajoAnyo = diasTrabajoAnyo.Value;
            if (periodoCambioAntiguedad != null)
                convenioNuevo.PeriodoCambioAntiguedad = periodoCambioAntiguedad.Value;
        }

        #endregion
    }
}
