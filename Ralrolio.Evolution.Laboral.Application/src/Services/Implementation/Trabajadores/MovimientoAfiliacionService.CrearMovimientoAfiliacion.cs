/*
 * Builds affiliation movements for a worker's record and lists the movements of a month. The
 * listing resolves the work centres of one authorised Sistema RED user and then walks each
 * matching worker and record, turning every movement dated in the month into a list row. The
 * creation path loads the worker and record, assembles an AFIDto in steps, and converts it to an
 * entity. It then swaps out any movement with the same date and action code and saves the record.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, IMovimientoAfiliacionService
    {
        /// <summary>
        /// Returns one row per movement rather than per worker. A worker with two records holding
        /// movements in the month yields rows for both records, and every row starts unselected.
        /// </summary>
        public IList<AFIListDto> GetMovimientosAfiliacion(System.DateTime periodo, int idAutorizadoSistemaRed)
        {
            // Both bounds are compared inclusively further down. For example, a periodo of 15
            // March gives a window from the start of March to the end of March.
            var periodoInicio = periodo.StartOfMonth();
            var periodoFin = periodo.EndOfMonth();

            // Keeps the ids of centres whose Social Security configuration points to this
            // authorised user; an empty list means no worker matches below.
            IList<int> idCentrosDeAutorizado = RepositoryFactory.GetAll<Centro>().Where(c => c.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id == idAutorizadoSistemaRed).Select(c => c.Id).ToList();

            var result = new List<AFIListDto>();

            // This query only decides which workers to visit; the loops below repeat the month
            // filter per record and per movement.
            var trabajadores =
                RepositoryFactory.GetAll<Trabajador>().Where(t => t.Fichas.Any(x => idCentrosDeAutorizado.Contains(x.DatosIdentificacion.CentroTrabajo.Id) && x.MovimientosAfiliacion.Any(mov => mov.FechaMovimiento <= periodoFin && mov.FechaMovimiento >= periodoInicio))).ToList();
            foreach (var trabajador in trabajadores)
            {
                foreach (var ficha in trabajador.Fichas)
                {
                    // The null check guards records loaded without a movement collection before
                    // Any is called on it.
                    if (ficha.MovimientosAfiliacion != null && ficha.MovimientosAfiliacion.Any(i => i.FechaMovimiento <= periodoFin && i.FechaMovimiento >= periodoInicio))
                    {
                        foreach (var m in ficha.MovimientosAfiliacion)
                        {
                            if (m.FechaMovimiento <= periodoFin && m.FechaMovimiento >= periodoInicio)
                            {
                                result.Add(new AFIListDto
                                    {
                                        Empresa = trabajador.Empresa.Empresa.ToString(),
                                        Trabajador = trabajador.ToString(),
                                        NAF = trabajador.NAF,
                                        NumeroFicha = ficha.Numero,
                                        Movimiento = m.ProjectedAs<AFIDto>(),
                                        IsSelected = false
                                    });
                            } 
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// GetById results are used without a null check, so both ids are expected to exist.
        /// </summary>
        public AFIDto CrearMovimientoAfiliacion(int trabajadorId, int fichaId, TipoMovimientoAfiliacionEnum tipoMovimientoAFI,
                                            System.DateTime? periodo, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAcional,
                                            System.DateTime? fechaNotificacionSentenciaSalariosTramitacion,
                                            decimal? diasVacacionesNoDisfrutadas, string codigoConvenioColectivo, TipoEREEnum? tipoERE,
                                            System.DateTime? fechaProrrogaERE)
        {
            var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorId);
            var ficha = RepositoryFactory.GetById<Ficha>(fichaId);
            
            var helper = new FicheroINSSHelper();
            var afiDto = new AFIDto
                                {
                                    Estado = EstadoEnum.Pendiente,
                                    FechaMovimiento = periodo != null ? periodo.GetValueOrDefault().EndOfMonth() : System.DateTime.Now,
                                    IdentificadorEmpresa = helper.CrearIdentificadorEmpresa(trabajador, ficha, periodo), //IDENTIFICADOR EMPRESA
                                    RazonSocial = CrearRazonSocial(trabajador, ficha)
                                };

            // Explotación keys are added only when the CCC regime code begins with "08"; other
            // regimes leave the field unset.
            if (afiDto.IdentificadorEmpresa.RegimenSeguridadSocialCCC.StartsWith("08"))
                afiDto.ExplotacionClaves = CrearExplotacionClaves(ficha);
            afiDto.FechasControlEmpresa = CrearFechasControlEmpresa();
            afiDto.PeculiaridadesSolicitadas = CrearPeculiaridadesSolicitadas();
            // The enum name is right-padded with spaces to at least three characters. A two-letter
            // name gains one trailing space, and longer names are left as they are.
            string accion = tipoMovimientoAFI.ToString().PadRight(3);

            // Receives the partly built DTO together with the action code, so the worker section
            // is assembled from the same values used for the replacement check.
            CrearDatosTrabajadoresAFIDto(tipoMovimientoAFI,
                periodo,
                tipoInactividad,
                tipoSituacionAcional,
                fechaNotificacionSentenciaSalariosTramitacion,
                diasVacacionesNoDisfrutadas,
                codigoConvenioColectivo,
                tipoERE,
                fechaProrrogaERE,
                trabajador,
                ficha,
                afiDto,
                accion);

            var afiMov = EntityFromDto(afiDto);
            // When the DTO cannot be converted, nothing is stored and the caller receives null.
            if (afiMov != null)
            {
                // The replacement key is date plus the padded action code, so a movement of the same
                // type on the same date is replaced rather than duplicated.
                var movimiento = GetMovimiento(trabajador, ficha, afiMov.FechaMovimiento, accion);
                if (movimiento != null)
                {
                    // The old movement is detached from the record's collection before being
                    // deleted by id, and only then is the new one added.
                    ficha.MovimientosAfiliacion.Remove(movimiento);
                    Delete(movimiento.Id);
                }
                ficha.MovimientosAfiliacion.Add(afiMov);

                // Saving the record persists the added movement through its collection.
                RepositoryFactory.SaveOrUpdate(ficha);

                // The saved entity is projected back so the caller sees the stored state.
                return afiMov.ProjectedAs<AFIDto>(TypeAdapter);
            }
            
            return null;
        }

        /// <summary>
        /// The alta/baja type, the PPE amount and its managing entity have no field in this
        /// version's record classes, so the movement is built as the other overload builds it.
        /// </summary>
        public AFIDto CrearMovimientoAfiliacion(int trabajadorId, int fichaId, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, System.DateTime? periodo, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAcional, System.DateTime? fechaNotificacionSentenciaSalariosTramitacion, decimal? diasVacacionesNoDisfrutadas, string codigoConvenioColectivo, TipoEREEnum? tipoERE, System.DateTime? fechaProrrogaERE, TipoAltaBajaEnum? tipoAltaBajaEnum, decimal? importePPE, T100Enum? entidadGestoraPPE)
        {
            return CrearMovimientoAfiliacion(trabajadorId, fichaId, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, fechaNotificacionSentenciaSalariosTramitacion, diasVacacionesNoDisfrutadas, codigoConvenioColectivo, tipoERE, fechaProrrogaERE);
        }

        /// <summary>
        /// Matching needs exact DateTime equality and an exact action string. A movement dated with
        /// DateTime.Now therefore only matches another with that very timestamp.
        /// </summary>
        private static AFI GetMovimiento(Trabajador trabajador, Ficha ficha, System.DateTime fechaMovimiento, string accion)
        {
            return ficha.MovimientosAfiliacion.Where(p => fechaMovimiento == p.FechaMovimiento
                && accion == p.TipoMovimientoAfiliacion).FirstOrDefault();
        }
    }
}
