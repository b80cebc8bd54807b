/*
 * Builds one contract-extension DTO for each ficha referenced by a list of worker listing rows,
 * combining data from the ficha, the worker, the employing company's main centre and the listing
 * row's centre. All matching fichas are loaded in one query first. Then, for each ficha, separate
 * repository queries fetch the worker, the company and the centre, each projected into an
 * anonymous shape. Fields are filled partly in an object initializer and partly afterwards, and
 * some later assignments replace initializer values, so the order of those steps matters. The
 * method uses the class's RepositoryFactory and TypeAdapter and stores nothing on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ficha = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha;

    #endregion

    public partial class ContratoTrabajoService : IContratoTrabajoService
        {
            #region Metodos privados de instancia

            /// <summary>
            /// Obtiene la lista de trabajadores con los datos necesarios para realizar una prórroga.
            /// </summary>
            /// <param name="trabajadores">El conjunto de trabajadores de el que se desean obtener las prórrogas.</param>
            /// <returns>Una lista de pŕrrogas con los datos de los trabajadores.</returns>
            public IList<TrabajadorProrrogaDto> GetDatosProrrogaFromTrabajadores(IList<TrabajadorListadoDto> trabajadores)
            {
                // Accumulates one result per loaded ficha; it is returned as-is, so an empty input
                // or no matching fichas yields an empty list rather than null.
                var trabajadoresDatosProrrogas = new List<TrabajadorProrrogaDto>();
                // Collects the ficha ids referenced by the input rows; if several rows share an
                // id, it appears more than once, but the Contains filter below still loads that
                // ficha only once.
                var idsFichas = trabajadores.Select(t => t.IdFichaReferida).ToList();
                // Loads all requested fichas in a single query; ids with no stored ficha produce
                // no entry, and the result order follows this query, not the input list.
                var fichas = RepositoryFactory.GetAll<Ficha>()
                                              .Where(f => idsFichas.Contains(f.Id))
                                              .ToList();
                // Each iteration issues further repository queries for the worker, the company and
                // the centre, so the cost grows with the number of fichas.
                foreach (var ficha in fichas)
                {
                    // Picks the listing row that refers to this ficha; when two rows share the
                    // same ficha id, only the first one's prorroga data, centre and indicators are
                    // used.
                    var trabajadorFicha = trabajadores.Where(x => x.IdFichaReferida == ficha.Id)
                                                      .FirstOrDefault();
                    // First cannot fail here because the ficha was loaded only from ids taken from
                    // these same rows; this is the same row found just above, read again for its
                    // worker id.
                    var idTrabajador = trabajadores.Where(x => x.IdFichaReferida == ficha.Id)
                                                   .First()
                                                   .Id;
                    // Projects the worker, its nationality and its company's fiscal address in one
                    // query. A missing nationality becomes an empty name and a code of 0. The full
                    // name joins the name and both surnames with single spaces, e.g. "N", "A1",
                    // "A2" gives "N A1 A2".
                    var t = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Id == idTrabajador).Select(
                            item =>
                            new
                                {
                                    item.EmpresaId,
                                    item.Id,
                                    item.FechaNacimiento,
                                    Nacionalidad = item.Nacionalidad != null ? item.Nacionalidad.Nombre : string.Empty,
                                    NacionalidadCodigo = item.Nacionalidad != null ? item.Nacionalidad.Codigo : 0,
                                    item.Empresa.Empresa,
                                    EmpresaNifCif = item.Empresa.Empresa.NifCif,
                                    EmpresaDomicilio = item.Empresa.Empresa.DomicilioFiscal,
                                    EmpresaPais = item.Empresa.Empresa.DomicilioFiscal.Pais,
                                    EmpresaPoblacion = item.Empresa.Empresa.DomicilioFiscal.Poblacion,
                                    EmpresaCodigoPostal = item.Empresa.Empresa.DomicilioFiscal.CodigoPostal,
                                    NombreCompleto = item.Nombre + " " + item.Apellido + " " + item.SegundoApellido,
                                    Nombre = item.Nombre,
                                    Apellido = item.Apellido,
                                    SegundoApellido = item.SegundoApellido,
                                    NIF = item.NifCif,
                                    NAF = item.NAF
                                }).FirstOrDefault();

                    // Takes the first address of the ficha's work centre whose DomicilioSocial
                    // description starts with "S"; it may be null, and the centre country, town
                    // and address fields below fall back to empty strings in that case.
                    var domicilioCentroTrabajo = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.Where(d => d.DomicilioSocial.Descripcion.StartsWith("S")).FirstOrDefault();

                    // Loads the company, and from its main centre the first representative flagged
                    // FirmaSeguridadSocial and the first address whose DomicilioSocial id is
                    // "SOC". Each representative field is taken separately, each from the first
                    // flagged representative, and these act as the fallback when the worker's
                    // centre has no such value.
                    var empresa =
                            RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => x.Id == t.EmpresaId).Select(
                                item =>
                                new
                                    {
                                        NifCif = item.Empresa.NifCif,
                                        item.Empresa,
                                        NombreRepresentanteCentroPrincipal =
                                    item.MainCentro.Representantes.Where(
                                        r => r.FirmaSeguridadSocial == true).Select(
                                            r => r.Nombre).FirstOrDefault(),
                                        Apellido1RepresentateCentroPrincipal =
                                    item.MainCentro.Representantes.Where(
                                        r => r.FirmaSeguridadSocial == true).Select(
                                            r => r.Apellido).FirstOrDefault(),
                                        Apellido2RepresentateCentroPrincipal =
                                    item.MainCentro.Representantes.Where(
                                        r => r.FirmaSeguridadSocial == true).Select(
                                            r => r.SegundoApellido).FirstOrDefault(),
                                        NifRepresentanteCentroPrincipal =
                                    item.MainCentro.Representantes.Where(
                                        r => r.FirmaSeguridadSocial == true).Select(
                                            r => r.NifCif).FirstOrDefault(),
                                        CargoRepresentanteCentroPrincipal =
                                    item.MainCentro.Representantes.Where(
                                        r => r.FirmaSeguridadSocial == true).Select(
                                            r => r.Cargo).FirstOrDefault(),
                                        DomicilioSocialCentroPrincipal =
                                    item.MainCentro.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").FirstOrDefault(),
                                        PoblacionCentroPrincipal =
                                    item.MainCentro.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(
                                            r => r.Poblacion).FirstOrDefault(),
                                        CodigoPostalCentroPrincipal =
                                    item.MainCentro.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(
                                            r => r.CodigoPostal).FirstOrDefault(),
                                        PaisEmpresa =
                                    item.MainCentro.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(
                                            r => r.Pais).FirstOrDefault()
                                    }).FirstOrDefault();

                    // Loads the centre named by the listing row (not the ficha's CentroTrabajo)
                    // with its flagged representative, its "SOC" address parts, its first CNAE
                    // code and its employment office; these values take priority over the
                    // company's main-centre values.
                    var centro = RepositoryFactory.GetAll<Centro>().Where(x => x.Id == trabajadorFicha.IdCentro).Select(
                        item =>
                        new
                            {
                                Ccc =
                            item.ConfiguracionSeguridadSocial,
                                Regimen =
                            item.ConfiguracionSeguridadSocial.RegimenLaboral,
                                NombreRepresentanteCentro =
                            item.Representantes.Where(
                                r => r.FirmaSeguridadSocial == true).Select(r => r.Nombre).
                                FirstOrDefault(),
                                Apellido1RepresentateCentro =
                            item.Representantes.Where(
                                r => r.FirmaSeguridadSocial == true).Select(
                                    r => r.Apellido).FirstOrDefault(),
                                Apellido2RepresentateCentro =
                            item.Representantes.Where(
                                r => r.FirmaSeguridadSocial == true).Select(
                                    r => r.SegundoApellido).FirstOrDefault(),
                                NifRepresentanteCentro =
                            item.Representantes.Where(
                                r => r.FirmaSeguridadSocial == true).Select(r => r.NifCif).
                                FirstOrDefault(),
                                CargoRepresentanteCentro =
                            item.Representantes.Where(
                                r => r.FirmaSeguridadSocial == true).Select(
                                    r => r.Cargo).FirstOrDefault(),
                                PaisCentro =
                            item.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(r => r.Pais).
                                FirstOrDefault(),
                                PoblacionCentro =
                            item.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").Select(
                                    r => r.Poblacion).FirstOrDefault(),
                                ActividadEconomica =
                            item.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault(),
                                DomicilioCentro =
                            item.Domicilios.Where(r => r.DomicilioSocial.Id == "SOC").FirstOrDefault(),
                                ServicioPublicoEmpleo =
                            item.ConfiguracionSeguridadSocial.OficinaInem
                            }).FirstOrDefault();

                    // Fills the DTO from the worker projection, the ficha and the listing row. Ccc
                    // starts as the default contribution account code and FirmaEmpresa as the
                    // worker's company signature; both may be replaced further down. A nationality
                    // code of 0 becomes an empty string. FechaAlta is read with .Value, so the
                    // ficha must have a start date.
                    var trabajadorProrroga = new TrabajadorProrrogaDto
                                                 {
                                                     Id = t.Id,
                                                     NombreCompleto = t.NombreCompleto,
                                                     Nombre = t.Nombre,
                                                     PrimerApellido = t.Apellido,
                                                     SegundoApellido = t.SegundoApellido,
                                                     NIF = t.NIF,
                                                     NAF = t.NAF,
                                                     Domicilio = ficha.DatosIdentificacion == null
                                                                     ? string.Empty
                                                                     : ficha.DatosIdentificacion.Domicilio.CrearStringDeDomicilio(),
                                                     FechaNacimiento = t.FechaNacimiento,
                                                     Nacionalidad = t.Nacionalidad,
                                                     NacionalidadCodigo = t.NacionalidadCodigo!=0 ? t.NacionalidadCodigo.ToString() : string.Empty, 
                                                     Poblacion = ficha.DatosIdentificacion.Domicilio.Poblacion == null ? string.Empty : ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre,
                                                     PoblacionCodigo = ficha.DatosIdentificacion.Domicilio.Poblacion == null ? string.Empty : ficha.DatosIdentificacion.Domicilio.Poblacion.Codigo,
                                                     TipoContrato = ficha.DatosContrato.Contrato.Tipo,
                                                     DescripcionContrato = ficha.DatosContrato.Contrato.Descripcion,
                                                     FechaInicioContrato = ficha.DatosContrato.FechaAlta.Value,
                                                     FirmaEmpresa = t.Empresa.Firma != null ? t.Empresa.Firma.ProjectedAs<FileDto>() : null,
                                                     EmpresaNombre = t.Empresa.GetRazonSocialPersonaJuridica(),
                                                     EmpresaNifCif = t.EmpresaNifCif,
                                                     EmpresaDomicilio = t.EmpresaDomicilio == null ? string.Empty : t.EmpresaDomicilio.CrearStringDeDomicilio(),
                                                     EmpresaPais = t.EmpresaPais == null ? string.Empty : t.EmpresaPais.Nombre,
                                                     EmpresaPoblacion = t.EmpresaPoblacion == null ? string.Empty : t.EmpresaPoblacion.Nombre,
                                                     EmpresaCodigoPostal = t.EmpresaCodigoPostal,
                                                     Ccc = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(),
                                                     Regimen = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.ProjectedAs<RegimenDto>(TypeAdapter),
                                                     CentroPais = (domicilioCentroTrabajo == null || domicilioCentroTrabajo.Pais == null) ? string.Empty : domicilioCentroTrabajo.Pais.Nombre,
                                                     CentroPoblacion = (domicilioCentroTrabajo == null || domicilioCentroTrabajo.Poblacion == null) ? string.Empty : domicilioCentroTrabajo.Poblacion.Nombre,
                                                     CentroDomicilio = domicilioCentroTrabajo == null ? string.Empty : domicilioCentroTrabajo.CrearStringDeDomicilio(),
                                                     ClaveContratacion = trabajadorFicha.ClaveContratacion,
                                                     Dias = trabajadorFicha.Dias,
                                                     Meses = trabajadorFicha.Meses,
                                                     IndicadorConvenioColectivo = trabajadorFicha.IndicadorConvenioColectivo,
                                                     IndicadorDiscontinuidad = trabajadorFicha.IndicadorDiscontinuidad,
                                                     IndicadorEmpresa = trabajadorFicha.IndicadorEmpresa,
                                                     IndicadorAutorizacionDuracion = trabajadorFicha.IndicadorAutorizacionDuracion,
                                                     FechaInicioProrrogaContrato = trabajadorFicha.FechaInicioVto,
                                                     FechaVencimientoProrrogaContrato = trabajadorFicha.FechaFinVto,
                                                     NombreRepresentanteTrabajador = ficha.DatosIdentificacion.NombreRepresentante,
                                                     NifRepresentanteTrabajador = ficha.DatosIdentificacion.NifRepresentante,
                                                     CargoRepresentanteTrabajador = ficha.DatosIdentificacion.CargoRepresentante,
                                                 };

                    // Looks up the worker's calculation conditions with code "07" and code "22";
                    // each lookup keeps the first match or null.
                    var condicionCalculoProrrogaCCC2 = ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(x => x.CondicionCalculo.Codigo == "07").FirstOrDefault();

                    var condicionCalculoProrrogaIndEutTec = ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(x => x.CondicionCalculo.Codigo == "22").FirstOrDefault();

                     // A condition counts only when it exists and IsApplied holds true; a missing
                     // condition or a null IsApplied both count as false.
                     var isCcc2 = condicionCalculoProrrogaCCC2 != null && condicionCalculoProrrogaCCC2.IsApplied.HasValue ? condicionCalculoProrrogaCCC2.IsApplied.Value : false;
                     var isIndEutTec = condicionCalculoProrrogaIndEutTec != null && condicionCalculoProrrogaIndEutTec.IsApplied.HasValue ? condicionCalculoProrrogaIndEutTec.IsApplied.Value : false; 

                    // The CCC2 account replaces the default code set in the initializer.
                    if (isCcc2)
                    {
                        trabajadorProrroga.Ccc = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.CCC2);
                    }

                    // Checked after the CCC2 case, so when both conditions apply the CCCTemporal
                    // code is the one kept.
                    if (isIndEutTec)
                    {
                        trabajadorProrroga.Ccc = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.CCCTemporal);
                    }


                    // The signer's first name comes from the centre representative, else from the
                    // company main-centre representative, else it is empty.
                    trabajadorProrroga.NombreRepresentanteEmpresa =
                        !string.IsNullOrEmpty(centro.NombreRepresentanteCentro)
                            ? centro.NombreRepresentanteCentro
                            : !string.IsNullOrEmpty(empresa.NombreRepresentanteCentroPrincipal)
                                  ? empresa.NombreRepresentanteCentroPrincipal
                                  : string.Empty;
                    // Surnames are appended only when a first name was found, each with a leading
                    // space and each with its own centre-then-company fallback. Sources can mix: a
                    // centre name "X" with an empty centre first surname and a company first
                    // surname "Y" gives "X Y".
                    trabajadorProrroga.NombreRepresentanteEmpresa += !string.IsNullOrEmpty(trabajadorProrroga.NombreRepresentanteEmpresa)
                                                                         ? (!string.IsNullOrEmpty(centro.Apellido1RepresentateCentro)
                                                                                ? " " + centro.Apellido1RepresentateCentro
                                                                                : !string.IsNullOrEmpty(empresa.Apellido1RepresentateCentroPrincipal)
                                                                                      ? " " + empresa.Apellido1RepresentateCentroPrincipal
                                                                                      : string.Empty)
                                                                         : string.Empty;
                    // Same rule for the second surname, appended after the first; if no first name
                    // was found, the whole name stays empty.
                    trabajadorProrroga.NombreRepresentanteEmpresa += !string.IsNullOrEmpty(trabajadorProrroga.NombreRepresentanteEmpresa)
                                                                         ? (!string.IsNullOrEmpty(centro.Apellido2RepresentateCentro)
                                                                                ? " " + centro.Apellido2RepresentateCentro
                                                                                : !string.IsNullOrEmpty(empresa.Apellido2RepresentateCentroPrincipal)
                                                                                      ? " " + empresa.Apellido2RepresentateCentroPrincipal
                                                                                      : string.Empty)
                                                                         : string.Empty;
                    // NIF and position use the same centre-then-company fallback independently, so
                    // they may come from a different representative than the name.
                    trabajadorProrroga.NifRepresentanteEmpresa = !string.IsNullOrEmpty(centro.NifRepresentanteCentro) ? centro.NifRepresentanteCentro : !string.IsNullOrEmpty(empresa.NifRepresentanteCentroPrincipal) ? empresa.NifRepresentanteCentroPrincipal : string.Empty;
                    trabajadorProrroga.CargoRepresentanteEmpresa = !string.IsNullOrEmpty(centro.CargoRepresentanteCentro) ? centro.CargoRepresentanteCentro : !string.IsNullOrEmpty(empresa.CargoRepresentanteCentroPrincipal) ? empresa.CargoRepresentanteCentroPrincipal : string.Empty;
                    // Replaces the signature set in the initializer with the one from the company
                    // loaded by EmpresaId.
                    trabajadorProrroga.FirmaEmpresa = empresa.Empresa.Firma != null ? empresa.Empresa.Firma.ProjectedAs<FileDto>() : null;
                    // Copies EmpresaNombre, so it must run after the initializer that sets it.
                    trabajadorProrroga.RazonSocialEmpresa = trabajadorProrroga.EmpresaNombre;
                    // The company's registered address is formatted with ComponerDireccion from
                    // the main centre's "SOC" address, or left empty when there is none.
                    trabajadorProrroga.DomicilioSocialEmpresa = empresa.DomicilioSocialCentroPrincipal != null
                                                                    ? empresa.DomicilioSocialCentroPrincipal.ComponerDireccion()
                                                                    : string.Empty;
                    // Projects the main centre's "SOC" country to a PaisDto through TypeAdapter.
                    trabajadorProrroga.PaisEmpresa = empresa.PaisEmpresa.ProjectedAs<PaisDto>(TypeAdapter);

                    // The main centre's "SOC" town becomes a PoblacionDto, or null when that
                    // address or its town is missing.
                    trabajadorProrroga.PoblacionEmpresa = empresa.PoblacionCentroPrincipal != null
                                                              ? empresa.PoblacionCentroPrincipal.ProjectedAs<PoblacionDto>(TypeAdapter)
                                                              : null;

                    // A null postal code is normalised to an empty string.
                    trabajadorProrroga.CodigoPostalEmpresa = !string.IsNullOrEmpty(empresa.CodigoPostalCentroPrincipal) ? empresa.CodigoPostalCentroPrincipal : string.Empty;
                    // The centre's "SOC" country and town are projected to DTOs, or left null when
                    // absent.
                    trabajadorProrroga.NacionalidadCentroTrabajo = centro.PaisCentro != null ? centro.PaisCentro.ProjectedAs<PaisDto>(TypeAdapter) : null;

                    trabajadorProrroga.PoblacionCentroTrabajo = centro.PoblacionCentro != null
                                                                    ? centro.PoblacionCentro.ProjectedAs<PoblacionDto>(TypeAdapter)
                                                                    : null;
                    // Only the first CNAE code of the centre's social-security configuration is
                    // reported.
                    trabajadorProrroga.ActividadEconomica = centro.ActividadEconomica != null ? centro.ActividadEconomica.ProjectedAs<LineaCodigoCNAEDto>() : null;
                    // The centre's employment office name, or empty when the centre has no office
                    // configured.
                    trabajadorProrroga.ServicioPublicoEmpleoCentro = centro.ServicioPublicoEmpleo != null ? centro.ServicioPublicoEmpleo.OficinaEmpleo : string.Empty;
                    // The number and length describe the last entry of the prorroga history, so
                    // the ficha needs at least one recorded prorroga; Last throws on an empty
                    // sequence.
                    trabajadorProrroga.NumeroProrroga = ficha.DatosContrato.HistoricoDeProrrogas.Last().Prorroga.GetOrdinal();
                    trabajadorProrroga.DuracionProrroga = ficha.DatosContrato.HistoricoDeProrrogas.Last().Meses;
                    // The contract's own employment office, separate from the centre's office
                    // above; empty when either the office or its name is null.
                    trabajadorProrroga.ServicioPublicoEmpleo = ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo != null &&
                                                               ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo != null
                                                                   ? ficha.DatosContrato.DatosContratoAfiliacion.OficinaEmpleo.OficinaEmpleo
                                                                   : string.Empty;
                    trabajadorProrroga.FechaRegistro = ficha.DatosContrato.DatosContratoAfiliacion.FechaRegistroContrato;
                    trabajadorProrroga.NumeroRegistro = ficha.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato;
                    // Accumulated months add all recorded prorroga months to the initial contract
                    // months, with null counting as 0. For example, prorrogas of 6 and 3 months
                    // plus an initial 12 months gives 21.
                    trabajadorProrroga.TiempoAcumuladoMeses = ficha.DatosContrato.HistoricoDeProrrogas.Sum(x => x.Meses) + (ficha.DatosContrato.DuracionContratoMeses.HasValue ? ficha.DatosContrato.DuracionContratoMeses.Value : 0);
                    // Days are summed the same way but separately, with no conversion between days
                    // and months; prorrogas of 10 and 5 days plus no initial days gives 15.
                    trabajadorProrroga.TiempoAcumuladoDias = ficha.DatosContrato.HistoricoDeProrrogas.Sum(x => x.Dias) + (ficha.DatosContrato.DuracionContratoDias.HasValue ? ficha.DatosContrato.DuracionContratoDias.Value : 0);
                    trabajadorProrroga.NivelFormativo = ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo;
                    // Holds only the initial contract months, which can be null, unlike the
                    // accumulated total above.
                    trabajadorProrroga.DuracionContrato = ficha.DatosContrato.DuracionContratoMeses;
                    // Added once the last of its fields is set, so each loaded ficha yields
                    // exactly one DTO.
                    trabajadoresDatosProrrogas.Add(trabajadorProrroga);
                }

                // Each element's Ccc, representative and signature fields reflect the overrides
                // applied after the initializer.
                return trabajadoresDatosProrrogas;
            }

            #endregion
        }
}
