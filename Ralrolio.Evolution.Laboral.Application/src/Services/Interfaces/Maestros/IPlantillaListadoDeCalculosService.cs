/*
 * Declares the service for calculation-listing templates, built on the base operations over
 * PlantillaListadoDeCalculosDto. It also produces detailed nómina rows for the listing from a
 * template plus a selection of workers and centres.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IPlantillaListadoDeCalculosService : IBaseService<PlantillaListadoDeCalculosDto>
    {
        /// <summary>
        /// Takes workers, centres, the template, a period range, an output mode and a sequence
        /// type, plus many bool flags that include or leave out nóminas, extra pays, finiquitos,
        /// atrasos, liquidaciones and bonus in their calculated or accrued forms. No parameter has
        /// a default value, so every call passes all of them in this order.
        /// </summary>
        IList<ListadoDetalleNominaDto> GetDatosListado(IList<TrabajadorListadoDto> listaTrabajadores, IEnumerable<CentroListadoDto> enumerable, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, PlantillaListadoDeCalculosDto plantilla, bool imprimirNifTrabajador, DateTime periodoInicial, DateTime periodoFinal, ModoSalidaEnum modoSalida, TipoSecuencia1Enum tipoSecuencia, bool trabajadoresPorFichas, bool imprimirTotalCentros, bool incluirLiquidacionCalculado, bool incluirLiquidacionDevengado, bool incluirBonusCalculado, bool incluirBonusDevengado);

        IList<string> GetPropertyPathsTrabajador();
    }
}
