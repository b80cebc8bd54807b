/*
 * Contract for a severance calculation. Calcular takes the gross annual salary and returns
 * nothing, so Importes and ImporteMaximoIndeminizacion are the way to read the amounts.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface ICalculoIndemnizacion
    {
        IEnumerable<ImporteIndemnizacion> Importes { get; }

        void Calcular(decimal salarioBrutoAnual);

        decimal ImporteMaximoIndeminizacion { get; }

        int DiasTrabajadosTotales { get; }

        /// <summary>
        /// Both nullable counts have setters, so they can be supplied from outside and left null
        /// when unknown.
        /// </summary>
        int? MesesTrabajadosTotales { get; set; }

        decimal? DiasActivosFijosDiscontinuos { get; set; }
    }
}
