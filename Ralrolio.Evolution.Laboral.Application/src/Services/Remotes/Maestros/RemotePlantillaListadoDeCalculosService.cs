/*
 * Implements the listing-template service contract on the client side by handing each request to a
 * remote endpoint of that same contract. The constructor only forwards its configuration provider
 * to the base class. Each method wraps a call to the same-named contract method in a lambda and
 * returns whatever the base Invoke yields.
 */
using System.Collections.Generic;

using Ralrolio.Evolution.WCF.Client;

using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    /// <summary>
    /// Client proxy. Each member forwards to the remote IPlantillaListadoDeCalculosService through
    /// the base Invoke and adds no logic of its own.
    /// </summary>
    public class RemotePlantillaListadoDeCalculosService : RemoteBaseService<PlantillaListadoDeCalculos, PlantillaListadoDeCalculosDto, IPlantillaListadoDeCalculosService>, IPlantillaListadoDeCalculosService
    {
        /// <summary>
        /// The configuration provider goes straight to the base constructor, and this class keeps
        /// no state of its own.
        /// </summary>
        public RemotePlantillaListadoDeCalculosService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// This signature must stay identical to the interface method it implements, and all
        /// nineteen arguments are passed on positionally in the same order.
        /// </summary>
        public IList<ListadoDetalleNominaDto> GetDatosListado(IList<TrabajadorListadoDto> listaTrabajadores, IEnumerable<CentroListadoDto> enumerable, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, PlantillaListadoDeCalculosDto plantilla, bool imprimirNifTrabajador, DateTime periodoInicial, DateTime periodoFinal, ModoSalidaEnum modoSalida, TipoSecuencia1Enum tipoSecuencia, bool trabajadoresPorFichas, bool imprimirTotalCentros, bool incluirLiquidacionCalculado, bool incluirLiquidacionDevengado, bool incluirBonusCalculado, bool incluirBonusDevengado)
        {
            // The first type argument names the contract to call, the second the result type. The
            // lambda captures every parameter unchanged.
            return Invoke<IPlantillaListadoDeCalculosService, IList<ListadoDetalleNominaDto>>(p => p.GetDatosListado(listaTrabajadores, enumerable, incluirNomina, incluirPagaExtra, incluirFiniquito, incluirAtrasoDevengado, incluirAtrasoCalculado, plantilla, imprimirNifTrabajador, periodoInicial, periodoFinal, modoSalida, tipoSecuencia, trabajadoresPorFichas, imprimirTotalCentros, incluirLiquidacionCalculado, incluirLiquidacionDevengado, incluirBonusCalculado, incluirBonusDevengado));
        }

        public IList<string> GetPropertyPathsTrabajador()
        {
            // The paths are fetched from the server on every call.
            return Invoke<IPlantillaListadoDeCalculosService, IList<string>>(p => p.GetPropertyPathsTrabajador());
        }
    }
}
