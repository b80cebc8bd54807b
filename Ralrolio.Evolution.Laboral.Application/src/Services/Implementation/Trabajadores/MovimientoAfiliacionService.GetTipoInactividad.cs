/*
 * Maps one worker's day variation to an inactivity code string for MovimientoAfiliacionService. It
 * picks a T41Enum member from the tipoERE value and the current day's Cantidad and, for many
 * tipoERE values, the previous day's Cantidad as well. Everything happens in one private method.
 * The tipoInactividad passed in is kept when tipoERE is null or matches no branch, and a matching
 * branch can overwrite it, possibly with null. The earlier branches read only the current
 * Cantidad, while the later ones compare the previous day with the current one, and many of them
 * also switch members on a fixed cutoff date in the current day's Fecha. The chosen member is
 * turned into a string once, at the single return.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, IMovimientoAfiliacionService
    {
        /// <summary>
        /// Returns the string for the chosen T41Enum member, or null. diaVariacion must not be null
        /// when tipoERE matches one of the earlier branches, because reading its Cantidad would
        /// then throw NullReferenceException. In the later branches it is read only after
        /// diaVariacionAnterior has passed its null check. diaVariacionAnterior defaults to null,
        /// so a caller that omits it gets its own tipoInactividad back from every later branch
        /// instead of a computed code. If tipoERE is null, diaVariacion is never read at all.
        /// </summary>
        private string GetTipoInactividad(T41Enum? tipoInactividad, TipoEREEnum? tipoERE, DiaVariacion diaVariacion, DiaVariacion diaVariacionAnterior = null)
        {
            // Seeding the result with the incoming code makes it the fallback. If tipoERE is null,
            // names a member with no branch here, or reaches a later branch without a previous
            // day, this value is what gets converted and returned. For example, tipoERE null with
            // tipoInactividad set to some member returns that member's string unchanged.
            var returnTipoInactividad = tipoInactividad;
            // A null tipoERE skips the whole chain. The lifted == comparisons below would also be
            // false for null, so this guard gives the same result and just skips running them all.
            if (tipoERE.HasValue)
            {
                // Every branch from here through ReduccionAcuerdoPactado uses only the current
                // day's Cantidad. Exactly 100 picks the member ending in 100, and a value strictly
                // between 0 and 100 picks the partial member. Anything else, such as 0, a negative
                // value or 120, sets the result to null. That null replaces the caller's
                // tipoInactividad, so a day with Cantidad 0 under one of these types returns null
                // even when a code was passed in.
                if (tipoERE == TipoEREEnum.ReduccionHorasPornada)
                {
                    // The test is exact equality, so a Cantidad a fraction below 100 counts as
                    // partial. For example, 100 yields
                    // CaidadedepromedioderetribucionReducciondejornada100 and 50 yields
                    // CaidadedepromedioderetribucionReducciondejornadaparcial.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidadedepromedioderetribucionReducciondejornada100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidadedepromedioderetribucionReducciondejornadaparcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.ReduccionHorasJornada)
                {
                    // ReduccionHorasJornada has its own pair of members, separate from the
                    // ReduccionHorasPornada pair above, so the two types never return the same
                    // code in this method. Cantidad 100 gives
                    // CaidaTotalDePromedioRemuneracionReduccionJornada100.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionReduccionJornada100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionReduccionJornadaParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.JornadaLaboralFlexible)
                {
                    // JornadaLaboralFlexible uses the same three-way split. Cantidad 25 lands on
                    // the partial member, and Cantidad 0 returns null rather than the incoming
                    // tipoInactividad.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionJornadaFlexible100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionJornadaFlexibleParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.Licencia)
                {
                    // The Licencia pair is not returned by any other branch, so changing these
                    // members affects only this tipoERE.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionLicencia100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionLicenciaParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.Internacion)
                {
                    // The partial member chosen here,
                    // InternacionCaidaParcialDePromedioDeRemuneracionParcial, is also what the
                    // EnfermedadComun branch returns for a drop to a partial Cantidad on or after
                    // the cutoff date, so both branches depend on the same enum member.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.InternacionCaidaTotalDePromedioDeRemuneracion100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.InternacionCaidaParcialDePromedioDeRemuneracionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.SuspensionTrabajoResolucionDGR)
                {
                    // Both members returned here are also returned by the PermisoSinSueldo branch
                    // for its partial drop, its rise to 100 and its partial rise, for any Fecha.
                    // Changing either member therefore changes both types' output.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.MotivosDeSuspensionTotalDeLasTareasResolucionDelDGREPoDGRC100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.MotivosDeSuspensionParcialDeLasTareasResolucionDelDGREPoDGRC;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.ImpedimientoClausurasAfectacionPermanente)
                {
                    // This Impedimento pair is the one the SuspensionTrabajo branch switches to
                    // for days on or after the cutoff date, so the two types share these codes.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.ImpedimentoDeejercerLaActividadClausurasAfectacionPermanente100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.ImpedimentoDeejercerLaActividadClausurasAfectacionPermanenteParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.TenenciaFlexibilidadLaboralDispuestaCausaCorrupcion)
                {
                    // The Tenencia pair chosen here is also what the InvalidezTransitoria branch
                    // returns on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.TenenciaFuerzaLaboralFlexibilidadLaboral100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.TenenciaFuerzaLaboralFlexibilidadLaboralParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.LicenciaConSueldo)
                {
                    // The LicenciaConSueldo pair is shared with the CuidadoProtesionLabor branch,
                    // which returns it for days on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionLicenciaConSueldo100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionLicenciaConSueldoParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.SuspensionAplicarFlexibilidadLaboral)
                {
                    // The Suspendidotrabajadores pair chosen here is also returned by the
                    // IncapacidadParcial branch for days on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.Suspendidotrabajadoresdeclaradosnonecesariosporelempleador100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.Suspendidotrabajadoresdeclaradosnonecesariosporelempleadorparcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.MuerteTrabajador)
                {
                    // The MuerteTrabajador pair is also returned by the MuerteProceso branch on or
                    // after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionMuerteTrabajador100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionMuerteTrabajadorParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.InvalidezTrabajador)
                {
                    // The InvalidezTrabajador pair is also returned by the InvalidezProceso branch
                    // on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionInvalidezTrabajador100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionInvalidezTrabajadorParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.SuspensionHasta185Dias)
                {
                    // The Suspension185Dias pair is returned by the Suspension185Dias branch for
                    // its partial drop and for both rises on any Fecha, not only after the cutoff.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionSuspension185Dias100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionSuspension185DiasParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.SuspensionHasta417Dias)
                {
                    // The Suspension417Dias pair is what the Suspension417Dias branch switches to
                    // on or after the cutoff date. Before that date, that branch uses its own
                    // Pagoasumidoporempresa members instead.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionSuspension417Dias100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionSuspension417DiasParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.RechazoLicenciaDerivaISL)
                {
                    // The RechazoLicencia pair is also returned by the
                    // SuspensionRechazoLicenciaDerivaISLave branch on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionRechazoLicencia100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionRechazoLicenciaParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.LicenciaPendiente)
                {
                    // The LicenciaPendiente pair is also returned by the
                    // LicenciaPendientePagoEmpresa branch on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionLicenciaPendiente100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionLicenciaPendienteParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.Cuarentena)
                {
                    // The Cuarentena pair is returned by the CuarentenaPagoEmpresa branch for its
                    // partial drop and both rises regardless of Fecha. Only that branch's drop to
                    // zero looks at the date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCuarentena100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCuarentenaParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.CierreEstablecimiento)
                {
                    // The CierreEstablecimiento pair is also returned by the
                    // CierreEstablecimientoPagoEmpresa branch on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCierreEstablecimiento100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCierreEstablecimientoParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.AislamientoPreventivo)
                {
                    // The AislamientoPreventivo pair is also returned by the
                    // AislamientoPreventivoPagoEmpresa branch on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionAislamientoPreventivo100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionAislamientoPreventivoParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.CuidadoMenor)
                {
                    // The CuidadoMenor pair is also returned by the CuidadoMenorPagoEmpresa branch
                    // on or after the cutoff date.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCuidadoMenor100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCuidadoMenorParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.ProteccionEmpleoSuspension)
                {
                    // The ProteccionEmpleoSuspension pair is also returned by the
                    // ProteccionEmpleoSuspensionPagoEmpresa branch, which has no date check and no
                    // alternative members.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionProteccionEmpleoSuspension100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionProteccionEmpleoSuspensionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.ProteccionEmpleoReduccion)
                {
                    // The ProteccionEmpleoReduccion pair is likewise returned by the
                    // ProteccionEmpleoReduccionPagoEmpresa branch for any Fecha.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionProteccionEmpleoReduccion100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionProteccionEmpleoReduccionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.CrianzaProtegidaSuspension)
                {
                    // The CrianzaProtegidaSuspension pair is likewise returned by its PagoEmpresa
                    // counterpart for any Fecha.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCrianzaProtegidaSuspension100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCrianzaProtegidaSuspensionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.CrianzaProtegidaReduccion)
                {
                    // The CrianzaProtegidaReduccion pair is likewise returned by its PagoEmpresa
                    // counterpart for any Fecha.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCrianzaProtegidaReduccion100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCrianzaProtegidaReduccionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.OtraSuspension)
                {
                    // The OtraSuspension pair is likewise returned by the
                    // OtraSuspensionPagoEmpresa branch for any Fecha.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionOtraSuspension100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionOtraSuspensionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.OtraReduccion)
                {
                    // The OtraReduccion pair is likewise returned by the OtraReduccionPagoEmpresa
                    // branch for any Fecha.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionOtraReduccion100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionOtraReduccionParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.SuspensionAcuerdoPactado)
                {
                    // No other branch returns the SuspensionAcuerdoPactado pair, so changing these
                    // members affects only this tipoERE.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionSuspensionAcuerdoPactado100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionSuspensionAcuerdoPactadoParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.ReduccionAcuerdoPactado)
                {
                    // ReduccionAcuerdoPactado is the last type decided by the current Cantidad
                    // alone. Its pair is also not returned anywhere else.
                    if (diaVariacion.Cantidad == 100)
                        returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionReduccionAcuerdoPactado100;
                    else if (diaVariacion.Cantidad < 100 && diaVariacion.Cantidad > 0)
                        returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionReduccionAcuerdoPactadoParcial;
                    else
                        returnTipoInactividad = null;
                }
                else if (tipoERE == TipoEREEnum.Vacaciones)
                {
                    // From here on, every branch needs the previous day. When diaVariacionAnterior
                    // is null, the branch leaves the result untouched, so the caller's
                    // tipoInactividad comes back, not the null the earlier branches give.
                    // Vacaciones, Maternidad and EnfermedadAccidende_Trabajo have no date check,
                    // so the same pair of Cantidad values always gives the same member.
                    if (diaVariacionAnterior != null)
                    {
                        // The four tests classify the change from the previous day to this one.
                        // Examples: 100 to 0 is a drop to zero; 100 to 40 is a partial drop; 40 to
                        // 100 is a rise to 100; 0 to 60 is a partial rise. Equal values such as 50
                        // to 50, or a rise past 100 such as 50 to 120, fall to null. The drop to
                        // zero must be tested first because it also satisfies the partial drop
                        // test; swapping them would make the 100 member unreachable.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaEREafectacionpromodeRem100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaEREafectacionpromodeRemParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaEREafectacionpromodeRemPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaEREafectacionpromodeRemPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.Maternidad)
                {
                    // Maternidad repeats the Vacaciones logic with its own Pagoasumidoporempresa
                    // members. A missing previous day again keeps the caller's code.
                    if (diaVariacionAnterior != null)
                    {
                        // For example, a previous Cantidad of 60 and a current 0 gives
                        // PagoasumidoporempresaAltAfpromRem100. 60 and 60 falls to null because
                        // neither the drop nor the rise tests hold.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaAltAfpromRem100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaAltAfpromRemParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaAltAfpromRemparcialPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaAltAfpromRemparcialPasaparcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.EnfermedadAccidende_Trabajo)
                {
                    // EnfermedadAccidende_Trabajo is the last branch whose members do not depend
                    // on Fecha.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 0 and a current 100 gives
                        // PagoasumidoporempresaDVafectatodositoPasa100. A previous 0 and a current
                        // 0 gives null, since the drop tests need the previous Cantidad above 0
                        // and the rise tests need it below the current one.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaDVafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaDVafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaDVafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaDVafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.EnfermedadComun)
                {
                    // For EnfermedadComun, only the two drop cases look at the date. Rises pick
                    // the Pasa members for any Fecha.
                    if (diaVariacionAnterior != null)
                    {
                        // The (T41Enum?) cast gives both arms of the conditional the same nullable
                        // type so that null can be one of them. The cutoff is built at midnight,
                        // so any Fecha on the cutoff day itself counts as on or after it. For
                        // example, 100 to 0 on or after the cutoff gives null; before it,
                        // PagoasumidoporempresaECafectatodosito100.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaECafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.InternacionCaidaParcialDePromedioDeRemuneracionParcial : T41Enum.PagoasumidoporempresaECafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaECafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.PagoasumidoporempresaECafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.PermisoSinSueldo)
                {
                    // For PermisoSinSueldo, only the drop to zero checks the date. The other three
                    // cases always return the Motivos members that the
                    // SuspensionTrabajoResolucionDGR branch uses.
                    if (diaVariacionAnterior != null)
                    {
                        // 100 to 40 and 20 to 40 both give
                        // MotivosDeSuspensionParcialDeLasTareasResolucionDelDGREPoDGRC, so a
                        // partial drop and a partial rise are indistinguishable in the output. 30
                        // to 100 gives the Motivos100 member.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaFSSafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.MotivosDeSuspensionParcialDeLasTareasResolucionDelDGREPoDGRC;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.MotivosDeSuspensionTotalDeLasTareasResolucionDelDGREPoDGRC100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.MotivosDeSuspensionParcialDeLasTareasResolucionDelDGREPoDGRC;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.SuspensionTrabajo)
                {
                    // SuspensionTrabajo is the first type whose four cases all check the date.
                    // Before the cutoff it uses its own Pagoasumidoporempresa ST members; on or
                    // after it, it returns null or the Impedimento pair.
                    if (diaVariacionAnterior != null)
                    {
                        // With a previous 100 and a current 40, a Fecha before the cutoff gives
                        // PagoasumidoporempresaSTafectatodositoParcial. On or after the cutoff it
                        // gives the Impedimento partial member, which the partial rise case also
                        // returns then.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaSTafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.ImpedimentoDeejercerLaActividadClausurasAfectacionPermanenteParcial : T41Enum.PagoasumidoporempresaSTafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.ImpedimentoDeejercerLaActividadClausurasAfectacionPermanente100 : T41Enum.PagoasumidoporempresaSTafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.ImpedimentoDeejercerLaActividadClausurasAfectacionPermanenteParcial : T41Enum.PagoasumidoporempresaSTafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.InvalidezTransitoria)
                {
                    // InvalidezTransitoria keeps the same shape, with the Tenencia pair after the
                    // cutoff and its own ITv members before it.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 20 and a current 100 on or after the cutoff gives
                        // TenenciaFuerzaLaboralFlexibilidadLaboral100. The same values before the
                        // cutoff give PagoasumidoporempresaITvafectatodositoPasa100.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaITvafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.TenenciaFuerzaLaboralFlexibilidadLaboralParcial : T41Enum.PagoasumidoporempresaITvafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.TenenciaFuerzaLaboralFlexibilidadLaboral100 : T41Enum.PagoasumidoporempresaITvafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.TenenciaFuerzaLaboralFlexibilidadLaboralParcial : T41Enum.PagoasumidoporempresaITvafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.CuidadoProtesionLabor)
                {
                    // CuidadoProtesionLabor switches to the LicenciaConSueldo pair after the
                    // cutoff and uses its own PL members before it.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 70 and a current 90 is a partial rise, because 90 is above 70
                        // and below 100. It gives the LicenciaConSueldo partial member on or after
                        // the cutoff and PagoasumidoporempresaPLafectatodositoPasaParcial before
                        // it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaPLafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionLicenciaConSueldoParcial : T41Enum.PagoasumidoporempresaPLafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionLicenciaConSueldo100 : T41Enum.PagoasumidoporempresaPLafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionLicenciaConSueldoParcial : T41Enum.PagoasumidoporempresaPLafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.IncapacidadParcial)
                {
                    // IncapacidadParcial switches to the Suspendidotrabajadores pair after the
                    // cutoff and uses its own IPL members before it.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 80 and a current 0 gives null on or after the cutoff and
                        // PagoasumidoporempresaIPLafectatodosito100 before it. A previous 80 and a
                        // current 30 gives the partial member of whichever side the date selects.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaIPLafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.Suspendidotrabajadoresdeclaradosnonecesariosporelempleadorparcial : T41Enum.PagoasumidoporempresaIPLafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.Suspendidotrabajadoresdeclaradosnonecesariosporelempleador100 : T41Enum.PagoasumidoporempresaIPLafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.Suspendidotrabajadoresdeclaradosnonecesariosporelempleadorparcial : T41Enum.PagoasumidoporempresaIPLafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.MuerteProceso)
                {
                    // MuerteProceso switches to the MuerteTrabajador pair after the cutoff and
                    // uses its own MP members before it.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 100 and a current 100 matches none of the four tests and sets
                        // null on either side of the cutoff, overwriting the caller's code.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaMPafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionMuerteTrabajadorParcial : T41Enum.PagoasumidoporempresaMPafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionMuerteTrabajador100 : T41Enum.PagoasumidoporempresaMPafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionMuerteTrabajadorParcial : T41Enum.PagoasumidoporempresaMPafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.InvalidezProceso)
                {
                    // InvalidezProceso switches to the InvalidezTrabajador pair after the cutoff;
                    // before it, it returns the FPS members.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 10 and a current 60 is a partial rise. It gives
                        // CaidaParcialDePromedioRemuneracionInvalidezTrabajadorParcial on or after
                        // the cutoff and PagoasumidoporempresaFPSafectatodositoPasaParcial before
                        // it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaFPSafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionInvalidezTrabajadorParcial : T41Enum.PagoasumidoporempresaFPSafectatodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionInvalidezTrabajador100 : T41Enum.PagoasumidoporempresaFPSafectatodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionInvalidezTrabajadorParcial : T41Enum.PagoasumidoporempresaFPSafectatodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.Suspension185Dias)
                {
                    // For Suspension185Dias, only the drop to zero checks the date. The other
                    // three cases return the Suspension185Dias pair on any Fecha.
                    if (diaVariacionAnterior != null)
                    {
                        // 100 to 0 before the cutoff gives
                        // PagoasumidoporempresaSUSP185diasafectatodosito100 and null after it. 100
                        // to 50 gives the Suspension185Dias partial member on both sides.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaSUSP185diasafectatodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionSuspension185DiasParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionSuspension185Dias100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionSuspension185DiasParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.Suspension417Dias)
                {
                    // Suspension417Dias checks the date in all four cases. After the cutoff it
                    // uses the same pair as the SuspensionHasta417Dias branch.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 40 and a current 100 gives
                        // CaidaTotalDePromedioRemuneracionSuspension417Dias100 on or after the
                        // cutoff and PagoasumidoporempresaSUSP417diasTodositoPasa100 before it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaSUSP417diasTodosito100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionSuspension417DiasParcial : T41Enum.PagoasumidoporempresaSUSP417diasTodositoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionSuspension417Dias100 : T41Enum.PagoasumidoporempresaSUSP417diasTodositoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionSuspension417DiasParcial : T41Enum.PagoasumidoporempresaSUSP417diasTodositoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.SuspensionRechazoLicenciaDerivaISLave)
                {
                    // SuspensionRechazoLicenciaDerivaISLave uses the SubREMIS members before the
                    // cutoff and the RechazoLicencia pair on or after it.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 90 and a current 45 is a partial drop. It gives
                        // PagoasumidoporempresaSubREMISParcial before the cutoff and
                        // CaidaParcialDePromedioRemuneracionRechazoLicenciaParcial after it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaSubREMIS100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionRechazoLicenciaParcial : T41Enum.PagoasumidoporempresaSubREMISParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionRechazoLicencia100 : T41Enum.PagoasumidoporempresaSubREMISPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionRechazoLicenciaParcial : T41Enum.PagoasumidoporempresaSubREMISPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.LicenciaPendientePagoEmpresa)
                {
                    // LicenciaPendientePagoEmpresa uses its own Pagoasumidoporempresa
                    // LicenciaPendiente members before the cutoff and the LicenciaPendiente pair
                    // on or after it.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 100 and a current 0 gives
                        // PagoasumidoporempresaLicenciaPendiente100 before the cutoff and null
                        // after it. A rise from 0 to 100 gives the matching 100 member of either
                        // side.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaLicenciaPendiente100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionLicenciaPendienteParcial : T41Enum.PagoasumidoporempresaLicenciaPendienteParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionLicenciaPendiente100 : T41Enum.PagoasumidoporempresaLicenciaPendientePasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionLicenciaPendienteParcial : T41Enum.PagoasumidoporempresaLicenciaPendientePasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.CuarentenaPagoEmpresa)
                {
                    // For CuarentenaPagoEmpresa, only the drop to zero checks the date. Drops to a
                    // partial Cantidad and both rises always return the Cuarentena pair.
                    if (diaVariacionAnterior != null)
                    {
                        // 50 to 0 gives PagoasumidoporempresaCuarentena100 before the cutoff and
                        // null after it. 50 to 20 and 10 to 20 both give
                        // CaidaParcialDePromedioRemuneracionCuarentenaParcial on any Fecha.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaCuarentena100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCuarentenaParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCuarentena100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCuarentenaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.CierreEstablecimientoPagoEmpresa)
                {
                    // CierreEstablecimientoPagoEmpresa checks the date in all four cases and uses
                    // the CierreEstablecimiento pair on or after the cutoff.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 60 and a current 100 gives
                        // CaidaTotalDePromedioRemuneracionCierreEstablecimiento100 on or after the
                        // cutoff and PagoasumidoporempresaCierreEstablecimientoPasa100 before it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaCierreEstablecimiento100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionCierreEstablecimientoParcial : T41Enum.PagoasumidoporempresaCierreEstablecimientoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionCierreEstablecimiento100 : T41Enum.PagoasumidoporempresaCierreEstablecimientoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionCierreEstablecimientoParcial : T41Enum.PagoasumidoporempresaCierreEstablecimientoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.AislamientoPreventivoPagoEmpresa)
                {
                    // AislamientoPreventivoPagoEmpresa checks the date in all four cases and uses
                    // the AislamientoPreventivo pair on or after the cutoff.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 100 and a current 75 gives
                        // PagoasumidoporempresaAislamientoPreventivoParcial before the cutoff and
                        // CaidaParcialDePromedioRemuneracionAislamientoPreventivoParcial after it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaAislamientoPreventivo100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionAislamientoPreventivoParcial : T41Enum.PagoasumidoporempresaAislamientoPreventivoParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionAislamientoPreventivo100 : T41Enum.PagoasumidoporempresaAislamientoPreventivoPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionAislamientoPreventivoParcial : T41Enum.PagoasumidoporempresaAislamientoPreventivoPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.CuidadoMenorPagoEmpresa)
                {
                    // CuidadoMenorPagoEmpresa checks the date in all four cases and uses the
                    // CuidadoMenor pair on or after the cutoff.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 30 and a current 70 is a partial rise. It gives
                        // PagoasumidoporempresaCuidadoMenorPasaParcial before the cutoff and
                        // CaidaParcialDePromedioRemuneracionCuidadoMenorParcial after it.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? (T41Enum?)null : T41Enum.PagoasumidoporempresaCuidadoMenor100;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionCuidadoMenorParcial : T41Enum.PagoasumidoporempresaCuidadoMenorParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaTotalDePromedioRemuneracionCuidadoMenor100 : T41Enum.PagoasumidoporempresaCuidadoMenorPasa100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = diaVariacion.Fecha >= new DateTime(2021, 11, 1) ? T41Enum.CaidaParcialDePromedioRemuneracionCuidadoMenorParcial : T41Enum.PagoasumidoporempresaCuidadoMenorPasaParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.ProteccionEmpleoSuspensionPagoEmpresa)
                {
                    // This and the following PagoEmpresa types have no date check. A drop to zero
                    // always gives null, and the other cases always return the matching pair from
                    // the earlier branches.
                    if (diaVariacionAnterior != null)
                    {
                        // Because the drop to zero and the final else both set null, only the
                        // partial drop, the rise to 100 and the partial rise produce a code. For
                        // example, 100 to 60 gives
                        // CaidaParcialDePromedioRemuneracionProteccionEmpleoSuspensionParcial.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = null;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionProteccionEmpleoSuspensionParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionProteccionEmpleoSuspension100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionProteccionEmpleoSuspensionParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.ProteccionEmpleoReduccionPagoEmpresa)
                {
                    // ProteccionEmpleoReduccionPagoEmpresa follows the same date-free pattern with
                    // the ProteccionEmpleoReduccion pair.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 25 and a current 100 gives
                        // CaidaTotalDePromedioRemuneracionProteccionEmpleoReduccion100. A previous
                        // 25 and a current 0 gives null.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = null;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionProteccionEmpleoReduccionParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionProteccionEmpleoReduccion100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionProteccionEmpleoReduccionParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.CrianzaProtegidaSuspensionPagoEmpresa)
                {
                    // CrianzaProtegidaSuspensionPagoEmpresa follows the same date-free pattern
                    // with the CrianzaProtegidaSuspension pair.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 0 and a current 40 is a partial rise and gives
                        // CaidaParcialDePromedioRemuneracionCrianzaProtegidaSuspensionParcial. A
                        // previous 100 and a current 100 gives null.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = null;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCrianzaProtegidaSuspensionParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCrianzaProtegidaSuspension100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCrianzaProtegidaSuspensionParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.CrianzaProtegidaReduccionPagoEmpresa)
                {
                    // CrianzaProtegidaReduccionPagoEmpresa follows the same date-free pattern with
                    // the CrianzaProtegidaReduccion pair.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 80 and a current 20 is a partial drop and gives
                        // CaidaParcialDePromedioRemuneracionCrianzaProtegidaReduccionParcial, the
                        // same member a partial rise returns.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = null;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCrianzaProtegidaReduccionParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionCrianzaProtegidaReduccion100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionCrianzaProtegidaReduccionParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.OtraSuspensionPagoEmpresa)
                {
                    // OtraSuspensionPagoEmpresa follows the same date-free pattern with the
                    // OtraSuspension pair.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 50 and a current 120 matches no case, because the rise tests
                        // need the current Cantidad at or below 100, so the result is null.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = null;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionOtraSuspensionParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionOtraSuspension100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionOtraSuspensionParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
                else if (tipoERE == TipoEREEnum.OtraReduccionPagoEmpresa)
                {
                    // OtraReduccionPagoEmpresa is the last branch. Any tipoERE not matched by now
                    // keeps the caller's tipoInactividad.
                    if (diaVariacionAnterior != null)
                    {
                        // A previous 15 and a current 100 gives
                        // CaidaTotalDePromedioRemuneracionOtraReduccion100. A previous 15 and a
                        // current 15 gives null.
                        if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad && diaVariacion.Cantidad == 0)
                            returnTipoInactividad = null;
                        else if (diaVariacionAnterior.Cantidad > 0 && diaVariacionAnterior.Cantidad > diaVariacion.Cantidad)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionOtraReduccionParcial;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad == 100)
                            returnTipoInactividad = T41Enum.CaidaTotalDePromedioRemuneracionOtraReduccion100;
                        else if (diaVariacionAnterior.Cantidad < diaVariacion.Cantidad && diaVariacion.Cantidad < 100)
                            returnTipoInactividad = T41Enum.CaidaParcialDePromedioRemuneracionOtraReduccionParcial;
                        else
                            returnTipoInactividad = null;
                    }
                }
            }
            // The null-conditional call returns null without calling GetValueAttribute when no
            // member was chosen. Otherwise it returns the string GetValueAttribute produces for
            // that member, so every branch above only has to choose an enum member, never a
            // string.
            return returnTipoInactividad?.GetValueAttribute();
        }

    }
}
