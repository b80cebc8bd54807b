/*
 * Forwards the three IFicheroCRAService operations through Invoke. The two list methods return
 * RegimenDto and TipoActuacionDto values, and TipoActuacionDto is the type CalculateFicheroCRA
 * takes for its tipoActuacion argument.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using System.Collections;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra
{
    /// <summary>
    /// Client proxy for IFicheroCRAService. Each member forwards its arguments unchanged through
    /// Invoke, so any validation or empty-list handling happens on the server.
    /// </summary>
    public class RemoteFicheroCRAService : InvokationService, IFicheroCRAService
    {
        public RemoteFicheroCRAService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        #region Methods

        public ResultadoFicheroCRADto CalculateFicheroCRA(IList<TrabajadorListadoDto> trabajadores, System.DateTime periodo, TipoActuacionDto tipoActuacion, string winSuitVersion, AutorizadoSistemaRedDto autorizado)
        {
            // All arguments, including the winSuitVersion string and the full autorizado object,
            // are sent unchanged in one call. The ResultadoFicheroCRADto comes back from that
            // call.
            return Invoke<IFicheroCRAService, ResultadoFicheroCRADto>(p => p.CalculateFicheroCRA(trabajadores, periodo, tipoActuacion, winSuitVersion, autorizado));
        }

        public IList<RegimenDto> GetRegimenes()
        {
            // Takes no arguments and this class has no fields, so every call asks the server again
            // and nothing is cached here.
            return Invoke<IFicheroCRAService, IList<RegimenDto>>(p => p.GetRegimenes());
        }

        public IList<TipoActuacionDto> GetTiposActuacion()
        {
            return Invoke<IFicheroCRAService, IList<TipoActuacionDto>>(p => p.GetTiposActuacion());
        }

        #endregion
    }
}
