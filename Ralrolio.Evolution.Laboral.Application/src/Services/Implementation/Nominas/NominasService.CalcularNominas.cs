/*
 * Looks up payslips, liquidations and settlements by worker, record (ficha), company or month, and
 * runs the batch payslip calculation. Query results are entities projected into DTOs through the
 * type adapter. CalcularNominas loads the requested workers and, for each one, decides whether the
 * calculation is locked, skipped or run. It collects CalculoNominaDto result lines built by the
 * private helpers at the end, which set a default status that callers may overwrite. The
 * month-based counters and checks turn any date into a range from the first to the last day of its
 * month before querying.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Application.Services;
using NominaEntity = Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<NominaEntity, NominaDto>, INominasService
    {
        /// <summary>
        /// Flattens the Liquidaciones of every DatosLiquidacion matching the month and record into
        /// one sequence before projecting them to NominaDto.
        /// </summary>
        public IList<NominaDto> ObtenerLiquidacionesDelPeriodo(DateTime periodoDevengo, int fichaId)
        {
            IList<NominaDto> dtos = new List<NominaDto>();

            var liquidacionesDelPeriodo = RepositoryFactory.GetAllMatching<DatosLiquidacion>(NominaSpecification.GetDatosLiquidacionesByDateAndFicha(periodoDevengo, fichaId)).SelectMany(x => x.Liquidaciones);

            // When nothing matches, the empty list created above is returned, so callers never
            // receive null.
            if (liquidacionesDelPeriodo != null && liquidacionesDelPeriodo.Count() > 0)
            {
                dtos = liquidacionesDelPeriodo.ProjectedAsCollection<Liquidacion, NominaDto>();
            }

            return dtos;
        }

        /// <summary>
        /// Both overloads return whatever the specification matches, filtered either by worker or
        /// by record over the given range.
        /// </summary>
        private IEnumerable<NominaEntity> ObtenerNominas(
            Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            return RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(trabajador, fechaInicio, fechaFin));
        }

        private IEnumerable<NominaEntity> ObtenerNominas(Ficha ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            return RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndFicha(ficha, fechaInicio, fechaFin));
        }
        private IEnumerable<NominaEntity> ObtenerNominasEntityDelPeriodo(
            Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            var nominas = ObtenerNominas(trabajador, fechaInicio, fechaFin);
            return nominas;
        }

        /// <summary>
        /// The query is materialised with ToList before projection, so the DTO list is built from a
        /// fixed snapshot of the entities.
        /// </summary>
        private IEnumerable<NominaDto> ObtenerNominasDelPeriodo(
            Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            IList<NominaEntity> nominas = ObtenerNominasEntityDelPeriodo(trabajador, fechaInicio, fechaFin).ToList();
            IList<NominaDto> nominasDto = nominas.ProjectedAsCollection<NominaEntity, NominaDto>(this.TypeAdapter);
            return nominasDto;
        }

        public IList<NominaDto> ObtenerNominasDelPeriodo(
            Ficha ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            var nominas = ObtenerNominas(ficha, fechaInicio, fechaFin);
            IList<NominaEntity> nominasList = nominas.ToList();
            IList<NominaDto> nominasDto = nominasList.ProjectedAsCollection<NominaEntity, NominaDto>(this.TypeAdapter);
            return nominasDto;
        }

        /// <summary>
        /// Throws ArgumentNullException when the worker is null. Otherwise it returns true as soon
        /// as at least one payslip exists in the range.
        /// </summary>
        private bool HasNominasEnElPeriodo(
           Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            if (trabajador == null)
            {
                throw new ArgumentNullException("trabajador");
            }

            return ObtenerNominas(trabajador, fechaInicio, fechaFin).Any();

        }

        /// <summary>
        /// Takes a record id and any date in the month to check. Whether the day is the 1st or the
        /// 20th, the range covers the whole month.
        /// </summary>
        public bool HasNominasEnElPeriodo(
           int fichaId, DateTime periodo)
        {
            bool resultado = false;
            // Se obtiene el mes a buscar
            DateTime aux = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
            DateTime periodoDesde = aux.StartOfDay();
            // Moving forward one month and back one day gives the month's last day. For a 31-day
            // month this is day 31, which EndOfDay then extends.
            DateTime periodoHasta = aux.AddMonths(1).AddDays(-1).EndOfDay();

            resultado = RepositoryFactory.GetAllMatching<NominaEntity>(NominaSpecification.GetNominasByDateAndFicha(fichaId, periodoDesde, periodoHasta)).Any();
            return resultado;
        }

        /// <summary>
        ///   Obtiene el número de nóminas existentes para la empresa especificada, en el periodo indicado. 
        /// </summary>
        /// <param name="empresa">
        ///   La empresa a obtener los datos. 
        /// </param>
        /// <param name="periodo">
        ///   El periodo (mes) a obtener los datos. 
        /// </param>
        /// <returns>
        ///   El número de nóminas existente para la empresa y el periodo especificados. 
        /// </returns>
        public int GetNumeroNominas(Ralrolio.Evolution.Domain.Entities.Empresas.Empresa empresa, DateTime periodo)
        {
            int resultado = 0;

            // Se obtiene el mes a buscar
            DateTime aux = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
            DateTime periodoDesde = aux.StartOfDay();
            DateTime periodoHasta = aux.AddMonths(1).AddDays(-1).EndOfDay();

            // Counts the company's payslips whose dates fall within the computed month range.
            resultado = RepositoryFactory.GetAllMatching<NominaEntity>(NominaSpecification.GetNominasByDateAndEmpresa(empresa, periodoDesde, periodoHasta)).Count();

            return resultado;
        }

        /// <summary>
        ///   Obtiene el número de finiquitos existentes para la empresa especificada, en el periodo indicado. 
        /// </summary>
        /// <param name="empresa">
        ///   La empresa a obtener los datos. 
        /// </param>
        /// <param name="periodo">
        ///   El periodo (mes) a obtener los datos. 
        /// </param>
        /// <returns>
        ///   El número de finiquitos existente para la empresa y el periodo especificados. 
        /// </returns>
        public int GetNumeroFiniquitos(Ralrolio.Evolution.Domain.Entities.Empresas.Empresa empresa, DateTime periodo)
        {
            int resultado = 0;

            // Se obtiene el mes a buscar
            DateTime periodoDesde = periodo.StartOfMonth();
            DateTime periodoHasta = periodo.EndOfMonth();

            resultado = RepositoryFactory.GetAllMatching<ReciboFiniquito>(NominaSpecification.GetFiniquitosByDateAndEmpresa(empresa, periodoDesde, periodoHasta)).Count();

            return resultado;
        }

        /// <summary>
        /// Calculates the payslips of the given workers for the period, one result line per
        /// payslip. A worker whose centre has the payroll locked, or who already has payslips
        /// when no recalculation is asked for, is left uncalculated; a worker with several active
        /// records gets one payslip per record. Without guardar the payslips are only simulated
        /// and travel in NominaSimulada. Errors become result lines unless shouldThrowException.
        /// </summary>
        public IEnumerable<CalculoNominaDto> CalcularNominas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool recalcular, bool recalcularPagaExtra = true,
            bool guardar = true, bool shouldThrowException = false, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, Domain.Calculos.CalculoFiniquitos calculoFiniquito = null,
            bool simulacionIRPF = false, IList<NominaEntity> nominasSimuladas = null, bool mantenerPorcentajeIrpf = false)
        {
            // A null sequence throws, while an empty one produces an empty result.
            if (trabajadores == null)
            {
                throw new ArgumentNullException("trabajadores");
            }

            var calculos = new List<CalculoNominaDto>();
            // Only the ids of the incoming DTOs are used. Each id is matched against the workers
            // in the repository, so duplicate ids yield one pass. Ids with no stored worker yield
            // no line, and workers are processed in repository order, not input order.
            var trabajadoresIds = trabajadores.Select(x => x.Id).ToList();

            foreach (var trabajador in RepositoryFactory.GetAll<Trabajador>().Where(x => trabajadoresIds.Contains(x.Id)).ToList())
            {
                // When no active record is found for the range, the lock check below is skipped
                // and the worker goes on to the later checks.
                var ficha = trabajador.FichaActiva(fechaInicio, fechaFin, false);
                // The lock is checked only when saving. It uses the centre of the record's
                // identification data and the start date, so simulations are never blocked.
                if (guardar && ficha != null && BloqueoDeProcesosService.EstaProcesoCalculoNominaBloqueado(ficha.DatosIdentificacion.CentroTrabajo.Id, fechaInicio))
                {
                    // The helper sets Calculado by default, so the status must be overwritten
                    // right after.
                    var calculo = CrearCalculoConResultado(trabajador, fechaInicio, fechaFin, null);
                    calculo.Resultado = ResultadoCalculoNomina.BloqueoCalculoNomina;
                    calculos.Add(calculo);
                }
                else if (guardar && !recalcular && HasNominasEnElPeriodo(trabajador, fechaInicio, fechaFin))
                {
                    // The reason the screens give an existing payslip that is not repeated.
                    var calculo = CrearCalculoConResultado(trabajador, fechaInicio, fechaFin, Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NominaExistente"));
                    // Overwrites the default Calculado status. This branch is reached only when
                    // saving without recalcular and the worker already has payslips in the range.
                    calculo.Resultado = ResultadoCalculoNomina.NoCalculado;
                    calculos.Add(calculo);
                }
                else
                {
                    try
                    {
                        // The inner try handles only the multiple-active-records case. Any other
                        // exception, including one thrown by CrearNominasParaUnPeriodo, falls to
                        // the outer catch.
                        IList<NominaEntity> nominas;
                        try
                        {
                            nominas = new List<NominaEntity> { CalcularNomina(trabajador, fechaInicio, fechaFin, guardar, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349,
                                                                              calculoFiniquito, simulacionIRPF, recalcularPagaExtra, nominasSimuladas, mantenerPorcentajeIrpf) };
                        }
                        catch (TrabajadorTieneMasDeUnaFichaActivaException ex)
                        {
                            // Instead of failing, a worker with more than one active record is
                            // passed with the exception to CrearNominasParaUnPeriodo, which
                            // returns a list of payslips in place of the single one.
                            nominas = CrearNominasParaUnPeriodo(ex, trabajador, fechaInicio, fechaFin, guardar, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349,
                                                                calculoFiniquito, simulacionIRPF, recalcularPagaExtra, nominasSimuladas, mantenerPorcentajeIrpf);
                        }

                        // Each line takes the dates of its own payslip rather than the requested
                        // range, so payslips split across records show their own sub-periods.
                        foreach (var nomina in nominas)
                        {
                            var calculo = CrearCalculoConResultado(trabajador, nomina.FechaInicio, nomina.FechaFin, null);
                            // Saved payslips travel as the lighter NominaListDto in Nomina.
                            // Simulated ones travel as a full NominaDto in NominaSimulada.
                            if (guardar)
                                calculo.Nomina = nomina.ProjectedAs<NominaListDto>(TypeAdapter);
                            else
                                calculo.NominaSimulada = nomina.ProjectedAs<NominaDto>(TypeAdapter);
                            calculos.Add(calculo);
                        }
                    }
                    catch (Exception ex)
                    {
                        // When shouldThrowException is set, the original exception propagates and
                        // stops the whole batch. Otherwise the worker gets an error line with the
                        // exception message, and the loop continues. Lines already added for this
                        // worker before the failure are kept.
                        if (shouldThrowException)
                            throw;
                        calculos.Add(CrearCalculoConResultadoError(trabajador, fechaInicio, fechaFin, ex.Message));
                    }
                }

                // The event fires once per worker after its lines are added. It passes the
                // worker's name and true when the most recently added line does not report an
                // error.
                if (OnNominaCalculada != null)
                    OnNominaCalculada(trabajador.NombreCompleto, !calculos.Last().HasError);
            }

            return calculos;
        }

        /// <summary>
        /// The back-pay payslips of the record's processing-wage period, as the domain calculates
        /// them, one result line each.
        /// </summary>
        public IEnumerable<CalculoNominaDto> CalcularNominasSalariosTramitacion(TrabajadorDto trabajador, FichaDto ficha)
        {
            // Both worker and record are reloaded by id from the repository. Only the ids of the
            // DTOs are used.
            var trabajadorEntity = RepositoryFactory.GetById<Trabajador>(trabajador.Id);

            // Each domain result becomes one line: Calculado when the domain marks it calculated,
            // otherwise Error with the domain's message. Nomina stays null when the domain
            // returned no payslip.
            return CalculoNominaService.CalcularNominasSalarioTramitacion(trabajadorEntity, RepositoryFactory.GetById<Ficha>(ficha.Id))
                .Select(resultado => new CalculoNominaDto
                {
                    Trabajador = trabajadorEntity.ProjectedAs<TrabajadorInformeCalculoNominasDto>(this.TypeAdapter),
                    Nomina = resultado.Nomina == null ? null : resultado.Nomina.ProjectedAs<NominaListDto>(this.TypeAdapter),
                    Resultado = resultado.Calculado ? ResultadoCalculoNomina.Calculado : ResultadoCalculoNomina.Error,
                    MensajeError = resultado.MensajeError
                }).ToList();
        }

        #region Métodos Privados

        /// <summary>
        /// Builds a result line that carries the worker projection, the Error status and the given
        /// message. No payslip is attached.
        /// </summary>
        private CalculoNominaDto CrearCalculoConResultadoError(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, string mensaje)
        {
            var result = new CalculoNominaDto
            {
                Trabajador =
                    trabajador.ProjectedAs<TrabajadorInformeCalculoNominasDto>(this.TypeAdapter),
            };

            result.Resultado = ResultadoCalculoNomina.Error;
            result.MensajeError = mensaje;

            return result;
        }

        /// <summary>
        /// Builds a result line with the Calculado status and an optional message. Callers
        /// overwrite Resultado for locked or skipped workers and attach the payslip afterwards.
        /// </summary>
        private CalculoNominaDto CrearCalculoConResultado(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, string mensaje)
        {
            var result = new CalculoNominaDto
            {
                Trabajador =
                    trabajador.ProjectedAs<TrabajadorInformeCalculoNominasDto>(this.TypeAdapter),
            };

            result.Resultado = ResultadoCalculoNomina.Calculado;
            result.MensajeError = mensaje;

            return result;
        }

        #endregion Métodos Privados

    }

}
