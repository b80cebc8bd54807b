/*
 * Declares the contract for AFIDto movements on top of IBaseService<AFIDto>. It covers listing
 * them by period and autorizado id, writing a list to a file for an AutorizadoSistemaRedDto,
 * creating one for a worker and ficha, and fetching the last one.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IMovimientoAfiliacionService: IBaseService<AFIDto>,
        ITransientDependency
    {
        IList<AFIListDto> GetMovimientosAfiliacion(DateTime periodo, int idAutorizadoSistemaRed);
        string CrearFicheroMovimientoAfiliacion(IList<AFIDto> movimientosDto, string winSuitVersion, AutorizadoSistemaRedDto autorizado);
        /// <summary>
        /// Only trabajadorId, fichaId and the movement type are required. Every other argument
        /// defaults to null, and the inline comment ties tipoInactividad to inactivity movements.
        /// </summary>
        AFIDto CrearMovimientoAfiliacion(
                                         int trabajadorId,
                                         int fichaId,
                                         TipoMovimientoAfiliacionEnum tipoMovimientoAFI,
                                         DateTime? periodo = null,
                                         //Si es un movimiento de inactividad
                                         T41Enum? tipoInactividad = null,
                                         TipoSituacionAdicionalEnum? tipoSituacionAcional = null,
                                         DateTime? fechaNotificacionSentenciaSalariosTramitacion = null,
                                         decimal? diasVacacionesNoDisfrutadas = null,
                                         string codigoConvenioColectivo = null,
                                         TipoEREEnum? tipoERE = null,
                                         DateTime? fechaProrrogaERE = null
                                    );

        /// <summary>
        /// Takes the same eleven leading parameters as the overload above, with no defaults,
        /// followed by tipoAltaBajaEnum, which is also required. A call therefore needs at least
        /// twelve arguments to reach this overload, and any call with eleven or fewer resolves to
        /// the one above. importePPE and entidadGestoraPPE default to null.
        /// </summary>
        AFIDto CrearMovimientoAfiliacion(int trabajadorId, int fichaId, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAcional, DateTime? fechaNotificacionSentenciaSalariosTramitacion, decimal? diasVacacionesNoDisfrutadas, string codigoConvenioColectivo, TipoEREEnum? tipoERE, DateTime? fechaProrrogaERE, TipoAltaBajaEnum? tipoAltaBajaEnum, decimal? importePPE = null, T100Enum? entidadGestoraPPE = null);

        /// <summary>
        /// Takes no arguments, so the result is not scoped to a worker, ficha or period.
        /// </summary>
        AFIDto GetLastMovimientoAfiliacion();
    }
}
