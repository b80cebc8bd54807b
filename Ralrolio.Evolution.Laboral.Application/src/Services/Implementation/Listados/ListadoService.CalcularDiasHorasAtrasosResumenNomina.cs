/*
 * Fills a fixed run of entries in a payroll summary listing with day, hour and week totals. It
 * does this for a set of Atraso records over a period. Some totals add up each record's
 * DatosCalculoNomina values. The others add up TotalDias from the day-and-hour variations on the
 * records' Fichas that apply between inicio and fin. Values are written in place into
 * ListaCSTrabajador, so that list must already hold entries up to index 57.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using DevExpress.XtraReports.UI;
using FileHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// Overwrites Importe at indexes 31 to 57 and adds no entries, so a shorter
        /// ListaCSTrabajador throws ArgumentOutOfRangeException. An empty atrasos list leaves every
        /// slot at 0, because Sum over an empty sequence returns 0. The c and
        /// incluirAtrasoCalculado arguments are not read here.
        /// </summary>
        private void CalcularDiasHorasAtrasosResumenNomina(ListadoTrabajadoresDetalleNominaDto listado, List<Atraso> atrasos, DateTime inicio, DateTime fin,bool c,bool incluirAtrasoCalculado)
        {
  
            // Variations are gathered through each record's Ficha. If several records share the
            // same Ficha, its variations are taken only once.
            var variaciones = atrasos
                .Select(x => x.Ficha)
                .Distinct()
                .SelectMany(x => x.Variaciones)
                .Where(amhc => EntityFn.AplicaMesHastaCumplimento(amhc, inicio, fin) && true)
                .ToList();

            // OfType keeps only the VariacionDiaYHora instances and skips other variation kinds
            // and nulls. ToList runs the period filter once, so the many Where calls below re-scan
            // a list in memory instead of the Fichas.
            var diaHoras = variaciones.OfType<VariacionDiaYHora>().ToList();

            // Unlike the variations, these per-record figures are not deduplicated by Ficha. Two
            // records for the same Ficha with DiasCotizados 10 and 5 give 15.
            listado.ListaCSTrabajador[31].Importe = atrasos.Select(x => x.DatosCalculoNomina.DiasCotizados).Sum();
            listado.ListaCSTrabajador[32].Importe = atrasos.Select(x => x.DatosCalculoNomina.DiasDevengados).Sum();
            listado.ListaCSTrabajador[33].Importe = atrasos.Select(x => x.DatosCalculoNomina.DiasLunesAViernes).Sum();
            listado.ListaCSTrabajador[34].Importe = atrasos.Select(x => x.DatosCalculoNomina.DiasLunesASabado).Sum();

            // Each slot from here sums TotalDias for the Tipo named in its filter, and a type with
            // no variations yields 0. For example, Absentismo variations of 2 and 3 days put 5 in
            // slot 35.
            listado.ListaCSTrabajador[35].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.Absentismo).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[36].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.IncapacidadTemporal).Select(x => x.TotalDias).Sum();

            listado.ListaCSTrabajador[37].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.Excedencia).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[38].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.Maternidad).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[39].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.Permiso).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[40].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.ExcedenciaCuidadoHijos).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[41].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.ExcedenciaCuidadoFamiliares).Select(x => x.TotalDias).Sum();

            listado.ListaCSTrabajador[42].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.CompensacionIncapacidadTemporal).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[43].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.FinContrato).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[44].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.ExcedenciaFlexible).Select(x => x.TotalDias).Sum();

            // Hours come from the per-record calculation data, like the day counts in slots 31 to
            // 34. They are therefore summed once per record, not once per Ficha.
            listado.ListaCSTrabajador[45].Importe = atrasos.Select(x => x.DatosCalculoNomina.HorasCotizadas).Sum();
            listado.ListaCSTrabajador[46].Importe = atrasos.Select(x => x.DatosCalculoNomina.HorasDevengadas).Sum();

            // Absence and leave types fill slots 47 to 55. They are still summed as TotalDias,
            // even though some of them may be recorded by hours.
            listado.ListaCSTrabajador[47].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.FaltaSinJustificar).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[48].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.FaltaConJustificar).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[49].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.FaltaConJustificar).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[50].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.FaltaConJustificarRetribuido).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[51].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.FaltaPorHuelga        ).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[52].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.VacacionesNoDisfrutadas).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[53].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.ComplecionPermiso      ).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[54].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.PrevencionRetribuida  ).Select(x => x.TotalDias).Sum();
            listado.ListaCSTrabajador[55].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.DiasPermisoRetribuido     ).Select(x => x.TotalDias).Sum(); 

            // The week count is taken per record from DatosCalculoNomina and not from variations.
            listado.ListaCSTrabajador[56].Importe = atrasos.Select(x => x.DatosCalculoNomina.NumSemanas).Sum();
            // Reduced working hours are also totalled by TotalDias, in the same way as the other
            // variation types.
            listado.ListaCSTrabajador[57].Importe = diaHoras.Where(x => x.Tipo == TipoDiaYHoraEnum.ReduccionJornada).Select(x => x.TotalDias).Sum();


        }


    }
}
