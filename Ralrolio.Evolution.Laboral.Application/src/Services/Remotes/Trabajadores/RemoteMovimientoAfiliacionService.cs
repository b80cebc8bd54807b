/*
 * Exposes the afiliación movement operations on the client side. It implements
 * IMovimientoAfiliacionService and routes every call through the Invoke helper inherited from
 * RemoteBaseService. Each method builds a lambda that calls the same-named method on an
 * IMovimientoAfiliacionService instance with the caller's arguments, unchanged, and returns
 * whatever Invoke yields. This class holds no state beyond what the base class keeps from the
 * configuration provider, so its methods need no particular call order.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    public class RemoteMovimientoAfiliacionService : RemoteBaseService<AFI, AFIDto, IMovimientoAfiliacionService>,
        IMovimientoAfiliacionService
    {
        /// <summary>
        /// The configuration provider is only handed to the base class; this class declares no
        /// fields of its own.
        /// </summary>
        public RemoteMovimientoAfiliacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public AFIDto CrearMovimientoAfiliacion(int trabajadorId, int fichaId, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAcional, DateTime? fechaNotificacionSentenciaSalariosTramitacion, decimal? diasVacacionesNoDisfrutadas, string codigoConvenioColectivo, TipoEREEnum? tipoERE, DateTime? fechaProrrogaERE)
        {
            // The lambda captures all eleven arguments, so the remote method receives the values
            // they hold when the lambda runs. Null optional parameters pass through as null, and
            // nothing is checked here.
            return Invoke<IMovimientoAfiliacionService, AFIDto>(p => p.CrearMovimientoAfiliacion(trabajadorId, fichaId, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, fechaNotificacionSentenciaSalariosTramitacion, diasVacacionesNoDisfrutadas, codigoConvenioColectivo, tipoERE, fechaProrrogaERE));
        }

        /// <summary>
        /// Extends the eleven-argument overload with three trailing values: the alta/baja type, the
        /// PPE amount and the PPE managing entity. It forwards to the matching fourteen-argument
        /// interface method rather than to the shorter overload.
        /// </summary>
        public AFIDto CrearMovimientoAfiliacion(int trabajadorId, int fichaId, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAcional, DateTime? fechaNotificacionSentenciaSalariosTramitacion, decimal? diasVacacionesNoDisfrutadas, string codigoConvenioColectivo, TipoEREEnum? tipoERE, DateTime? fechaProrrogaERE, TipoAltaBajaEnum? tipoAltaBajaEnum, decimal? importePPE, T100Enum? entidadGestoraPPE)
        {
            return Invoke<IMovimientoAfiliacionService, AFIDto>(
                p => p.CrearMovimientoAfiliacion(trabajadorId, fichaId, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, fechaNotificacionSentenciaSalariosTramitacion, diasVacacionesNoDisfrutadas, codigoConvenioColectivo, tipoERE, fechaProrrogaERE, tipoAltaBajaEnum, importePPE, entidadGestoraPPE));
        }

        public AFIDto GetLastMovimientoAfiliacion() {
            // Takes no arguments, so the selection of which movement counts as last is made
            // entirely by the invoked method.
            return Invoke<IMovimientoAfiliacionService, AFIDto>(
                p => p.GetLastMovimientoAfiliacion());
        }

        public IList<AFIListDto> GetMovimientosAfiliacion(DateTime periodo, int idAutorizadoSistemaRed) {
            return Invoke<IMovimientoAfiliacionService, IList<AFIListDto>>(
                p => p.GetMovimientosAfiliacion(periodo, idAutorizadoSistemaRed));
        }

        /// <summary>
        /// The movement list, version string and autorizado DTO are passed as given, and the
        /// returned string is whatever the invoked method produces.
        /// </summary>
        public string CrearFicheroMovimientoAfiliacion(IList<AFIDto> movimientosDto, string winSuitVersion, AutorizadoSistemaRedDto autorizado)
        {
            return Invoke<IMovimientoAfiliacionService, string>(p => p.CrearFicheroMovimientoAfiliacion(movimientosDto, winSuitVersion, autorizado));
        }
    }
}
