/*
 * Helpers for building AFI (afiliación) movement exports around ERE, strike and inactivity
 * situations. They sort ERE type codes into start codes and reincorporation, reactivation or
 * interruption codes, and map each start code to its closing counterpart. They also derive single
 * export values from a worker's data: the mujer-reincorporada code, a partial-strike activity
 * coefficient, and a string with one character per day of the month. None of them keeps state of
 * its own. Each reads only its arguments, so they can be called in any order.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using AutoMapper;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, IMovimientoAfiliacionService
    {
        #region Métodos privados

        ///<summary>
        ///Compronacion para los ERES Cuando el movimiento es de inicio de ERE
        ///</summary>    
        /// <param name="tipoERE">Tipo de ERE</param>
        /// <returns>True o False</returns>
        private bool IsInicioERE(TipoEREEnum? tipoERE)
        {
            // A null code gives false. The accepted set is the start codes for suspension,
            // reduction, strike, partial strike and the two no-ERE inactivity codes 48 and 52.
            // GetTipoEREByDiaVariacionAnterior maps each of these except TrabCausaHuelgaRegGen14
            // to its counterpart; it has no branch for that code, so 14 passes through unchanged.
            return tipoERE.HasValue &&
                   (TipoEREEnum.TrabCausaSuspRegCarente01 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaSuspRegGeneral02 == tipoERE.Value ||
                    TipoEREEnum.CausaSuspRegCarenteAgrario03 == tipoERE.Value ||
                    TipoEREEnum.CausaSuspRegGeneralAgrario04 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaReducRegCarente09 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaReducRegGeneral10 == tipoERE.Value ||
                    TipoEREEnum.CausaReducidaRegCarenteAgrario11 == tipoERE.Value ||
                    TipoEREEnum.CausaReducidaRegGeneralAgrario12 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaHuelgRegCarente13 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaHuelgaRegGen14 == tipoERE.Value ||
                    TipoEREEnum.CausaHuelgaRegCarAgrario15 == tipoERE.Value ||
                    TipoEREEnum.CausaHuelgaRegGenAgrario16 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaSuspRegCarenteART019 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaSuspRegGeneralART020 == tipoERE.Value ||
                    TipoEREEnum.CausaSuspRegCarenteAgrarioART021 == tipoERE.Value ||
                    TipoEREEnum.CausaSuspRegGeneralAgrarioART022 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaReducidaRegCarenteART031 == tipoERE.Value ||
                    TipoEREEnum.TrabCausaReducidaRegGeneralART032 == tipoERE.Value ||
                    TipoEREEnum.CausaReducidaRegCarenteAgrarioART033 == tipoERE.Value ||
                    TipoEREEnum.CausaReducidaRegGeneralAgrarioART034 == tipoERE.Value ||
                    TipoEREEnum.TrabajadoresCausaHuelgaParcialRegimenCarente39 == tipoERE.Value ||
                    TipoEREEnum.TrabajadoresCausaHuelgaParcialRegimenGeneral40 == tipoERE.Value ||
                    TipoEREEnum.CausaHuelgaParcialRegimenAgrario41 == tipoERE.Value ||
                    TipoEREEnum.CausaHuelgaParcialRegimenGeneral42 == tipoERE.Value ||
                    TipoEREEnum.InactividadSinEreTrabajadoresReguladosEnRegimen48 == tipoERE.Value ||
                    TipoEREEnum.InactividadSinEmpresaReguladaEnRegimenCarente52 == tipoERE.Value);
        }

        ///<summary>
        ///Compronacion para los ERES Cuando es una Reincorporación, activación o intiactividad de ERE
        ///</summary>    
        /// <param name="tipoERE">Tipo de ERE</param>
        /// <returns>True o False</returns>
        private bool IsReincorporacionActivadadInactividadERE(TipoEREEnum? tipoERE)
        {
            // A null code gives false. Every value that GetTipoEREByDiaVariacionAnterior produces
            // from a start code is in this set, so a start code accepted by IsInicioERE and then
            // mapped is accepted here.
            return tipoERE.HasValue &&
                   (TipoEREEnum.ReincorporacionTrabajadoresCausaSuspensiontRegimenCarente
                   == tipoERE.Value ||
                    TipoEREEnum.ReincorporacionTrabajadoresCausaSuspensionRegimGeneral ==
                    tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaSuspensionRegimenCarenteAgrario ==
                    tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaSuspensionRegimenGeneralAgrario == tipoERE.Value ||
                    TipoEREEnum.ReincorporacionTrabajadoresCausaReduccionRegimenCarente ==
                    tipoERE.Value ||
                    TipoEREEnum.ReincorporacionTrabajadoresCausaReduccionRegimenGeneral ==
                    tipoERE.Value ||
                    TipoEREEnum.
                        ReincorporacionCausaReduccionCarenteAgrario == tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaReduccionGeneralAgrario == tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaHuelgaRegimenCarente == tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaHuelgaGeneralAgrario ==
                    tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaHuelgaCarenteAgrario ==
                    tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaSuspensionRegimenGeneralART02 == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaSuspensionRegimenCarenteART02 == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaSuspensionRegimenGeneralAgrarioART022 == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaSuspensionRegimenCarenteAgrarioART022 == tipoERE.Value ||
                    TipoEREEnum.ReincorporacionCausaHuelgaCarenteAgrario == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaReduccionRegimenGeneralART032 == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaReduccionRegimenCarente131 == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaReduccionRegimenGeneralAgrario == tipoERE.Value ||
                    TipoEREEnum.ReactivacionCausaReduccionRegimenCarenteAgrario == tipoERE.Value ||
                    TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialRegimenGeneral43 == tipoERE.Value ||
                    TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialRegimenCarente44 == tipoERE.Value ||
                    TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialGeneralAgrario45 == tipoERE.Value ||
                    TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialRegimenCarenteAgrario46 == tipoERE.Value ||
                    TipoEREEnum.InactividadPlenaTrabajadorCausaHuelgaTotal49 == tipoERE.Value ||
                    TipoEREEnum.ReactivacionInactividadPlenaTrabajadorCausaHuelgaTotal50 == tipoERE.Value);
        }

        /// <summary>
        /// Turns an ERE start code into the code that closes it: reincorporation for the plain
        /// suspension, reduction and strike codes, reactivation for the ART0xx codes, and
        /// interruption or full-inactivity codes for partial strike and inactivity. For example,
        /// TrabCausaSuspRegGeneral02 becomes
        /// ReincorporacionTrabajadoresCausaSuspensionRegimGeneral.
        /// </summary>
        private static TipoEREEnum? GetTipoEREByDiaVariacionAnterior(TipoEREEnum? tipoERE)
        {
            // These are independent ifs, not else-ifs, so each check sees the value as any earlier
            // branch left it; no mapped result is itself one of the checked start codes.
            if (tipoERE == TipoEREEnum.TrabCausaSuspRegCarente01)
                tipoERE = TipoEREEnum.ReincorporacionTrabajadoresCausaSuspensiontRegimenCarente;
            if (tipoERE == TipoEREEnum.TrabCausaSuspRegGeneral02)
                tipoERE = TipoEREEnum.ReincorporacionTrabajadoresCausaSuspensionRegimGeneral;
            if (tipoERE == TipoEREEnum.CausaSuspRegCarenteAgrario03)
                tipoERE = TipoEREEnum.ReincorporacionCausaSuspensionRegimenCarenteAgrario;
            if (tipoERE == TipoEREEnum.CausaSuspRegGeneralAgrario04)
                tipoERE = TipoEREEnum.ReincorporacionCausaSuspensionRegimenGeneralAgrario;
            if (tipoERE == TipoEREEnum.TrabCausaReducRegCarente09)
                tipoERE = TipoEREEnum.ReincorporacionTrabajadoresCausaReduccionRegimenCarente;
            if (tipoERE == TipoEREEnum.TrabCausaReducRegGeneral10)
                tipoERE = TipoEREEnum.ReincorporacionTrabajadoresCausaReduccionRegimenGeneral;
            if (tipoERE == TipoEREEnum.CausaReducidaRegCarenteAgrario11)
                tipoERE = TipoEREEnum.ReincorporacionCausaReduccionCarenteAgrario;
            if (tipoERE == TipoEREEnum.CausaReducidaRegGeneralAgrario12)
                tipoERE = TipoEREEnum.ReincorporacionCausaReduccionGeneralAgrario;
            if (tipoERE == TipoEREEnum.TrabCausaHuelgRegCarente13)
                tipoERE = TipoEREEnum.ReincorporacionCausaHuelgaRegimenCarente;
            // The agrarian strike codes map across: 16 (general agrario) goes to the
            // general-agrario reincorporation, and 15 (carente agrario) goes to the
            // carente-agrario one.
            if (tipoERE == TipoEREEnum.CausaHuelgaRegGenAgrario16)
                tipoERE = TipoEREEnum.ReincorporacionCausaHuelgaGeneralAgrario;
            if (tipoERE == TipoEREEnum.CausaHuelgaRegCarAgrario15)
                tipoERE = TipoEREEnum.ReincorporacionCausaHuelgaCarenteAgrario;
            if (tipoERE == TipoEREEnum.TrabCausaSuspRegGeneralART020)
                tipoERE = TipoEREEnum.ReactivacionCausaSuspensionRegimenGeneralART02;
            if (tipoERE == TipoEREEnum.TrabCausaSuspRegCarenteART019)
                tipoERE = TipoEREEnum.ReactivacionCausaSuspensionRegimenCarenteART02;
            if (tipoERE == TipoEREEnum.CausaSuspRegGeneralAgrarioART022)
                tipoERE = TipoEREEnum.ReactivacionCausaSuspensionRegimenGeneralAgrarioART022;
            if (tipoERE == TipoEREEnum.CausaSuspRegCarenteAgrarioART021)
                tipoERE = TipoEREEnum.ReactivacionCausaSuspensionRegimenCarenteAgrarioART022;
            if (tipoERE == TipoEREEnum.TrabCausaReducidaRegGeneralART032)
                tipoERE = TipoEREEnum.ReactivacionCausaReduccionRegimenGeneralART032;
            if (tipoERE == TipoEREEnum.TrabCausaReducidaRegCarenteART031)
                tipoERE = TipoEREEnum.ReactivacionCausaReduccionRegimenCarente131;
            if (tipoERE == TipoEREEnum.CausaReducidaRegGeneralAgrarioART034)
                tipoERE = TipoEREEnum.ReactivacionCausaReduccionRegimenGeneralAgrario;
            if (tipoERE == TipoEREEnum.CausaReducidaRegCarenteAgrarioART033)
                tipoERE = TipoEREEnum.ReactivacionCausaReduccionRegimenCarenteAgrario;
            // Partial-strike start codes map to interruption codes: 40 to 43, 39 to 44, 42 to 45
            // and 41 to 46.
            if (tipoERE == TipoEREEnum.TrabajadoresCausaHuelgaParcialRegimenGeneral40)
                tipoERE = TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialRegimenGeneral43;
            if (tipoERE == TipoEREEnum.TrabajadoresCausaHuelgaParcialRegimenCarente39)
                tipoERE = TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialRegimenCarente44;
            if (tipoERE == TipoEREEnum.CausaHuelgaParcialRegimenGeneral42)
                tipoERE = TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialGeneralAgrario45;
            if (tipoERE == TipoEREEnum.CausaHuelgaParcialRegimenAgrario41)
                tipoERE = TipoEREEnum.SituacionInterrupcionCausaHuelgaParcialRegimenCarenteAgrario46;
            // The inactivity codes map by the pairing written here, 48 to 49 and 52 to 50, not by
            // matching names.
            if (tipoERE == TipoEREEnum.InactividadSinEreTrabajadoresReguladosEnRegimen48)
                tipoERE = TipoEREEnum.InactividadPlenaTrabajadorCausaHuelgaTotal49;
            if (tipoERE == TipoEREEnum.InactividadSinEmpresaReguladaEnRegimenCarente52)
                tipoERE = TipoEREEnum.ReactivacionInactividadPlenaTrabajadorCausaHuelgaTotal50;

            // A null code, or any code without a branch above, comes back unchanged.
            return tipoERE;
        }

        ///<summary>
        ///Compronacion para obtener el valor MujerReincorporada en la exportación del movimiento AFI de la posición 156
        ///</summary>
        /// <param name="tipoMovimientoAFI">Tipo de Movimiento AFI de inicio o fin</param>
        /// <param name="ficha">Ficha del movimiento</param>
        /// <returns>Código MujerReincorporada en formato string</returns>
        private string GetMujerReincorporada(TipoMovimientoAfiliacionEnum tipoMovimientoAFI,
                                                Ficha ficha)
        {
            // Stays empty for any movement type other than Inicio.
            string codigoMujerReincorportada = string.Empty;
            // Only on Inicio are ficha, DatosContrato and DatosContratoAfiliacion dereferenced, so
            // a fin movement never touches them.
            if ((TipoMovimientoAfiliacionEnum.Inicio == tipoMovimientoAFI)
               )
            {
                codigoMujerReincorportada = ficha.DatosContrato
                                                 .DatosContratoAfiliacion
                                                 .GetCodigoMujerReincorporada();
            }

            return codigoMujerReincorportada;
        }

        ///<summary>
        ///Compronacion para obtener el valor IndicativoNumeroTrabajadoresEmpresa en la exportación del movimiento AFI de la posición 195
        ///</summary>
        /// <param name="tipoMovimientoAFI">Tipo de Movimiento AFI de inicio o fin</param>
        /// <param name="ficha">Ficha del movimiento</param>
        /// <returns>Código IndicativoNumeroTrabajadoresEmpresa en formato string</returns>
        private string GetIndicativoNumeroTrabajadoresEmpresa(TipoMovimientoAfiliacionEnum tipoMovimientoAFI, Ficha ficha)
        {
            string indicativoNTE = null;

            return indicativoNTE;
        }

        ///<summary>
        ///Compronacion para obterner CoeficienteActividadHuelgaParcialERE a la hora de exportar en la posición 556
        ///</summary>
        /// <param name="diaVariacion">Variacion de día</param>
        /// <returns>1000 - (Horas huelga parcial.Cantidad * 10), o 0 si el resultado es 1000</returns>
        private int GetCoeficienteActividadHuelgaParcialERE(DiaVariacion diaVariacion)
        {
            int result = 0;

            // A null diaVariacion gives 0.
            if (diaVariacion != null)
            {
                // The (int) cast happens before scaling, so a fractional Cantidad loses its
                // fraction first. Cantidad 25 gives 1000 - 250 = 750. There is no range check, so
                // Cantidad 150 gives -500.
                result = 1000 - ((int)diaVariacion.Cantidad * 10);

                // Full activity (Cantidad 0, so 1000) is written as 0, not 1000. This means both a
                // null day and a zero-hour day yield 0.
                result = result == 1000 ? 0 : result;
            }

            return result;
        }

        ///<summary>
        ///Compronacion para obtener lo valores de AFI en la exportación en la posición 424 para el DiasJornadasRealesODiaInactividad
        ///Y la posición de FormasPago que puede tener el valor 'D'
        ///</summary>
        /// <param name="variaciones">Variaciones del trabajador</param>
        /// <param name="periodo">Día de ejecución de la exportación</param>
        /// <param name="variacion">Variación para el día que se está exportando</param>
        /// <param name="tipo">Tipo de variación de día y horanormal o Inicio huelga</param>
        /// <param name="ficha">Ficha del movimiento</param>
        /// <param name="tipoMovimientoAFI">Tipo de Movimiento AFI de inicio o fin</param>
        /// <returns>Cadena con un carácter por día del mes: S, P o N</returns>
        private string GetDiaJornadasRealesODiaInactividad(IList<VariacionBase> variaciones, DateTime? periodo, VariacionDiaYHora variacion, TipoDiaYHoraEnum tipo, Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI)
        {
            string result = string.Empty;

            // The lists are built once, before the day loop. Only the two temporary-incapacity
            // situation types are kept, and only the total and partial strike day-and-hour
            // variations.
            var variacionesPeriodoIT = variaciones.OfType<VariacionPeriodoIT>()
                                                  .ToList()
                                                  .Where(x => x.Tipo == TipoSituacionPeriodoEnum.IncapacidadTemporal ||
                                                              x.Tipo == TipoSituacionPeriodoEnum.IncapacitadoTemporalYActivoEmpresa)
                                                  .ToList();
            var variacionesDiaYHoras = variaciones.OfType<VariacionDiaYHora>()
                                                  .ToList()
                                                  .Where(x => x.Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal ||
                                                              x.Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial)
                                                  .ToList();

            // periodo must have a value, or .Value throws. The loop length comes from periodo's
            // month, but each date is built from variacion.Anyo and variacion.Mes, so both should
            // name the same month. Otherwise new DateTime throws once i passes the end of
            // variacion's month.
            var countDaysMoth = DateTime.DaysInMonth(periodo.Value.Year, periodo.Value.Month);

            result = string.Empty;

            // The predicate does not depend on the day, so the test at the top of the loop gives
            // the same answer on every iteration. As a result, the whole month takes one branch or
            // the other.
            Func<DiaVariacion, bool> expression = bfi => bfi.Tipo == DiaVariacionEnum.NoHuelgaParcialNoSituacionParticular337;

            for (int i = 1; i <= countDaysMoth; i++)
            {
                var dia = new DateTime(variacion.Anyo, variacion.Mes, i);
                // Taken when variacion has any day of type
                // NoHuelgaParcialNoSituacionParticular337. Every day of the month then becomes S
                // or P.
                if (variacion.Dias.Any(expression))
                {

                    // Finds a temporary-incapacity period whose FechaBaja, at StartOfDay, falls on
                    // this exact day. If several match, the first one wins.
                    var variacionPeriodosIT =
                        variacionesPeriodoIT.Where(x => Equals(x.FechaBaja.StartOfDay(), dia)).FirstOrDefault();

                    // This is month-wide, not per day. It is true if any total or partial strike
                    // variation has any day of type HuelgaParcial, whatever its date.
                    bool isHuelgaParcial = variacionesDiaYHoras.SelectMany((x) => { return x.Dias; })
                                                               .Any(x => x.Tipo == DiaVariacionEnum.HuelgaParcial);

                    if (variacionPeriodosIT != null || isHuelgaParcial)
                    {
                        // This repeats the date match used to find variacionPeriodosIT, so it is
                        // true whenever a period was found.
                        var isv = variacionPeriodosIT != null &&
                                  variacionPeriodosIT.FechaBaja.StartOfDay() == dia.StartOfDay();

                        // S only when the matching period is plain IncapacidadTemporal. A match of
                        // type IncapacitadoTemporalYActivoEmpresa, or no match while a partial
                        // strike exists, gives P. For example, with a partial strike on record and
                        // an IncapacidadTemporal baja on day 5 of a 30-day month, the result is
                        // PPPPS followed by 25 P.
                        if (variacionPeriodosIT != null &&
                            variacionPeriodosIT.Tipo == TipoSituacionPeriodoEnum.IncapacidadTemporal &&
                            isv)
                            result += "S";
                        else
                            result += "P";
                    }
                    else
                    {
                        // With no incapacity starting that day and no partial strike anywhere, the
                        // day counts as worked.
                        result += "S";
                    }
                }
                else
                {

                    // Outside the 337 case, a day is S only for DiasFaltosInjustificados after the
                    // contract's FechaBaja. The comparison is against FechaBaja.Value as stored,
                    // not its StartOfDay. For example, with a baja at midnight on the 20th of a
                    // 31-day month, the result is 20 N followed by 11 S. Any other tipo, or no
                    // FechaBaja, gives all N.
                    bool expr = (tipo == TipoDiaYHoraEnum.DiasFaltosInjustificados &&
                                           ficha.DatosContrato.FechaBaja.HasValue &&
                                           dia.StartOfDay() > ficha.DatosContrato.FechaBaja.Value);

                    if (expr)
                        result += "S";
                    else
                        result += "N";
                }
            }


            // The length always equals the number of days in periodo's month, with one S, P or N
            // per day starting at day 1.
            return result;
        }
        #endregion
    }
}
