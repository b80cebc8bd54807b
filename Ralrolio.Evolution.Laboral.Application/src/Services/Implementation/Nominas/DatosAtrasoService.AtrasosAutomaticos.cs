/*
 * Builds automatic arrears records for workers from the payslips they already have in a
 * distribution period. For each worker with payslips in that range, it either returns the
 * automatic records stored for the requested revision, or creates a new record and fills it with
 * one arrears line per recalculated payslip. CalcularAtrasosSegunCriterio does the recalculation,
 * and CalcularAtrasoAutomatico turns each result into a line. SaveOrUpdateAtrasosAutomaticos runs
 * the same generation for one worker, adds the contribution options and persists the record.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Service de la entidad DatosAtraso.
    /// </summary>
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        /// <summary>
        /// Genera los datos de atraso de forma automática partiendo de una serie de parámetros, uno por trabajador. 
        /// </summary>
        public IEnumerable<DatosAtrasoDto> GetAtrasosAutomaticos(IList<TrabajadorListadoDto> trabajadores, DateTime fechaDevengo, int revision, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, MotivoAtrasoEnum motivo, CriterioDeCalculoEnum criterioCalculo, 
                                                                ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir, bool abonarConceptosSalarialesNoExistentesConAnterioridad, bool descontarAtrasosAnteriores, bool tratarImportesNegativos, PorcentajeIRPFAtrasoEnum porcentajeIRPFAtrasoEnum)
        {
            // Workers with no payslips in the range add nothing, so this list can be shorter than
            // the input and is empty when no worker has payslips.
            IList<DatosAtrasoDto> listaDatosAtrasoGenerados = new List<DatosAtrasoDto>();

            foreach (var trabajador in trabajadores)
            {
                // The sequence is sorted by start date so arrears lines are produced in
                // chronological order. Because OrderBy is deferred, the sort runs again each time
                // the sequence is enumerated: by Count, by the calculation loop and by the
                // per-payslip overlap filter.
                IEnumerable<Domain.Entities.Nominas.Nomina> nominasCalculadas = NominasService.ObtenerNominasEntityDelPeriodo(fechaDistribucionDesde, fechaDistribucionHasta, trabajador.Id).OrderBy(x => x.FechaInicio);

                // A worker without payslips in the distribution range is skipped entirely; no
                // empty record is created.
                if (nominasCalculadas.Count() > 0)
                {
                    // The match uses only worker, revision and the automatic type. Dates, motive
                    // and criterion are not compared, so a stored record for the same revision is
                    // returned even when the other parameters differ.
                    IList<DatosAtraso> datosAtrasoExistentes = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == trabajador.Id && x.Revision == revision && x.Tipo == TipoAtrasoEnum.Automatico).ToList();

                    DatosAtrasoDto datosAtrasoDto = null;

                    //Si no existen atrasos para el trabajador con esa revisión, se calculan y se crea una entrada nueva.
                    if (datosAtrasoExistentes == null || datosAtrasoExistentes.Count == 0)
                    {
                        // The new record takes every period, revision and motive value straight
                        // from the parameters; only the arrears lines are computed.
                        datosAtrasoDto = new DatosAtrasoDto();

                        datosAtrasoDto.PeriodoDevengo = fechaDevengo;
                        datosAtrasoDto.FechaControl = fechaControl;
                        datosAtrasoDto.FechaCompensacionDesde = fechaDistribucionDesde;
                        datosAtrasoDto.FechaCompensacionHasta = fechaDistribucionHasta;
                        datosAtrasoDto.Revision = revision;
                        datosAtrasoDto.Motivo = motivo;

                        datosAtrasoDto.Trabajador = trabajador.ToTrabajadorListDto();
                        datosAtrasoDto.Ficha = trabajador.ToFichaListDto();

                        // The file card is the last one active between fechaDevengo and
                        // fechaDevengo.EndOfMonth(). This range starts on the given day, not on
                        // the first of the month. If no card is found, the one taken from the
                        // listing row above is kept.
                        var fichaDelPeriodo = RepositoryFactory.GetById<Trabajador>(trabajador.Id).GetFichasDelPeriodo(fechaDevengo, fechaDevengo.EndOfMonth()).LastOrDefault();
                        if (fichaDelPeriodo != null)
                        {
                            datosAtrasoDto.Ficha.Numero = fichaDelPeriodo.Numero;
                            datosAtrasoDto.Ficha.Id = fichaDelPeriodo.Id;
                        }
                        datosAtrasoDto.Empresa = trabajador.ToEmpresaListDto();
                        datosAtrasoDto.Centro = trabajador.ToCentroListDto();
                        // The fiscal year comes from the end of the distribution range, so a range
                        // that crosses a year boundary is booked to the later year.
                        datosAtrasoDto.Ejercicio = fechaDistribucionHasta.Year;
                        datosAtrasoDto.Tipo=TipoAtrasoEnum.Automatico;
                        datosAtrasoDto.PorcentajeIRPFAplicar = porcentajeIRPFAtrasoEnum;
                        
                        // This fills datosAtrasoDto.Atrasos in place before the record is added to
                        // the result.
                        CalcularAtrasosSegunCriterio(nominasCalculadas, datosAtrasoDto, criterioCalculo, conceptosIncluirExculir, abonarConceptosSalarialesNoExistentesConAnterioridad, descontarAtrasosAnteriores, tratarImportesNegativos);

                        listaDatosAtrasoGenerados.Add(datosAtrasoDto);
                    }

                    //Si existen entradas con dichos atrasos y revisión se devuelven para mostrar al usuario y que los revise.
                    else
                    {
                        // Each stored record is projected and its child arrears lines are appended
                        // one by one. No recalculation happens, so these come back exactly as
                        // saved.
                        foreach (var datosAtraso in datosAtrasoExistentes)
                        {
                            datosAtrasoDto = ProjectAs(datosAtraso);

                            if (datosAtraso.Atrasos != null && datosAtraso.Atrasos.Count > 0)
                            {
                                foreach (var atraso in datosAtraso.Atrasos)
                                {
                                   datosAtrasoDto.Atrasos.Add(atraso.ProjectedAs<AtrasoDto>());
                                }
                            }
                            listaDatosAtrasoGenerados.Add(datosAtrasoDto);
                        }
                    }
                }
            }
            return listaDatosAtrasoGenerados;
        }

        /// <summary>
        /// Genera los atrasos automáticos de un trabajador y los guarda con los datos de cotización elegidos.
        /// </summary>
        public DatosAtrasoDto SaveOrUpdateAtrasosAutomaticos(TrabajadorListadoDto trabajador, DateTime fechaDevengo, int revision, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, MotivoAtrasoEnum motivo, CriterioDeCalculoEnum criterioCalculo, ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir, bool abonarConceptosSalarialesNoExistentesConAnterioridad, bool descontarAtrasosAnteriores, bool noIncluirImportesNegativos, PorcentajeIRPFAtrasoEnum porcentajeIRPFAtraso, decimal? recargo, bool calcularBonificaciones, bool calcularPrestacion, bool cotizacionACargoEmpresa)
        {
            // The worker is wrapped in a one-element list. When a revision already has several
            // stored records, only the first is taken. The result is null when the worker has no
            // payslips in the range.
            var datosAtrasoDto = GetAtrasosAutomaticos(new List<TrabajadorListadoDto> { trabajador }, fechaDevengo, revision, fechaDistribucionDesde, fechaDistribucionHasta, fechaControl, motivo, criterioCalculo,
                                                       conceptosIncluirExculir, abonarConceptosSalarialesNoExistentesConAnterioridad, descontarAtrasosAnteriores, noIncluirImportesNegativos, porcentajeIRPFAtraso).FirstOrDefault();
            if (datosAtrasoDto == null) return null;

            // These options are not set by GetAtrasosAutomaticos and are applied to a new or an
            // existing record alike, replacing any stored values before the save.
            datosAtrasoDto.Recargo = recargo;
            datosAtrasoDto.CalcularBonificaciones = calcularBonificaciones;
            datosAtrasoDto.CalcularPrestacion = calcularPrestacion;
            datosAtrasoDto.CotizacionACargoEmpresa = cotizacionACargoEmpresa;
            // descontarAtrasosAnteriores was already used in the calculation and is also stored on
            // the record here.
            datosAtrasoDto.DescontarAtrasosAnteriores = descontarAtrasosAnteriores;
            return SaveOrUpdate(datosAtrasoDto);
        }

        /// <summary>
        /// Recalculates each payslip in the range with the arrears criterion and concept selection,
        /// then converts each recalculation into at most one arrears line on datosAtrasoDto.
        /// </summary>
        private void CalcularAtrasosSegunCriterio(IEnumerable<Domain.Entities.Nominas.Nomina> nominasCalculadas, DatosAtrasoDto datosAtrasoDto, CriterioDeCalculoEnum criterioCalculo, 
                                                    ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir, bool abonarConceptosSalarialesNoExistentesConAnterioridad, bool descontarAtrasosAnteriores, bool tratarImportesNegativos)
        {
            foreach (var nominaCalculada in nominasCalculadas)
            {
                // The include/exclude concepts are resolved separately for each payslip and passed
                // to its recalculation.
                IList<Domain.Entities.Maestros.ConceptoSalarial> conceptostoIncludeExclude = GetConceptosIncluidosExcluidos(nominaCalculada, conceptosIncluirExculir);

                // The recalculation reuses the payslip's own worker, dates, card and workplace.
                // The record's accrual period and compensation range are passed so the calculation
                // knows which arrears period applies.
                var calculoSueldo = CalculoNominasService.CrearCalculoNomina(nominaCalculada.Trabajador, nominaCalculada.FechaInicio, nominaCalculada.FechaFin, nominaCalculada.Ficha, nominaCalculada.Ficha.DatosIdentificacion.CentroTrabajo,
                    false, false, false, calculoFiniquito: null,
                    pagasExtrasCalculadas: null, nominasSimuladas: null, conceptosIncluidosExcluidos: conceptostoIncludeExclude,
                    criterioCalculoAtraso: criterioCalculo, abonarConceptosSalarialesNoExistentesConAnterioridad: abonarConceptosSalarialesNoExistentesConAnterioridad,
                    periodoDevengoAtraso: datosAtrasoDto.PeriodoDevengo, fechaInicioAtraso: datosAtrasoDto.FechaCompensacionDesde, fechaFinAtraso: datosAtrasoDto.FechaCompensacionHasta
                );
                // The payroll must be generated before CalcularAtrasoAutomatico reads the
                // calculation's results.
                calculoSueldo.GenerarNomina(false);

                // The base already contributed is the employee's payslips of this payslip's own period:
                // the monthly maximum base is compared with one month, not with the whole distribution.
                AtrasoDto atrasoAutomaticoDto=CalcularAtrasoAutomatico(calculoSueldo, nominasCalculadas.Where(x=>x.Trabajador.Id==nominaCalculada.Trabajador.Id && x.FechaInicio <= nominaCalculada.FechaFin && x.FechaFin >= nominaCalculada.FechaInicio).ToList(), nominaCalculada, datosAtrasoDto, descontarAtrasosAnteriores, tratarImportesNegativos);

                // A null result adds no line, so a record can end up with fewer arrears lines than
                // payslips, or with none.
                if(atrasoAutomaticoDto!=null)
                    datosAtrasoDto.Atrasos.Add(atrasoAutomaticoDto);
            }
        }
    }

}
