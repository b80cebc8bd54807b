/*
 * Public contract that yields ImporteIndemnizacion entries from an annual gross salary, alongside
 * a read-only total of worked days and two settable nullable inputs.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IIndeminizacionPorDiasCalculator
    {
        IEnumerable<ImporteIndemnizacion> Calcular(decimal salarioBrutoAnual);

        int DiasTrabajadosTotales { get; }

        int? MesesTrabajadosTotales { get; set; }

        decimal? DiasActivosFijosDiscontinuos { get; set; }
    }
}
