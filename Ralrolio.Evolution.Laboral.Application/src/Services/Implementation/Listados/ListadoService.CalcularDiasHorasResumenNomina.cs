/*
 * Fills the day, hour and week rows of a payroll summary listing for the period from inicio to
 * fin. Rows 31 to 34, 39, 40 and 50 add up the calculation data of every payroll. The other rows
 * add up TotalDias of the day-and-hour variations, grouped by type, from the worker files behind
 * those payrolls. Each payroll is cast to Sueldo, so any other kind of element throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The caller must have created ListaCSTrabajador with at least 58 rows, since indexes 31
        /// to 57 are overwritten without a bounds check. If nominas is empty, every row gets zero.
        /// </summary>
        private void CalcularDiasHorasResumenNomina(ListadoTrabajadoresDetalleNominaDto listado, List<Nomina> nominas, DateTime inicio, DateTime fin)
        {
            // Sacamos las variaciones de todas las fichas de las nominas de tipo día y hora que estan DENTRO del mes
            List<VariacionBase> variaciones = nominas.Select(x => ((Sueldo)x).Ficha).Distinct().SelectMany(x => x.Variaciones).Where(x => inicio <= x.Valor.Inicio && x.Valor.Fin <= fin).ToList();

            // Distinct makes a file shared by several payrolls give its variations only once. The
            // filter on the line above keeps a variation only if its whole range lies inside the
            // period. For example, with a period from the 1st to the 31st, a variation from the
            // 2nd to the 5th is counted, but one from the 28th of the previous month to the 3rd is
            // left out entirely rather than cut down to three days. OfType then keeps only the
            // day-and-hour variations.
            List<VariacionDiaYHora> variacionesDiaYHora = variaciones.OfType<VariacionDiaYHora>().ToList();

            //Rellenamos las filas
            listado.ListaCSTrabajador[31].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.DiasCotizados);
            // Devengados, LunesAViernes and LunesASabado follow the same pattern as the row above,
            // one field of DatosCalculoNomina per row.
            listado.ListaCSTrabajador[32].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.DiasDevengados);
            listado.ListaCSTrabajador[33].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.DiasLunesAViernes);
            listado.ListaCSTrabajador[34].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.DiasLunesASabado);
            // If no variation has the given type, Sum over the empty sequence gives zero, so the
            // row is set to 0 and not left unchanged.
            listado.ListaCSTrabajador[35].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.TiempoTrabajado).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[36].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.AccidenteEnfermedadDerivadaTrabajoIncapacidadTemporal).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[37].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.SinSueldo).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[38].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.EnfermedadComun).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[39].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.ATEMPLEO).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[40].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.ATLEAR).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[41].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.ASALARIAD).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[42].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.ASALARAUT).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[43].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.ASALARIAD65).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[44].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.LicenciaCasamiento).Sum(x => x.TotalDias);
            // Hour rows are taken from the payroll calculation data and not from the variations.
            listado.ListaCSTrabajador[45].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.HorasCotizadas);
            listado.ListaCSTrabajador[46].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.HorasDevengadas);
            listado.ListaCSTrabajador[47].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.VacacionesPendientesAntesDeBaja).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[48].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.VacacionesDisfrutadas).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[49].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.VacacionesDisfrutadas).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[50].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.VacacionesPendientesDevengar).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[51].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.VacacionesDevengadas).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[52].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.DiasPermisoRetribuido).Sum(x => x.TotalDias);
            // The vacation rows 47 to 51 use the same type-filtered sum of TotalDias.
            listado.ListaCSTrabajador[53].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.LicenciaPaternidad).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[54].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.LicenciaLactancia).Sum(x => x.TotalDias);
            listado.ListaCSTrabajador[55].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.LicenciaMaternidad).Sum(x => x.TotalDias);
            // The week count comes from each payroll's stored NumSemanas and is summed across
            // payrolls.
            listado.ListaCSTrabajador[56].Importe = nominas.Sum(x => ((Sueldo)x).DatosCalculoNomina.NumSemanas);
            // The last row filled is 57, so it sets the minimum size that ListaCSTrabajador must
            // have.
            listado.ListaCSTrabajador[57].Importe = variacionesDiaYHora.Where(x => x.Tipo == TipoDiaYHoraEnum.LicenciaReduccionJornada).Sum(x => x.TotalDias);
        }
    }
}
