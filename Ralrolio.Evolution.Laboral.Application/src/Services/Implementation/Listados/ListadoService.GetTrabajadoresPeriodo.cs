/*
 * Builds one listing row for each worker contract record (ficha) that sits at one of the requested
 * work centres and is active at some point in the requested period. The period is first widened to
 * whole months. A single repository query loads the workers of the centres' companies and projects
 * their fichas into anonymous rows. That query is materialised before anything else runs, and the
 * centre and date filters are then applied in memory. A worker with several matching fichas yields
 * several rows, and each row is a TrabajadorListadoDto filled from both the worker and the ficha.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService
    {
        #region Ficheros

        /// <summary>
        /// A null or empty centros list returns an empty list without querying. Otherwise the rows
        /// come out in query order, with each worker's matching fichas kept together.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodoIni, DateTime periodoFin, bool contemplarQueTengaVariacionesEnPeriodo = false, bool incluirTrabajadoresTiempoParcialSinVariacionesEnPeriodo = false)
        {
            // The caller always gets a list, never null, even when nothing matches.
            var result = new List<TrabajadorListadoDto>();

            // The guard keeps the query and the in-memory filter from running against an empty set
            // of centre and company ids.
            if (centros != null && centros.Count > 0)
            {
             
                // The start is moved back to the first day of periodoIni's month, so a mid-month
                // start still takes in the whole month. For example, the 15th of March becomes the
                // 1st of March, passed through StartOfDay.
                var periodoIniRefer = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
                // The end is moved to the last day of periodoFin's month. It takes the 1st of that
                // month, adds a month and steps back one day. For example, a periodoFin in
                // mid-February of a non-leap year gives the 1st of March, then February 28, then
                // EndOfDay.
                var periodoFinRefer = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();

                // The centre ids are not used in the query. They are checked against each ficha
                // only after the rows are in memory.
                var ids = centros.Select(c => c.Id).ToList();
                // Distinct company ids narrow the database query to workers of the companies that
                // own the selected centres. Fichas at those companies' other centres still come
                // back and are dropped later by the centre check.
                var idsEmpresas = centros.Select(x => x.IdEmpresa).Distinct().ToList();

                // The expression list names the navigation paths the repository should bring
                // along. The Select then flattens each worker and nests its fichas.
                // DomicilioCentro is the centre's first address whose DomicilioSocial id is "SOC",
                // and RepresentanteCentro is the first representative flagged FirmaIrpf. Casting
                // the centre condition 31 to bool? makes a centre without that condition yield
                // null instead of a value. Conditions 28 and 07 are read from the worker's own
                // calculation parameters.
                var query = RepositoryFactory.GetAll<Trabajador>(
                    x => x.Empresa.Id,
                    x => x.Empresa.Empresa.Id,
                    x => x.Empresa.Empresa.Codigo,
                    x => x.Empresa.Empresa.NombreEmpresa,
                    x => x.Empresa.Empresa.NifCif,
                    x => x.Empresa.Empresa.DomicilioFiscal,
                    x => x.Empresa.Empresa.Firma,
                    x => x.Id,
                    x => x.CodigoTrabajador,
                    x => x.Nombre,
                    x => x.Apellido,
                    x => x.SegundoApellido,
                    x => x.FechaNacimiento,
                    x => x.NifCif,
                    x => x.NAF,
                    x => x.EmpresaId,
                    x => x.Fichas.Select(y => y.DatosIdentificacion.CentroTrabajo.Id),
                    x => x.Fichas.Select(y => y.DatosIdentificacion.CentroTrabajo.Codigo),
                    x => x.Fichas.Select(y => y.DatosIdentificacion.CentroTrabajo.Nombre),
                    x => x.Fichas.Select(y => y.DatosIdentificacion.Domicilio.Poblacion),
                    x => x.Fichas.Select(y => y.DatosIdentificacion.Domicilio.Email),
                    x => x.Fichas.Select(y => y.DatosContrato.FechaAlta),
                    x => x.Fichas.Select(y => y.DatosContrato.FechaBaja),
                    x => x.Fichas.Select(y => y.DatosContrato.ContratoTiempoParcial)
                ).Where(t => idsEmpresas.Any(empresa => empresa == t.Empresa.Empresa.Id)).Select(trabajador => new
                {

                    trabajador.Id,
                    trabajador.CodigoTrabajador,
                    trabajador.Nombre,
                    trabajador.Apellido,
                    trabajador.SegundoApellido,
                    NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                    trabajador.FechaNacimiento,
                    trabajador.NifCif,
                    trabajador.NAF,
                    IdEmpresaLaboral = trabajador.Empresa.Id,
                    IdEmpresa = trabajador.Empresa.Empresa.Id,
                    CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                    NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                    CifEmpresa = trabajador.Empresa.Empresa.NifCif,
                    PoblacionCentro = trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty,
                    Firma = trabajador.Empresa.Empresa.Firma == null ? null : trabajador.Empresa.Empresa.Firma.Data,

                    Fichas = trabajador.Fichas.Select(ficha => new
                    {
                        Id = ficha.Id,
                        Numero = ficha.Numero,
                        IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                        CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                        NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                        PoblacionTrabajador = ficha.DatosIdentificacion.Domicilio.Poblacion != null ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty,
                        DomicilioCentro = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC"),
                        RepresentanteCentro = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf),
                        FechaAlta = ficha.DatosContrato.FechaAlta,
                        FechaBaja = ficha.DatosContrato.FechaBaja,
                        CalcularFiniquitoDeFechaBaja = ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                        ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                        CCC = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial,
                        TipoContrato = ficha.DatosContrato.Contrato != null && ficha.DatosContrato.Contrato.Tipo != null ? ficha.DatosContrato.Contrato.Tipo.Value.ToString() : string.Empty,
                        Contrato = ficha.DatosContrato.Contrato != null ? ficha.DatosContrato.Contrato.Codigo.ToString() + " - " + (!string.IsNullOrEmpty(ficha.DatosContrato.Contrato.Descripcion) ? ficha.DatosContrato.Contrato.Descripcion : string.Empty) : string.Empty,
                        ContratoTiempoParcial = ficha.DatosContrato.ContratoTiempoParcial,
                        ClavePercepcionIRPF = ficha.DatosIrpf != null && ficha.DatosIrpf.ClavePercepcionIrpf != null ? ficha.DatosIrpf.ClavePercepcionIrpf : null,
                        GrupoTarifa = ficha.DatosContrato.Tarifa,
                        CalculoIRPFAutomatico = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.CalculoAutomatico,
                        Email = ficha.DatosIdentificacion.Domicilio.Email,
                        TrabajadorNoResidente = ficha.DatosIrpf != null ? ficha.DatosIrpf.TrabajadorNoResidente : false,
                        CondicionCalculo31Empresa = (bool?)ficha.DatosIdentificacion.CentroTrabajo.CondicionesCalculo.FirstOrDefault(x => x.CondicionCalculo.Codigo == 31).IsApplied,
                        CondicionCalculo28Trabajador = ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(x => x.CondicionCalculo.Codigo == "28").FirstOrDefault().IsApplied,
                        CondicionCalculo07Trabajdor = ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(x => x.CondicionCalculo.Codigo == "07").FirstOrDefault().IsApplied,
                    }),
                });

                // The query is read whole first; everything after this runs in memory on the
                // projected rows (their lazy references load after the reader has closed).
                foreach (var i in query.ToList())
                {
                    // Workers whose projection has no fichas produce no rows.
                    if (i.Fichas != null && i.Fichas.Count() > 0)
                    {
                        // Rows are gathered per worker first and only appended to the result when
                        // at least one ficha qualified.
                        var items = new List<TrabajadorListadoDto>();

                        // Every ficha of the worker is examined. Those at unselected centres or
                        // outside the period are skipped.
                        foreach (var ficha in i.Fichas)
                        {
                            // The population of the centre's "SOC" address is computed for every
                            // ficha. It is used only as a fallback when the company's fiscal
                            // address has no population, so PoblacionCentro prefers the company
                            // value.
                            string localidadSocial = ficha.DomicilioCentro != null && ficha.DomicilioCentro.Poblacion != null ? ficha.DomicilioCentro.Poblacion.Nombre : string.Empty;
                            // An empty string stands in when the centre has no representative
                            // flagged for IRPF signing.
                            var representanteSocial = ficha.RepresentanteCentro != null ? ficha.RepresentanteCentro.NombreCompleto : string.Empty;

                            // A ficha qualifies when its centre was requested and its contract
                            // overlaps the widened period: the start date is missing or not after
                            // the period's end, and the end date is missing or not before the
                            // period's start. A ficha that ended on the 10th of the first month
                            // still qualifies, because its end date falls after the 1st.
                            if (ids.Contains(ficha.IdCentro) && (ficha.FechaAlta == null || ficha.FechaAlta <= periodoFinRefer) && (ficha.FechaBaja == null || ficha.FechaBaja >= periodoIniRefer))
                            {
                                // A missing labour regime defaults to General. The regime chooses
                                // which GrupoTarifaFactory.Limites list is searched for the
                                // ficha's tariff group. The dto's GrupoTarifa is that entry's
                                // ToString(), or null when the ficha has no tariff or the list has
                                // no matching GrupoCotizacion.
                                var regimen = ficha.CCC.RegimenLaboral != null ? (RegimenEnum)ficha.CCC.RegimenLaboral.Value : RegimenEnum.General;

                                // IsBaja is true only when the ficha's end date lies inside the
                                // widened period. IdsFichasReferidas lists every ficha of the
                                // worker, not only those that qualified. AplicaBasesCotizacion
                                // follows the worker's condition 28 whenever it is set, and falls
                                // back to the centre's condition 31 only when condition 28 is
                                // null. With 28 false and 31 true the result is false; with 28
                                // null and 31 true it is true. IsBecario is true only when
                                // condition 07 is set and true.
                                var dto = new TrabajadorListadoDto(false)
                                {
                                    Id = i.Id,
                                    CodigoTrabajador = i.CodigoTrabajador,
                                    NombreTrabajador = i.NombreTrabajador,
                                    IdFichaReferida = ficha.Id,
                                    IdsFichasReferidas = i.Fichas.Select(f => f.Id).ToList(),
                                    NumeroFicha = ficha.Numero,
                                    Nombre = i.Nombre,
                                    Apellido = i.Apellido,
                                    SegundoApellido = i.SegundoApellido,
                                    FechaNacimiento = i.FechaNacimiento,
                                    NifCif = i.NifCif,
                                    NAF = i.NAF,
                                    IdEmpresaLaboral = i.IdEmpresaLaboral,
                                    IdEmpresa = i.IdEmpresa,
                                    CodigoEmpresa = i.CodigoEmpresa,
                                    NombreEmpresa = i.NombreEmpresa,
                                    CifEmpresa = i.CifEmpresa,

                                    IdCentro = ficha.IdCentro,
                                    CodigoCentro = ficha.CodigoCentro,
                                    NombreCentro = ficha.NombreCentro,
                                    PoblacionTrabajador = ficha.PoblacionTrabajador,
                                    PoblacionCentro = string.IsNullOrEmpty(i.PoblacionCentro) ? localidadSocial : i.PoblacionCentro,
                                    RepresentanteCentro = representanteSocial,

                                    IsBaja = ficha.FechaBaja != null && ficha.FechaBaja.Value >= periodoIniRefer && ficha.FechaBaja.Value <= periodoFinRefer,
                                    CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                    FechaAlta = ficha.FechaAlta,
                                    FechaBaja = ficha.FechaBaja,
                                    ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                    TipoContrato = ficha.TipoContrato,
                                    Contrato = ficha.Contrato,
                                    CCC = ficha.CCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false),
                                    Regimen = regimen,
                                    GrupoTarifa = ficha.GrupoTarifa != null && GrupoTarifaFactory.Limites[regimen].Where(x => x.GrupoCotizacion == ficha.GrupoTarifa).FirstOrDefault() != null ? GrupoTarifaFactory.Limites[regimen].Where(x => x.GrupoCotizacion == ficha.GrupoTarifa).FirstOrDefault().ToString() : null,
                                    FirmaEmpresa = i.Firma,
                                    ContratoTiempoParcial = ficha.ContratoTiempoParcial,
                                    ClavePercpcionIRPF = ficha.ClavePercepcionIRPF,
                                    CalculoIRPFAutomatico = ficha.CalculoIRPFAutomatico,
                                    Email = ficha.Email,
                                    TrabajadorNoResidente = ficha.TrabajadorNoResidente,
                                    AplicaBasesCotizacion = (ficha.CondicionCalculo28Trabajador != null && ficha.CondicionCalculo28Trabajador.Value == true) || (ficha.CondicionCalculo28Trabajador == null && ficha.CondicionCalculo31Empresa == true),
                                    IsBecario = ficha.CondicionCalculo07Trabajdor != null && ficha.CondicionCalculo07Trabajdor.Value == true
                                };

                                // Change notification is switched on only after the object
                                // initializer has assigned every property.
                                dto.IsNotifying = true;
                                // The row is held in the per-worker buffer until all of the
                                // worker's fichas have been checked.
                                items.Add(dto);
                            }
                        }

                        // When none of the worker's fichas matched, nothing is added, so the
                        // worker does not appear in the result at all.
                        if (items.Count > 0)
                        {
                            // The worker's rows keep the order of its fichas as the query returned
                            // them.
                            result.AddRange(items);
                        }
                    }
                }
            }

            // The list may be empty when no centres were given, when no worker has a ficha at the
            // requested centres, or when no contract overlaps the widened period.
            return result;
        }
        #endregion
    }
}
