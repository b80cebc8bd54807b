/*
 * Derives individual field values for affiliation movements from a worker's Ficha, mostly from its
 * DatosContrato, according to the TipoMovimientoAfiliacionEnum being reported. Each helper is a
 * switch or condition on the movement type plus a few contract values, and returns a nullable date
 * or a string in which null or an empty string leaves the field unset. The helpers use no fields
 * of the class, so they can be called in any order and give the same answer for the same inputs.
 * GetFechaFinVacaciones and GetIndicativoSAA test the same condition, so for a leave with unused
 * holidays they produce their values together.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class MovimientoAfiliacionService
    {

        #region SemanaCotizacion
        /// <summary>
        /// Only the listed incapacity-start, breastfeeding-risk and pluriemployment-retirement
        /// movements carry a start date, which is the contract's FechaAlta. Every other type
        /// returns null, so the field stays unset.
        /// </summary>
        private DateTime? GetFechaDesde(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI)
        {
            switch (tipoMovimientoAFI)
            {
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporaccidentedetrabajo:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadcomun:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadprofesional:
                case TipoMovimientoAfiliacionEnum.AltaIniciodesituacióndeRiesgodurantelaLactancia:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporContingenciaComúnenRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporContingenciaComúnenRegimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoyalgunaDeLasActividadesNoPermitaELMantenimientoDelPluriempleoCumplimientoDeLaEdadOrdinariaDeJubilación:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoLíquidaYSinValoracionCompletaDeLaIncapacidadPermanentePorLaSS:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoConTrabajoPosteriorALaPensiónEnActividadesQueHanPermitidoCompatibilidad:
                    return ficha.DatosContrato.FechaAlta;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives the end date of unused holidays for a leave (MB): the leave date moved forward by
        /// the unused days rounded up. A null count, a count below one, a missing FechaBaja or any
        /// other movement type gives null.
        /// </summary>
        private DateTime? GetFechaFinVacaciones(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, decimal? diasVacacionesNoDisfrutadas)
        {
            DateTime? result = null;
            // The && chain short-circuits, so HasValue is checked before any comparison or .Value
            // use. A count of 0.5 fails the >= 1 test even though rounding up would give one day.
            if ((tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.MB) &&
                 diasVacacionesNoDisfrutadas.HasValue &&
                 (diasVacacionesNoDisfrutadas >= 1) && ficha.DatosContrato.FechaBaja.HasValue)
            {
                // Math.Ceiling rounds any fraction up to a whole day. Example: FechaBaja on day 10
                // and 2.5 unused days gives Ceiling 3, so the result is day 13.
                result = ficha.DatosContrato.FechaBaja.Value.AddDays(Convert.ToInt32(Math.Ceiling(diasVacacionesNoDisfrutadas.Value)));
            }

            return result;
        }

        /// <summary>
        /// Uses exactly the condition of GetFechaFinVacaciones, so the indicator is set only when
        /// that method returns a date. If one condition is changed, the other must change with it
        /// or the two fields fall out of step. When the condition fails the result is null, not an
        /// empty string.
        /// </summary>
        private string GetIndicativoSAA(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, decimal? diasVacacionesNoDisfrutadas)
        {
            string result = null;
            if ((tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.MB) &&
                 diasVacacionesNoDisfrutadas.HasValue &&
                 (diasVacacionesNoDisfrutadas >= 1) &&
                 ficha.DatosContrato.FechaBaja.HasValue)
            {
                result = "001";
            }

            return result;
        }
        #endregion

        #region SemanaCotizacion Content

        /// <summary>
        /// Returns the additional situation as its numeric enum value in text, for example a value
        /// of 3 becomes "3". The result is empty for the three generic incapacity-start movements,
        /// or when no situation is given.
        /// </summary>
        private string GetTipoSituacionAdicionalAfiliacion(TipoMovimientoAfiliacionEnum tipoMovimientoAFI, TipoSituacionAdicionalEnum? tipoSituacionAdicional)
        {
            // The negation wraps the whole OR, so only these three types are excluded. The
            // regime-specific incapacity-start types are not listed here, so they still return the
            // situation value.
            if (!((tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporaccidentedetrabajo)
                || (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadcomun)
                || (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadprofesional)))
            {
                if (tipoSituacionAdicional.HasValue)
                    return ((int)tipoSituacionAdicional.Value).ToString();
            }
            // Both the excluded types and a missing situation end here, and both are marked by an
            // empty string rather than null.
            return string.Empty;
        }

        private string GetPorcentaje(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, TipoSituacionAdicionalEnum? tipoSituacionAdicional)
        {
            if (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporaccidentedetrabajo ||
                tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadcomun)
            {
                return string.Empty;
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns the situation field as text. Only a hire (MA) and a leave (MB), whose situation
        /// is its CENDAR cause, produce a value; all other movements give an empty string.
        /// </summary>
        private string GetSituacion(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI)
        {
            switch (tipoMovimientoAFI)
            {
                case TipoMovimientoAfiliacionEnum.MA:
                    // A hire always reports situation "1", whatever the Ficha holds.
                    return 1.ToString();
                case TipoMovimientoAfiliacionEnum.MB:
                    // Only CodigoCENDAR is checked for null, so an MB movement needs DatosBaja to
                    // be set. When DatosBaja is set but has no CENDAR code, the situation is left
                    // empty.
                    if (ficha.DatosContrato.DatosBaja.CodigoCENDAR != null)
                        return ficha.DatosContrato.DatosBaja.CodigoCENDAR.Codigo.ToString();
                    return string.Empty;
                case TipoMovimientoAfiliacionEnum.ModificacióndituaciónprofesionaldelmutualistaAlta:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnregimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporVícioPersonaldeTrabajador:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenEspecialEmpelado:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenEspecialEmpelado:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporaccidentedetrabajo:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadcomun:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadprofesional:
                case TipoMovimientoAfiliacionEnum.BajaPasodeincapacidadtemporalapermanente:
                case TipoMovimientoAfiliacionEnum.BajaIncapacidadTranscurridoMáximoDe18MesesEnPeríodoDe24MesesConPrórrogaHastaCompletar24Meses:
                case TipoMovimientoAfiliacionEnum.BajaPermanenciaEnTipoDe1AñoEnMismaSuspensiónDeIncapacidadTemporal:
                case TipoMovimientoAfiliacionEnum.BajaAltaMédica:
                case TipoMovimientoAfiliacionEnum.BajaProrrogaDeExpresaDeIncapacidadTemporalPorReconocerse:
                case TipoMovimientoAfiliacionEnum.BajaProrrogaDeExpresaDeIncapacidadTemporalConFavorable:
                case TipoMovimientoAfiliacionEnum.BajaPasodeTemporalAPermanente:
                case TipoMovimientoAfiliacionEnum.BajaPasoDeTemporalAPermanenteConTrabajoPosteriorALaPensionEnActividadesQueHanPermitidoCompatibilidad:
                case TipoMovimientoAfiliacionEnum.AltaIniciodespacportrasladoporembarazoriesgoEmbarazoRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaFinalizacionDeSuspensiondeContrato:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the worker's disability percentage as integer text for a hire, a leave, the end
        /// of a temporary contract, and the listed moves to permanent incapacity or retirement. All
        /// other types give an empty string.
        /// </summary>
        private string GetGradoDiscapacidad(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI)
        {
            switch (tipoMovimientoAFI)
            {
                case TipoMovimientoAfiliacionEnum.MA:
                case TipoMovimientoAfiliacionEnum.MB:
                case TipoMovimientoAfiliacionEnum.BajaFinalizacióndecontratotemporal:
                case TipoMovimientoAfiliacionEnum.BajaPasodeincapacidadtemporalapermanente:
                case TipoMovimientoAfiliacionEnum.BajaPasodeTemporalAPermanente:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoyalgunaDeLasActividadesNoPermitaELMantenimientoDelPluriempleoCumplimientoDeLaEdadOrdinariaDeJubilación:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoLíquidaYSinValoracionCompletaDeLaIncapacidadPermanentePorLaSS:
                case TipoMovimientoAfiliacionEnum.BajaPasoDeTemporalAPermanenteConTrabajoPosteriorALaPensionEnActividadesQueHanPermitidoCompatibilidad:
                case TipoMovimientoAfiliacionEnum.BajaPasodeincapacidadtemporalporpensiondejubilacion:
                    // The (int) cast turns PorcentajeMinusvaliaTrabajador into its integer value
                    // before it becomes text. These types therefore need
                    // DatosContrato.DatosContratoAfiliacion to be set.
                    return ((int)ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador).ToString();
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporaccidentedetrabajo:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadcomun:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeincapacidadtemporalporenfermedadprofesional:
                case TipoMovimientoAfiliacionEnum.BajaProrrogaDeExpresaDeIncapacidadTemporalPorReconocerse:
                case TipoMovimientoAfiliacionEnum.BajaProrrogaDeExpresaDeIncapacidadTemporalConFavorable:
                case TipoMovimientoAfiliacionEnum.BajaPermanenciaEnTipoDe1AñoEnMismaSuspensiónDeIncapacidadTemporal:
                case TipoMovimientoAfiliacionEnum.BajaIncapacidadTranscurridoMáximoDe18MesesEnPeríodoDe24MesesConPrórrogaHastaCompletar24Meses:
                case TipoMovimientoAfiliacionEnum.BajaAltaMédica:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoConTrabajoPosteriorALaPensiónEnActividadesQueHanPermitidoCompatibilidad:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporContingenciaComúnenRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporContingenciaComúnenRegimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporEnfermedadProfesionalenRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporEnfermedadProfesionalenRegimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnregimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporVícioPersonaldeTrabajador:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenEspecialEmpelado:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenEspecialEmpelado:
                case TipoMovimientoAfiliacionEnum.AltaIniciodespacportrasladoporembarazoriesgoEmbarazoRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaIniciodesituacióndeRiesgodurantelaLactancia:
                case TipoMovimientoAfiliacionEnum.AltaFinalizacionDeSuspensiondeContrato:
                case TipoMovimientoAfiliacionEnum.ModificacióndituaciónprofesionaldelmutualistaAlta:
                case TipoMovimientoAfiliacionEnum.ModificacióndesituaciónprofesionaldelmutualistaBaja:
                case TipoMovimientoAfiliacionEnum.BajaPensiondeJubilacion:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region DiaCotizacion
        /// <summary>
        /// Picks the date that counts as the actual date of the movement. Depending on the type,
        /// this is the hire date, the leave date or the date of the supplied diaVariacion. Types
        /// not listed give null.
        /// </summary>
        private DateTime? GetFechaReal(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DiaVariacion diaVariacion = null)
        {
            switch (tipoMovimientoAFI)
            {
                case TipoMovimientoAfiliacionEnum.MA:
                case TipoMovimientoAfiliacionEnum.CORREGIR_FECHA_ALTA:
                    // A hire and a hire-date correction both report the contract's FechaAlta as
                    // the real date.
                    return ficha.DatosContrato.FechaAlta;
                case TipoMovimientoAfiliacionEnum.BajaFinalizacióndecontratotemporal:
                case TipoMovimientoAfiliacionEnum.MB:
                    // A leave falls back to the hire date when no leave date is recorded. Example:
                    // with FechaBaja null and FechaAlta on day 5, the real date is day 5.
                    return (ficha.DatosContrato.FechaBaja != null) ? ficha.DatosContrato.FechaBaja : ficha.DatosContrato.FechaAlta;
                case TipoMovimientoAfiliacionEnum.BajaPasodeincapacidadtemporalapermanente:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenEspecialEmpelado:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenEspecialEmpelado:
                case TipoMovimientoAfiliacionEnum.AltaIniciodespacportrasladoporembarazoriesgoEmbarazoRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoyalgunaDeLasActividadesNoPermitaELMantenimientoDelPluriempleoCumplimientoDeLaEdadOrdinariaDeJubilación:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoLíquidaYSinValoracionCompletaDeLaIncapacidadPermanentePorLaSS:
                case TipoMovimientoAfiliacionEnum.AltaJubilacióndePluriempleadoConTrabajoPosteriorALaPensiónEnActividadesQueHanPermitidoCompatibilidad:
                case TipoMovimientoAfiliacionEnum.BajaProrrogaDeExpresaDeIncapacidadTemporalConFavorable:
                case TipoMovimientoAfiliacionEnum.BajaPasodeTemporalAPermanente:
                case TipoMovimientoAfiliacionEnum.BajaPasoDeTemporalAPermanenteConTrabajoPosteriorALaPensionEnActividadesQueHanPermitidoCompatibilidad:
                case TipoMovimientoAfiliacionEnum.BajaPasodeincapacidadtemporalporpensiondejubilacion:
                    // These suspension, incapacity and retirement movements report FechaAlta as
                    // their real date, not FechaBaja.
                    return ficha.DatosContrato.FechaAlta;
                case TipoMovimientoAfiliacionEnum.BajaPensiondeJubilacion:
                    // Unlike MB, there is no fallback here, so a retirement leave with no
                    // FechaBaja returns null.
                    return ficha.DatosContrato.FechaBaja;
                // For these four types the date comes only from diaVariacion, so callers that
                // leave the optional argument at its null default get null. The general-regime
                // counterpart of the first case is not listed and falls through to the default.
                case TipoMovimientoAfiliacionEnum.AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnRegimenGeneral:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnregimenEspecialEmpleadodelHogar:
                case TipoMovimientoAfiliacionEnum.AltaSuspensióndecontratoporVícioPersonaldeTrabajador:
                    if (diaVariacion != null)
                        return diaVariacion.Fecha;
                    else
                        return null;
                // Any unlisted movement type has no real date, and null leaves the field unset.
                default:
                    return null;
            }
        }
        #endregion
    }
}
