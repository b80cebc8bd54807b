/*
 * Builds worker and payroll listings for the labour application by passing the caller's filters to
 * repositories, mapping the rows to DTOs and sorting them by surname or category. The three
 * payroll-detail methods for the next period, the dismissal process and the normal case also
 * compute a second range with Distribuidor.ConfigurarRangoDos and hand it to their mapper with the
 * rows. The next-period and normal variants then rewrite department names from an
 * associated-department lookup and cap each worker's hours with effective-hours records. Those two
 * return null if any step throws, while the other methods let exceptions reach the caller. Most
 * results are LINQ orderings, so the sort runs when the caller enumerates them.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService :   IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IEnumerable<TrabajadorListadoDto> GetListadoTrabajadores(IList<int> empresasId, IList<int> CentroId, bool soloAltas, bool busquedaPorBajas,
            DateTime FAlta, DateTime FBaja, string empleado, int? Categoria, int? regimen)
        {
            // The repository gets today's date with the time set to midnight as its reference day,
            // in addition to the caller's start and end dates.
            var trabajadores = _listadoRepository.GetListadoTrabajadores(empresasId, CentroId, soloAltas, busquedaPorBajas, FAlta, FBaja,
                empleado, Categoria, regimen, DateTime.Now.Date);

            // Orders by first surname and then by second surname; equal surnames keep the mapper's
            // order because LINQ ordering is stable.
            return _listadoMap.Map(trabajadores).OrderBy(e => e.Apellido1).ThenBy(e => e.Apellido2);
        }

        public IEnumerable<TrabajadorPropiedadDto> GetListadoTrabajadoresPropiedad(IList<int> empresasId, IList<int> CentroId, bool soloAltas, bool busquedaPorBajas, DateTime FAlta, DateTime FBaja, string empleado, int? Categoria)
        {
            // This repository takes its date bounds as text, so both dates are formatted as
            // year-month-day and their time of day is dropped.
            string FIni = FAlta.ToString("yyyy-MM-dd");
            string FFin = FBaja.ToString("yyyy-MM-dd");
            var trabajadores = _listadoRepository.GetListadoTrabajadoresPropiedad(empresasId, CentroId, soloAltas, busquedaPorBajas, FIni, FFin, empleado, Categoria);
            // The property DTO wraps the worker, so sorting goes through the nested Trabajador
            // surnames.
            return _listadoMap.MapPropiedadTrabajador(trabajadores).OrderBy(e => e.Trabajador.Apellido1).ThenBy(e => e.Trabajador.Apellido2);
        }

        #region Trabajadores Detalle Nominas Próximo Periodo Retroactividad Planificado

        public IEnumerable<ListadoTrabajadoresDetalleNominaDto> GetListadoTrabajadoresDetalleNominaProximoPeriodo(
            DateTime periodoNomina,
            IList<int> empresasId, IList<int> CentroId, IList<int> CategoriaId, IList<int> trabajadoresId,
            DateTime retroactividad, DateTime NuevaRetroactividad,
            DateTime FechaAplicacion)
        {
            // Any exception from the repositories, the mapper or the loop below is swallowed, so
            // callers must handle a null result as well as an empty one.
            try
            {
                var TrabajadoresDetalleNomina = _listadoTrabajadoresDetalleNominaRepository.GetDetalleNominaProxPeriodo(
                    empresasId, CentroId, CategoriaId, trabajadoresId,
                    periodoNomina,
                    retroactividad, NuevaRetroactividad,
                    FechaAplicacion);

                // The second range is built only from the payroll period's year and month, the
                // application date and the new retroactivity date; the day and time of
                // periodoNomina play no part.
                var auxTrabRangoDos = Distribuidor.ConfigurarRangoDos
                (
                    periodoNomina.Year,
                    periodoNomina.Month,
                    FechaAplicacion,
                    NuevaRetroactividad
                );

                var trabajdoresCalculo = _listadoMapDetalleNominaProxP.MapWithCalculation(TrabajadoresDetalleNomina, auxTrabRangoDos);

                // Keeps effective-hours records for the requested workers that end after the
                // application date and start on or before the payroll period.
                var horasEfectivas = _horasEfectivasRepository.Get(e =>
                   trabajadoresId.Contains(e.IdTrabajador)
                && e.Fin > FechaAplicacion
                && e.Inicio <= periodoNomina);


                // Loops over a materialized copy because the body changes entries of
                // trabajdoresCalculo while it runs.
                foreach (var trabajador in trabajdoresCalculo.ToList())
                {
                    // Makes one lookup per worker, using that worker's department and the payroll
                    // period.
                    var departamentoAsociado = _centrosAsociadosRepository.Get(new DepartamentoAsociadoSpecification().ByPeriodoDepartamento(trabajador.IdDepartamento, periodoNomina));
                    if (departamentoAsociado != null)
                    {
                        // When an associated department is found, every worker whose
                        // IdDepartamento equals that record's Departamento.Id gets its
                        // description, so one lookup can relabel several workers.
                        trabajdoresCalculo.Where(x => x.IdDepartamento == departamentoAsociado.Departamento.Id).ToList().ForEach(e =>
                        {
                            e.Departamento = departamentoAsociado.Descripcion;
                            e.IdDepartamento = departamentoAsociado.Departamento.Id;
                        });
                    }

                    // Picks this worker's records from the effective-hours set filtered above.
                    var HEs = horasEfectivas.Where(e =>
                        e.IdTrabajador == trabajador.IdTrabajador
                        && e.Inicio <= periodoNomina
                    ).ToList();


                    // Each record lowers Horas when the current value is at least the record's
                    // hours, so the result is the smallest of the original and all records. For
                    // example, 40 hours with records of 35 and 38 becomes 35, and the 38 record
                    // leaves it unchanged.
                    HEs.ForEach(e =>
                    {
                        if (trabajador.Horas >= e.HorasEfectivas)
                        {
                            trabajador.Horas = e.HorasEfectivas;
                        }
                    });

                }
                // Orders by category id from highest to lowest, then by first surname.
                return trabajdoresCalculo.OrderByDescending(t => t.IdCategoria).ThenBy(t => t.Apellido1);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Listado Trabajadores Detalle Nóminas Liquidacion

        public IEnumerable<ListadoTrabajadoresDetalleNominaDto> GetListadoTrabajadoresDetalleNominaLiquidacion(
            DateTime periodoNomina,
            IList<int> empresasId, IList<int> CentroId, IList<int> CategoriaId, IList<int> trabajadoresId,
            int note)
        {

            // The liquidation listing filters by the note value and, unlike the other detail
            // listings, computes no second range and applies no department or hours adjustments.
            var TrabajadoresDetalleNomina = _listadoTrabajadoresDetalleNominaRepository.GetDetalleNominaLiquidacion(
                empresasId, CentroId, CategoriaId, trabajadoresId,
                periodoNomina,
                note);

            var trabajdoresCalculo = _listadoMapDetalleNomina.MapCalculationLiquidacion(TrabajadoresDetalleNomina);
         
            // Orders by category code, then by both surnames.
            return trabajdoresCalculo.OrderBy(t => t.CodigoCategoria).ThenBy(t => t.Apellido1).ThenBy(t => t.Apellido2);
        }

        #endregion

        #region Listado Trabajadores Detalle Nóminas Proceso Baja

        public IEnumerable<ListadoTrabajadoresDetalleNominaDto> GetListadoTrabajadoresDetalleNominaProcesoBaja(
            DateTime periodoNomina,
            IList<int> empresasId, IList<int> CentroId, IList<int> CategoriaId, IList<int> trabajadoresId,
            DateTime retroactividad, DateTime NuevaRetroactividad,
            DateTime FechaAplicacion,
            DateTime FInicioExtraordinaria,
            DateTime FFinExtraordinaria)
        {

            // periodoNomina is not sent to this repository call; it is only used below to build
            // the second range.
            var nominasDetalle = _listadoTrabajadoresDetalleNominaRepository.GetDetalleNominaProcesoBaja(
                empresasId, CentroId, CategoriaId, trabajadoresId,
                retroactividad, NuevaRetroactividad,
                FechaAplicacion,
                FInicioExtraordinaria, FFinExtraordinaria);

            var auxTrabRangoDos = Distribuidor.ConfigurarRangoDos
            (
                periodoNomina.Year,
                periodoNomina.Month,
                FechaAplicacion,
                NuevaRetroactividad
            );


            // This variant has no try block, so a failure in the repository, the range setup or
            // the mapper reaches the caller instead of producing null.
            var trabajdoresCalculo = _listadoMapDetalleNomina.MapWithCalculationProcesoBaja(nominasDetalle, auxTrabRangoDos);

            // Uses the same ordering as the next-period listing: category id descending, then
            // first surname.
            return trabajdoresCalculo.OrderByDescending(t => t.IdCategoria).ThenBy(t => t.Apellido1);
        }

        #endregion

        #region Listado Trabajadores Detalle Nóminas Resto

        public IEnumerable<ListadoTrabajadoresDetalleNominaDto> GetListadoTrabajadoresDetalleNominaNormal(
            DateTime periodoNomina,
            IList<int> empresasId, IList<int> CentroId, IList<int> CategoriaId, IList<int> trabajadoresId,
            DateTime retroactividad, DateTime NuevaRetroactividad,
            DateTime FechaAplicacion,
            DateTime FInicioExtraordinaria,
            DateTime FFinExtraordinaria)
        {
            // Follows the same steps as the next-period listing, but with the general repository
            // query and the standard mapper; failures also return null here.
            try
            {
                var TrabajadoresDetalleNomina = _listadoTrabajadoresDetalleNominaRepository.GetDetalleNomina(empresasId, CentroId, CategoriaId, trabajadoresId, periodoNomina, retroactividad, NuevaRetroactividad, FechaAplicacion, FInicioExtraordinaria, FFinExtraordinaria);
                var auxTrabRangoDos = Distribuidor.ConfigurarRangoDos(periodoNomina.Year, periodoNomina.Month, FechaAplicacion, NuevaRetroactividad);

                var trabajdoresCalculo = _listadoMapDetalleNomina.MapWithCalculation(TrabajadoresDetalleNomina, auxTrabRangoDos);

                // Effective-hours rows are kept by joining on trabajadoresId. A duplicate id in
                // the list yields the same record twice, which does not change the hour cap
                // because applying a record again has no further effect.
                var horasEfectivas = _horasEfectivasRepository.GetAll().Join(trabajadoresId, x => x.IdTrabajador, y => y, (ho, tr) =>  ho ).Where(e => e.Fin > FechaAplicacion && e.Inicio <= periodoNomina);

                foreach (var trabajador in trabajdoresCalculo.ToList())
                {

                    var departamentoAsociado = _centrosAsociadosRepository.Get(new DepartamentoAsociadoSpecification().ByPeriodoDepartamento(trabajador.IdDepartamento, periodoNomina));
                    if (departamentoAsociado != null)
                    {
                        trabajdoresCalculo.Where(x => x.IdDepartamento == departamentoAsociado.Departamento.Id).ToList().ForEach(e =>
                        {
                            e.Departamento = departamentoAsociado.Descripcion;
                            e.IdDepartamento = departamentoAsociado.Departamento.Id;
                        });
                    }

                    var HEs = horasEfectivas.Where(e =>
                        e.IdTrabajador == trabajador.IdTrabajador
                        && e.Inicio <= periodoNomina
                    ).ToList();


                    HEs.ForEach(e =>
                    {
                        if (trabajador.Horas >= e.HorasEfectivas)
                        {
                            trabajador.Horas = e.HorasEfectivas;
                        }
                    });

                }
                return trabajdoresCalculo.OrderByDescending(t => t.IdCategoria).ThenBy(t => t.Apellido1);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region Common Methods Workers Payroll 

        /// <summary>
        /// Returns the day after the earlier of the two phase dates that are set, or fechaInicio
        /// unchanged when neither is set. For example, with phase 1 on day 10 and phase 2 on day 5,
        /// the result is day 6; when the dates are equal, phase 1 is used.
        /// </summary>
        private DateTime CheckBeginningEndOfTraining(ListadoTrabajadoresDetalleNominaDto trabajador, DateTime fechaInicio)
        {

            if (trabajador.FechaBajaFase1.HasValue && trabajador.FechaBajaFase2.HasValue)
                fechaInicio = trabajador.FechaBajaFase1.Value > trabajador.FechaBajaFase2.Value ? trabajador.FechaBajaFase2.Value.AddDays(1) : trabajador.FechaBajaFase1.Value.AddDays(1);
            else if (trabajador.FechaBajaFase1.HasValue)
                fechaInicio = trabajador.FechaBajaFase1.Value.AddDays(1);
            else if (trabajador.FechaBajaFase2.HasValue)
                fechaInicio = trabajador.FechaBajaFase2.Value.AddDays(1);

            return fechaInicio;
        }

        /// <summary>
        /// Concatenates the schedule of every shift assigned to the worker, each preceded by a
        /// space and followed by a carriage return. Two shifts "A" and "B" give " A\r B\r", and a
        /// worker with no shifts gets an empty string.
        /// </summary>
        private string TrabajatorShifts(IEnumerable<TurnoTrabajador> turnosPorTrabajador, ListadoTrabajadoresDetalleNominaDto t)
        {
            string turnos = "";
            turnosPorTrabajador.Where(p => p.Trabajador.Id == t.IdTrabajador).ToList().ForEach(p => turnos = turnos +" "+ p.Turno.Horario + "\r");
            return turnos;
        }
        #endregion

        #region Workers Payroll List Search

        public IList<ListadoTrabajadoresNomina> GetListadoTrabajadoresNomina(
            IList<int> empresasId, IList<int> CentroId, IList<int> CategoriaId, IList<int> trabajadoresId,
            DateTime retroactividad, DateTime NuevaRetroactividad,
            DateTime FechaAplicacion,
            DateTime FInicioExtraordinaria,
            DateTime FFinExtraordinaria,
            int trabajadorActivo)
        {
            // The repository returns ListadoTrabajadoresNomina rows directly, so no mapper is
            // involved; the sorted result is materialized into a list.
            var nominas = _nominaRepository.GetListadoTrabajadoresNomina(empresasId, CentroId, CategoriaId, trabajadoresId,
                retroactividad, NuevaRetroactividad, FechaAplicacion, trabajadorActivo);

            return nominas.OrderBy(e => e.Apellido1).ThenBy(e => e.Apellido2).ToList();
        }

        public IEnumerable<ListadoTrabajadoresNominaFechaInicioFechaFin> GetListadoTrabajadoresNominaFechaInicioFin(
            IList<int> empresasId, IList<int> CentroId, IList<int> CategoriaId, IList<int> trabajadoresId,
            DateTime retroactividad, DateTime NuevaRetroactividad,
            DateTime FechaAplicacion,
            DateTime FInicioExtraordinaria,
            DateTime FFinExtraordinaria,
            int trabajadorActivo)
        {
            // Uses its own repository for the variant with start and end dates and sorts the rows
            // by both surnames, like the method above.
            var nominas = _listadoTrabajadoresNomina.GetListadoTrabajadoresNominaFechInicioFechaFin(empresasId, CentroId, CategoriaId, trabajadoresId,
                retroactividad, NuevaRetroactividad, FechaAplicacion, trabajadorActivo);

            return nominas.OrderBy(e => e.Apellido1).ThenBy(e => e.Apellido2).ToList();
        }

        #endregion

        #region List Payroll Listing 

        public IEnumerable<NominaListadoDto> GetListadoNominaListado(IList<int> EmpresasId, IEnumerable<int> trabajadoresId, DateTime FechaApertura, DateTime FechaBaja, bool altas, bool bajas, int nomina)
        {
            // The payroll listing is mapped and materialized without sorting, so it keeps the
            // order returned by the repository.
            var NominasListado = _nominaRepository.GetNominasListado(EmpresasId, trabajadoresId, FechaApertura, FechaBaja, altas, bajas, nomina);
            return _listadoMap.MapNomina(NominasListado).ToList();
        }
        #endregion
    }


}
