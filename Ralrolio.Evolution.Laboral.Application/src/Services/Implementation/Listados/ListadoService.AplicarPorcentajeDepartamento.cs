/*
 * Prorates a payroll amount to one department assignment within the partial ListadoService. The
 * share is the fraction of the payroll period that overlaps the assignment's dates, multiplied by
 * the assignment's participation percentage.
 */
using System;
using System.Data.SqlClient;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using DevExpress.XtraReports.UI;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Util


        /// <summary>
        /// Returns importe scaled by the overlapping-day ratio and by Participacion divided by 100.
        /// </summary>
        private decimal AplicarPorcentajeDepartamento(DepartamentoAsociado departamentoAsociado, decimal importe, int diasMes, DateTime fechaInicioNomina, DateTime fechaFinNomina)
        {
            var fechaInicioOperacionDepartamento = fechaInicioNomina;
            var fechaFinOperacionDepartamento = fechaFinNomina;
            decimal factorDia = 1;
            var porcentaje = departamentoAsociado.Participacion / 100;
            // A missing start or end date falls back to the payroll period's bound, so an
            // open-ended assignment covers the whole period on that side.
            var fechaInicioDepartamentoAsociado = departamentoAsociado.FechaInicio.HasValue ? departamentoAsociado.FechaInicio.Value.StartOfDay() : fechaInicioNomina;
            var fechaFinDepartamentoAsociado = departamentoAsociado.FechaFin.HasValue ? departamentoAsociado.FechaFin.Value.EndOfDay() : fechaFinNomina;
            var diasTotalesMes = fechaInicioNomina.TotalDays(fechaFinNomina);
            decimal diasResultado = 0;
            // An assignment that ended before the period starts, or starts after it ends, gets
            // nothing, so the day ratio is never computed for it.
            if (fechaInicioNomina > fechaFinDepartamentoAsociado || fechaInicioDepartamentoAsociado > fechaFinNomina)
            {
                factorDia = 0;
                return 0;
            }
            // These four checks clip the period to the overlap, with later checks overriding
            // earlier ones. Because the early return has already ruled out disjoint ranges, the
            // start ends up as the later of the two starts and the end as the earlier of the two
            // ends.
            if (fechaInicioDepartamentoAsociado <= fechaInicioNomina)
            {
                fechaInicioOperacionDepartamento = fechaInicioNomina;
            }
            if (fechaFinNomina <= fechaFinDepartamentoAsociado)
            {
                fechaFinOperacionDepartamento = fechaFinNomina;
            }

            if (fechaInicioDepartamentoAsociado >= fechaInicioNomina && fechaInicioDepartamentoAsociado <= fechaFinNomina)
            {
                fechaInicioOperacionDepartamento = fechaInicioDepartamentoAsociado;
            }
            if (fechaFinDepartamentoAsociado >= fechaInicioNomina && fechaFinDepartamentoAsociado <= fechaFinNomina)
            {
                fechaFinOperacionDepartamento = fechaFinDepartamentoAsociado;
            }

            diasResultado = fechaInicioOperacionDepartamento.TotalDays(fechaFinOperacionDepartamento);
            // For example, if TotalDays counts 30 days for the period and 15 for the overlap,
            // factorDia is 0.5. With importe 1000 and Participacion 50, the result is 1000 × 0.5 ×
            // 0.5 = 250.
            factorDia = diasResultado / diasTotalesMes;
            return importe * factorDia * porcentaje;
        }

        #endregion
    }
}
