/*
 * Builds two blocks of affiliation-movement data for a worker: agrarian-regime day data (DRADto)
 * and control dates (FCTDto). The agrarian builder merges the day variations of every ficha into a
 * single variation stamped with the period's month, then turns it into a day string. The
 * control-dates builder switches on the movement type and fills fields from the date helpers.
 * GetFechaDesde and GetFechaHasta come in two overloads: the worker-and-period ones derive a range
 * from the fichas in the period's month and clamp it to that month, and the ficha ones read
 * contract dates. GetDiasTrabajados reuses the worker-and-period range to count days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores {

	public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, IMovimientoAfiliacionService {

		#region Privado

		/// <summary>
		/// Returns null unless every condition holds: some ficha has a variation list, periodo has
		/// a value, the movement is AltaDefMasivoTrabajadoresTransformadosSR, the regime maps to a
		/// day type, and matching variations exist.
		/// </summary>
		private DRADto CrearDatosRegimenEspecialAgrario(Trabajador trabajador, Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo) {
			DRADto datosMovimientoAfiliacionDTO = null;
			// A ficha with an empty Variaciones list passes this check, but it then yields no
			// matching days, so the result stays null.
			if (trabajador.Fichas.Any(x => x.Variaciones != null) && periodo.HasValue) {
				if (TipoMovimientoAfiliacionEnum.AltaDefMasivoTrabajadoresTransformadosSR == tipoMovimientoAFI) {
					var vbs = trabajador.Fichas.Where(x => x.Variaciones != null).SelectMany(x => x.Variaciones).ToList();
					VariacionDiaYHora variacionDiaYHora = null;
					// REA cuenta ajena maps to RealesReaAgr. Otherwise the fruit, vegetable and
					// preserves system maps to RealesSFH. Any other regime gives null, which skips
					// the rest and returns null.
					TipoDiaYHoraEnum? tipo = trabajador.RegimenEnumBases(ficha) == RegimenEnum.ReaCuentaAjena ? TipoDiaYHoraEnum.RealesReaAgr : (trabajador.EsSistemaEspecialFrutasHortalizasConservasVegetales(ficha) ? TipoDiaYHoraEnum.RealesSFH : (TipoDiaYHoraEnum?)null);

					if (tipo.HasValue) {
						var variacionesDiaYHora = vbs.OfType<VariacionDiaYHora>().ToList();
						var variacionesDiaYHoraFinales = variacionesDiaYHora.Where(x => x.Tipo == tipo).ToList();
						if (variacionesDiaYHoraFinales != null && variacionesDiaYHoraFinales.Count() > 0) {
							// The merged variation takes its year and month from periodo, but the
							// copied days keep their own dates and are not filtered to that month
							// here.
							variacionDiaYHora = new VariacionDiaYHora() { Anyo = periodo.Value.Year, Mes = periodo.Value.Month };
							var diasVariacionExistentes = new List<DiaVariacion>();
							foreach (var vdyh in variacionesDiaYHoraFinales) {
								diasVariacionExistentes.AddRange(vdyh.Dias);
							}
							// Days are added in date order, with their quantity forced to 0, so
							// only dates and descriptions carry over.
							// GetVariacionDiaYHoraUnificada keeps Cantidad instead.
							foreach (var diaVariacion in diasVariacionExistentes.OrderBy(x => x.Fecha)) {
								variacionDiaYHora.AnyadirDiaDeVariacion(diaVariacion.Fecha, 0, diaVariacion.Descripcion);
							}
						}
						if (variacionDiaYHora != null) {
							datosMovimientoAfiliacionDTO = new DRADto();
							datosMovimientoAfiliacionDTO.Anyo = (int)periodo.Value.Year;
							datosMovimientoAfiliacionDTO.Mes = (int)periodo.Value.Month;
							// The day string is right-padded with spaces to 31 characters, one per
							// possible day of the month. PadRight never shortens a longer string.
							datosMovimientoAfiliacionDTO.Dia = (string)this.GetDiaJornadasRealesODiaInactividad(vbs, periodo, variacionDiaYHora, tipo.Value, ficha, tipoMovimientoAFI).PadRight(31);
							// This movement never carries consolidated or new real dates, so both
							// stay null.
							datosMovimientoAfiliacionDTO.FechaRealConsolidada = null;
							datosMovimientoAfiliacionDTO.NuevaFechaReal = null;
						}
					}
				}
			}
			return datosMovimientoAfiliacionDTO;
		}

		/// <summary>
		/// Returns null for any movement type not listed, and also for the listed cases that only
		/// break.
		/// </summary>
		private FCTDto CrearDatosFechasControlTrabajadores(Trabajador trabajador, Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, TipoSituacionAdicionalEnum? tipoSituacionAdicional, decimal? diasVacacionesNoDisfrutadas, DateTime? periodo) {
			FCTDto datosMovimientoAfiliacionDTO = null;
			switch (tipoMovimientoAFI) {
				// Consolidated real movements take their range from the worker-and-period
				// overloads, so both ends fall inside the period's month.
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosRDH:
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosTP:
					datosMovimientoAfiliacionDTO = new FCTDto();
					datosMovimientoAfiliacionDTO.FechaDesde = this.GetFechaDesde(trabajador, tipoMovimientoAFI, periodo);
					datosMovimientoAfiliacionDTO.FechaHasta = this.GetFechaHasta(trabajador, tipoMovimientoAFI, periodo);
					break;

				case TipoMovimientoAfiliacionEnum.BajaFijosDiscontinuos:
				case TipoMovimientoAfiliacionEnum.BajaFijosCeseRegulacion:
				case TipoMovimientoAfiliacionEnum.VariacionDatosConTipoSituacionAdicional:
				case TipoMovimientoAfiliacionEnum.BajaFijosCeseActivoInMenorSA:
				case TipoMovimientoAfiliacionEnum.BajaFijosCesePorFallecimiento:
				case TipoMovimientoAfiliacionEnum.BajaTCPobreza9:
				case TipoMovimientoAfiliacionEnum.VariacionPorcentaje:
				case TipoMovimientoAfiliacionEnum.BajaFTC1:
				case TipoMovimientoAfiliacionEnum.BajaFTC2:
				case TipoMovimientoAfiliacionEnum.VariacionCambioTipoSituacionAdicionalYPorcentaje:
				case TipoMovimientoAfiliacionEnum.BajaFTC6:
				case TipoMovimientoAfiliacionEnum.BajaFEC:
					// Situation code and percentage are left-padded with zeros to three
					// characters, so "5" becomes "005". The date fields use the ficha overloads,
					// which return null for types they do not list.
					datosMovimientoAfiliacionDTO = new FCTDto();
					datosMovimientoAfiliacionDTO.TipoSituacionAdicionalAfiliacion = this.GetTipoSituacionAdicionalAfiliacion(tipoMovimientoAFI, tipoSituacionAdicional).PadLeft(3, '0');
					datosMovimientoAfiliacionDTO.Porcentaje = this.GetPorcentaje(ficha, tipoMovimientoAFI, tipoSituacionAdicional).PadLeft(3, '0');
					datosMovimientoAfiliacionDTO.FechaFinVacaciones = this.GetFechaFinVacaciones(ficha, tipoMovimientoAFI, diasVacacionesNoDisfrutadas);
					datosMovimientoAfiliacionDTO.FechaDesde = this.GetFechaDesde(ficha, tipoMovimientoAFI);
					datosMovimientoAfiliacionDTO.FechaHasta = this.GetFechaHasta(ficha, tipoMovimientoAFI);
					datosMovimientoAfiliacionDTO.FechaDesdeNueva = this.GetFechaDesdeNueva(ficha, tipoMovimientoAFI);
					datosMovimientoAfiliacionDTO.FechaHastaNueva = this.GetFechaHastaNueva(ficha, tipoMovimientoAFI);
					datosMovimientoAfiliacionDTO.IndicativoSAA = this.GetIndicativoSAA(ficha, tipoMovimientoAFI, diasVacacionesNoDisfrutadas);
					break;
				case TipoMovimientoAfiliacionEnum.RealesTrabMenoresSA:
					datosMovimientoAfiliacionDTO = new FCTDto();
					// periodo.Value throws if periodo is null. The start of the period's month is
					// passed in because GetFechaDesde returns the period unchanged for this type.
					datosMovimientoAfiliacionDTO.FechaDesde = this.GetFechaDesde(trabajador, tipoMovimientoAFI, periodo.Value.StartOfMonth());
					break;
				case TipoMovimientoAfiliacionEnum.BajaTutelaCoopIndicadorSW:
					datosMovimientoAfiliacionDTO = new FCTDto();
					datosMovimientoAfiliacionDTO.FechaDesde = this.GetFechaDesde(trabajador, tipoMovimientoAFI, periodo.Value.StartOfMonth());
					// The end date is stamped with the current local time when the DTO is built,
					// not a date taken from the ficha.
					datosMovimientoAfiliacionDTO.FechaHasta = DateTime.Now;
					break;
				// These types and the three accident types below create no DTO, so the method
				// returns null for them.
				case TipoMovimientoAfiliacionEnum.BajaDefinitivaMaquinariaAgricola:
				case TipoMovimientoAfiliacionEnum.BajaDefinitivaClavelYPlantasOrnamentales:
				case TipoMovimientoAfiliacionEnum.BajaDefinitivaFrutaYHortaliza:
				case TipoMovimientoAfiliacionEnum.BajaDefinitivaPlataneroCanarias:
					break;
				case TipoMovimientoAfiliacionEnum.AltaTipoAFDerivadosAccidentesNoLaborales:
				case TipoMovimientoAfiliacionEnum.AltaTipoADerivadosAccidentesConSecuelas:
				case TipoMovimientoAfiliacionEnum.AltaTipoADerivadosAccidentesLaborales:
					break;
			}
			return datosMovimientoAfiliacionDTO;
		}

		/// <summary>
		/// Merges every variation of the given type across all fichas into one for periodo's month,
		/// keeping each day's quantity. Returns null when periodo is missing or nothing matches.
		/// </summary>
		private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora GetVariacionDiaYHoraUnificada(DateTime? periodo, Trabajador trabajador, TipoDiaYHoraEnum tipo) {
			VariacionDiaYHora variacionDiaYHora = null;
			if (periodo.HasValue) {
				var vbs = trabajador.Fichas.Where(x => x.Variaciones != null).SelectMany(x => x.Variaciones).ToList();
				var variacionesDiaYHora = vbs.OfType<VariacionDiaYHora>().ToList();
				var variacionesDiaYHoraFinales = variacionesDiaYHora.Where(x => x.Tipo == tipo).ToList();
				if (variacionesDiaYHoraFinales != null && variacionesDiaYHoraFinales.Count() > 0) {
					variacionDiaYHora = new VariacionDiaYHora() { Anyo = periodo.Value.Year, Mes = periodo.Value.Month };
					var diasVariacionExistentes = new List<DiaVariacion>();
					foreach (var vdyh in variacionesDiaYHoraFinales) {
						// This is overwritten on each pass, so the merged variation keeps the
						// value of the last matching variation in ficha order.
						variacionDiaYHora.FechaInicioExpedienteRegulacion = vdyh.FechaInicioExpedienteRegulacion;
						diasVariacionExistentes.AddRange(vdyh.Dias);
					}
					foreach (var diaVariacion in diasVariacionExistentes.OrderBy(x => x.Fecha)) {
						variacionDiaYHora.AnyadirDiaDeVariacion(diaVariacion.Fecha, diaVariacion.Cantidad, diaVariacion.Descripcion);
					}
				}
			}
			return variacionDiaYHora;
		}

		private string GetDiasTrabajados(Trabajador trabajador, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo) {
			// Every movement type other than the two consolidated real types gets "00".
			string diasTrabajados = "00";
			switch (tipoMovimientoAFI) {
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosRDH:
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosTP:
					DateTime? fechaDesde = this.GetFechaDesde(trabajador, tipoMovimientoAFI, periodo);
					DateTime? fechaHasta = this.GetFechaHasta(trabajador, tipoMovimientoAFI, periodo);
					if (fechaHasta.HasValue) {
						// The day count from the start of the first day to the end of the last day
						// is truncated by the int cast and zero-padded to two digits, so 7 becomes
						// "07".
						diasTrabajados = ((int)DateTimeExtensions.TotalDays(fechaDesde.Value.StartOfDay(), fechaHasta.Value.EndOfDay())).ToString().PadLeft(2, '0');
					} else {
						// With no end date, counting runs to the end of the period's month.
						diasTrabajados = ((int)DateTimeExtensions.TotalDays(fechaDesde.Value.StartOfDay(), periodo.Value.EndOfMonth())).ToString().PadLeft(2, '0');
					}
					break;
			}
			return diasTrabajados;
		}

		/// <summary>
		/// Only the three variation types report the contract's leave date as the new end date;
		/// every other type returns null.
		/// </summary>
		private DateTime? GetFechaHastaNueva(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI) {
			switch (tipoMovimientoAFI) {
				case TipoMovimientoAfiliacionEnum.VariacionDatosConTipoSituacionAdicional:
				case TipoMovimientoAfiliacionEnum.VariacionPorcentaje:
				case TipoMovimientoAfiliacionEnum.VariacionCambioTipoSituacionAdicionalYPorcentaje:
					return ficha.DatosContrato.FechaBaja;
				default:
					return null;
			}
		}

		/// <summary>
		/// Mirrors GetFechaHastaNueva, returning the contract's start date for the same three
		/// variation types.
		/// </summary>
		private DateTime? GetFechaDesdeNueva(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI) {
			switch (tipoMovimientoAFI) {
				case TipoMovimientoAfiliacionEnum.VariacionDatosConTipoSituacionAdicional:
				case TipoMovimientoAfiliacionEnum.VariacionPorcentaje:
				case TipoMovimientoAfiliacionEnum.VariacionCambioTipoSituacionAdicionalYPorcentaje:
					return ficha.DatosContrato.FechaAlta;
				default:
					return null;
			}
		}

		private DateTime? GetFechaHasta(Trabajador trabajador, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo) {
			DateTime? fechaHasta = null;
			switch (tipoMovimientoAFI) {
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosRDH:
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosTP:
					// Fichas falling in the period's month are ordered by Numero, and the last one
					// supplies the end date. Last throws if no ficha falls in that month.
					var fichasDelPeriodo = trabajador.GetFichasEnMismoMes(periodo.Value.StartOfMonth(), periodo.Value.EndOfMonth()).OrderBy(x => x.Numero).ToList();
					var ultimaFicha = fichasDelPeriodo.Last() as Ficha;
					fechaHasta = ultimaFicha.DatosContrato.FechaBaja;

					// A missing leave date, or one outside the month, becomes the month's end.
					// With a March period, a leave date of 10 March is kept, while a date in April
					// or no date gives the end of March.
					if (!fechaHasta.HasValue || fechaHasta.HasValue && (!fechaHasta.Value.Between(periodo.Value.StartOfMonth(), periodo.Value.EndOfMonth())))
						fechaHasta = periodo.Value.EndOfMonth();
					break;
			}
			return fechaHasta;
		}

		private DateTime? GetFechaDesde(Trabajador trabajador, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo) {
			DateTime? fechaDesde = null;
			switch (tipoMovimientoAFI) {
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosRDH:
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosTP:
					// The first ficha by Numero in the period's month supplies the start date.
					// First throws if that month has none.
					var fichasDelPeriodo = trabajador.GetFichasEnMismoMes(periodo.Value.StartOfMonth(), periodo.Value.EndOfMonth()).OrderBy(x => x.Numero).ToList();
					var primeraFicha = fichasDelPeriodo.First() as Ficha;
					fechaDesde = primeraFicha.DatosContrato.FechaAlta;

					// An alta on or before the month's start is raised to the month's start, so
					// with a March period an alta of 15 February gives 1 March and an alta of 12
					// March is kept. A null FechaAlta fails the comparison and stays null.
					if (periodo.Value.StartOfMonth() >= fechaDesde)
						fechaDesde = periodo.Value.StartOfMonth();
					break;
				case TipoMovimientoAfiliacionEnum.RealesTrabMenoresSA:
				case TipoMovimientoAfiliacionEnum.BajaTutelaCoopIndicadorSW:
					// For these types the given period is returned unchanged, so callers pass the
					// month start they want.
					fechaDesde = periodo;
					break;
			}
			return fechaDesde;
		}

		/// <summary>
		/// Listed types return the contract's leave date; any other type returns null. That
		/// includes BajaFijosDiscontinuos, whose FCT block therefore has no FechaHasta.
		/// </summary>
		private DateTime? GetFechaHasta(Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI) {
			switch (tipoMovimientoAFI) {
				case TipoMovimientoAfiliacionEnum.BajaFijosCeseRegulacion:
				case TipoMovimientoAfiliacionEnum.BajaFijosCesePorFallecimiento:
				case TipoMovimientoAfiliacionEnum.BajaTCPobreza9:
				case TipoMovimientoAfiliacionEnum.BajaFTC2:
				case TipoMovimientoAfiliacionEnum.VariacionCambioTipoSituacionAdicionalYPorcentaje:
				case TipoMovimientoAfiliacionEnum.BajaFTC6:
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosRDH:
				case TipoMovimientoAfiliacionEnum.RealesConsolidadosTP:
					return ficha.DatosContrato.FechaBaja;
				default:
					return null;
			}
		}

		#endregion
	}
}
