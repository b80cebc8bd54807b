/*
 * Fills an affiliation message (AFIDto) with worker records for one worker and their file. For AFD
 * movements it takes the period's unified day-and-hour variation for IT or ERTE, walks its days in
 * date order and adds a record at the changes in daily quantity that the conditions allow, plus a
 * closing record when the quantity is still above zero before month end. Any other movement type
 * gets a single record. Each record is assembled by CrearDatosTrabajadorAFI from FicheroINSSHelper
 * and per-block builders, and the name, company and vessel fields are cut and space-padded to
 * fixed widths.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Transactions;
	using System.Xml.Serialization;

	using Ralrolio.Core.Application;
	using Ralrolio.Core.Domain.Entities;
	using Ralrolio.Core.Infraestructure.Utils;
	using Ralrolio.Core.Infraestructure.Validation;
	using Ralrolio.Evolution.Domain.Entities;
	using Ralrolio.Evolution.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
	using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
	using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

	public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, IMovimientoAfiliacionService
	{
		/// <summary>
		/// Appends records to afiDto.DatosTrabajadores and returns nothing. For AFD, no variation
		/// or a variation with no days adds nothing. tipoERE is reassigned inside the method, so
		/// one change carries over to later days and to the closing record.
		/// </summary>
		private void CrearDatosTrabajadoresAFIDto(
			TipoMovimientoAfiliacionEnum tipoMovimientoAFI,
			DateTime? periodo,
			T41Enum? tipoInactividad,
			TipoSituacionAdicionalEnum? tipoSituacionAcional,
			DateTime? fechaNotificacionSentenciaSalariosTramitacion,
			decimal? diasVacacionesNoDisfrutadas,
			string codigoConvenioColectivo,
			TipoEREEnum? tipoERE,
			DateTime? fechaProrrogaERE,
			Trabajador trabajador,
			Ficha ficha,
			AFIDto afiDto,
			string accion)
		{
			DatosTrabajadorAFIDto datosTrabajadorAFIDto = null;
			if (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.AFD)
			{
				//3- obtener variacion unificada del periodo.
				VariacionDiaYHora variacionUnificada = null;
				// A full or permanent IT looks up BajaIT days, and a partial IT looks up
				// BajaConservacionParcialIT days; IT takes precedence over ERE when both are
				// given.
				if (tipoInactividad != null && (tipoInactividad.Value == T41Enum.ITTotalYPermanente || tipoInactividad.Value == T41Enum.ITParcialOActividadReducida))
				{
					variacionUnificada = GetVariacionDiaYHoraUnificada(periodo, trabajador, tipoInactividad.Value == T41Enum.ITTotalYPermanente ? TipoDiaYHoraEnum.BajaIT : TipoDiaYHoraEnum.BajaConservacionParcialIT);
				}
				else if (tipoERE != null)
				{
					variacionUnificada = GetVariacionDiaYHoraUnificada(periodo, trabajador, TipoDiaYHoraEnum.BajaERTE);
				}

				if (variacionUnificada != null)
				{
					//2- Obtener variacion anterior
					DateTime variacionAnteriorFecha = new DateTime(variacionUnificada.Anyo, variacionUnificada.Mes, 1).AddDays(-1);
					// The previous month is found from the day before the first day of the unified
					// variation's month, so January looks back to December of the prior year.
					var variacionAnterior = ((List<VariacionDiaYHora>)ficha.Variaciones.OfType<VariacionDiaYHora>().ToList()).Where(x => x.Anyo == variacionAnteriorFecha.Year && x.Mes == variacionAnteriorFecha.Month).FirstOrDefault();

					var diasVariacionUnificada = variacionUnificada.Dias.OrderBy(x => x.Fecha).ToList();
					//si hay algun dia generamos los AFIs correspondientes.
					if (diasVariacionUnificada != null && diasVariacionUnificada.Count > 0)
					{
						//el primer dia de las variaciones unificada.
						var primerDiaVariacionFecha = diasVariacionUnificada.First().Fecha; //es la fecha de inicio de la baja para el primer movimiento

						var ultimoDiaVariacion = diasVariacionUnificada.Last();

						// el ultimo Dia de la variacion del mes anterior.
						DiaVariacion ultimoDiaVariacionAnterior = null;


						//si hay variaciones anteriores obtenemos las del ultimo dia 
						if (variacionAnterior != null)
						{
							// The previous month's last day is kept only if the day after it has
							// the same day-of-month as the first unified day. Otherwise it becomes
							// a zero-quantity day just before that first day. Example: last day
							// Jan 31 and first day Feb 1 keeps Jan 31; first day Feb 5 gives a Feb
							// 4 day with quantity 0.
							ultimoDiaVariacionAnterior = variacionAnterior.Dias.OrderBy(x => x.Fecha).LastOrDefault();
							if (ultimoDiaVariacionAnterior != null)
							{
								variacionAnteriorFecha = ultimoDiaVariacionAnterior.Fecha;
								variacionAnteriorFecha = variacionAnteriorFecha.AddDays(1);
								if (variacionAnteriorFecha.Day == (primerDiaVariacionFecha.Day))
								{ }
								else
								{
									ultimoDiaVariacionAnterior = new DiaVariacion
									{
										Fecha = primerDiaVariacionFecha.AddDays(-1),
										Cantidad = 0
									};
								}

							}
							// After the substitution above, the day after a synthetic day always
							// matches the first day, so this check only confirms it;
							// ultimoDiaVariacionAnterior stays null when the previous month has no
							// days.
							if (ultimoDiaVariacionAnterior != null)
							{
								variacionAnteriorFecha = ultimoDiaVariacionAnterior.Fecha;
								variacionAnteriorFecha = variacionAnteriorFecha.AddDays(1);
								if (variacionAnteriorFecha.Day != (primerDiaVariacionFecha.Day))
								{ ultimoDiaVariacionAnterior = null; }
							}
						}


						// The starting reference decides whether the first day is a change. With
						// no reference, the first day always counts as a change but cannot be
						// complementary.
						DiaVariacion variacionAnteriorDia = ultimoDiaVariacionAnterior;


						//Bucle desde el primer dia de la variacion unificada hasta su ultimo dia.
						for (int day = primerDiaVariacionFecha.Day; day <= ultimoDiaVariacion.Fecha.Day; day++)
						{
							//el dia actual del bucle
							DiaVariacion nuevoDiaVariacion = diasVariacionUnificada.FirstOrDefault(x => x.Fecha.Day == day);

							//si no hay cantidad horaria establecemos a cero.
							if (nuevoDiaVariacion == null)
								nuevoDiaVariacion = new DiaVariacion { Fecha = new DateTime(primerDiaVariacionFecha.Year, primerDiaVariacionFecha.Month, day), Cantidad = 0 };

							// A day equal to the previous reference is skipped unless it falls on
							// the ERE extension date, which forces a record even with no change.
							// Days missing from the variation count as quantity 0 in the first
							// day's month, so a gap after hours reads as a change.
							if (variacionAnteriorDia != null && (variacionAnteriorDia.Cantidad == nuevoDiaVariacion.Cantidad && (fechaProrrogaERE == null || (fechaProrrogaERE != null && fechaProrrogaERE.Value.StartOfDay() != nuevoDiaVariacion.Fecha.StartOfDay()))))
							{ }
							else
							{
								// Complementary means an ERE start or reincorporation whose
								// quantity went up or down from the reference day. Only
								// complementary records receive the reference day; other records
								// get null for it.
								bool esComplementario = variacionAnteriorDia == null ? false : ((IsInicioERE(tipoERE) || IsReincorporacionActivadadInactividadERE(tipoERE)) && ((nuevoDiaVariacion.Cantidad < variacionAnteriorDia.Cantidad) || (nuevoDiaVariacion.Cantidad > variacionAnteriorDia.Cantidad)));
								// IT always produces records. ERE produces them on its start or on
								// complementary changes, so a reincorporation without a quantity
								// change only moves the reference forward.
								if (IsInicioERE(tipoERE) || esComplementario || (tipoInactividad != null && (tipoInactividad.Value == T41Enum.ITTotalYPermanente || tipoInactividad.Value == T41Enum.ITParcialOActividadReducida)))
								{
									if (esComplementario)
									{
										tipoERE = GetTipoEREByDiaVariacionAnterior(tipoERE);
									}
									datosTrabajadorAFIDto = CrearDatosTrabajadorAFI(trabajador, ficha, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, fechaNotificacionSentenciaSalariosTramitacion, diasVacacionesNoDisfrutadas, codigoConvenioColectivo, tipoERE, nuevoDiaVariacion, esComplementario ? variacionAnteriorDia : null);
									afiDto.DatosTrabajadores.Add(datosTrabajadorAFIDto);
								}
								// The reference advances on every detected change, even when no
								// record was added, so the next comparison is against this day.
								variacionAnteriorDia = nuevoDiaVariacion;
							}
						}
						// A variation that ends with hours before the month's last day gets one
						// more record dated the next day with quantity 0, using the last detected
						// change as its previous day. Example: last day the 20th with 4 hours
						// gives a record on the 21st.
						if (ultimoDiaVariacion.Cantidad > 0 && ultimoDiaVariacion.Fecha.Day != ultimoDiaVariacion.Fecha.EndOfMonth().Day)
						{
							var finMesDiaVariacion = new DiaVariacion();
							finMesDiaVariacion.Fecha = ultimoDiaVariacion.Fecha.AddDays(1);
							finMesDiaVariacion.Cantidad = 0;
							tipoERE = GetTipoEREByDiaVariacionAnterior(tipoERE);
							datosTrabajadorAFIDto = CrearDatosTrabajadorAFI(trabajador, ficha, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, fechaNotificacionSentenciaSalariosTramitacion, diasVacacionesNoDisfrutadas, codigoConvenioColectivo, tipoERE, finMesDiaVariacion, variacionAnteriorDia);
							afiDto.DatosTrabajadores.Add(datosTrabajadorAFIDto);
						}
					}

				}
			}
			else
			{
				// Movements other than AFD carry no ERE type and no day, so the date and movement
				// blocks are built without day data.
				datosTrabajadorAFIDto = CrearDatosTrabajadorAFI(trabajador, ficha, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, fechaNotificacionSentenciaSalariosTramitacion, diasVacacionesNoDisfrutadas, codigoConvenioColectivo, null, null);
				afiDto.DatosTrabajadores.Add(datosTrabajadorAFIDto);
			}

		}


		private RZSDto CrearRazonSocial(Trabajador trabajador, Ficha ficha)
		{
			// An unset employer type becomes a single space. The company name is cut to 55
			// characters and right-padded to exactly 55.
			var rzsDto = new RZSDto
			{
				TipoAlfabeticoEmpresario = (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.TipoEmpresario != null) ? ((int)ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.TipoEmpresario.Value).ToString() : string.Empty.PadLeft(1),
				RazonSocial = trabajador.Empresa.Empresa.GetRazonSocialPersonaJuridica().Safe().SubstringSafe(0, 55).PadRight(55)
			};

			return rzsDto;
		}

		private EXCDto CrearExplotacionClaves(Ficha ficha)
		{
			var excDto = new EXCDto();
			// Only marine configurations with a vessel type get a letter: "E" for high seas and
			// "F" for any other vessel type. Every other case gets one space.
			excDto.TipoExplotacion = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialMar && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialMar).TipoEmbarcacion.HasValue ? (((ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialMar).TipoEmbarcacion.Value == T81Enum.AltaMar) ? "E" : "F") : string.Empty.PadRight(1);
			// The vessel centre name is right-padded to 40 characters, or 40 spaces for non-marine
			// centres.
			excDto.DenominacionExplotacion = (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialMar ? (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialMar).CentroEmbarcacion.Safe().PadRight(40) : string.Empty.PadRight(40));
			return excDto;
		}


		private FCEDto CrearFechasControlEmpresa()
		{
			FCEDto fceDto = new FCEDto();
			return null;
		}

		private PESDto CrearPeculiaridadesSolicitadas()
		{
			PESDto pesDto = new PESDto();
			return null;
		}

		/// <summary>
		/// Only FechasAltaBaja and DatosAsociadosMovimiento receive the day, the previous day and
		/// the ERE type. The other blocks depend on the worker, the file and the movement type.
		/// </summary>
		private DatosTrabajadorAFIDto CrearDatosTrabajadorAFI(Trabajador trabajador, Ficha ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, DateTime? periodo, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAdicional, DateTime? fechaNotificacionSentenciaSalariosTramitacion, decimal? diasVacacionesNoDisfrutadas, string codigoConvenioColectivo, TipoEREEnum? tipoERE = null, DiaVariacion diaVariacion = null, DiaVariacion diaVariacionAnterior = null)
		{

			FicheroINSSHelper fiheroINSSHelper = new FicheroINSSHelper();

			DatosTrabajadorAFIDto datosTrabajadorAFIDto = new DatosTrabajadorAFIDto
			{
				Trabajador = fiheroINSSHelper.CrearTrabajador(trabajador),
				ApellidosNombre = CrearApellidosNombre(trabajador),
				Domicilio = fiheroINSSHelper.CrearDomicilio(ficha, false),
				LocalidadDomicilio = fiheroINSSHelper.CrearLocalidadDomicilio(trabajador, ficha),
				FechasAltaBaja = CrearFechasAlta(trabajador, ficha, tipoMovimientoAFI, periodo, tipoInactividad, tipoERE, diaVariacion, diaVariacionAnterior),
				DatosAsociadosMovimiento = CrearDatosAsociadosMovimiento(trabajador, ficha, tipoMovimientoAFI, periodo, tipoInactividad, tipoERE, diaVariacion, diaVariacionAnterior),
				OtrosDatos = CrearOtrosDatos(trabajador, ficha, tipoMovimientoAFI, fechaNotificacionSentenciaSalariosTramitacion, codigoConvenioColectivo),
				DatosSubcontratacionCesion = CrearDatosSubcontratacionCesion(trabajador, ficha, tipoMovimientoAFI),
				DatosRegimenEspecialAgrario = CrearDatosRegimenEspecialAgrario(trabajador, ficha, tipoMovimientoAFI, periodo),
				FechasControlTrabajadores = CrearDatosFechasControlTrabajadores(trabajador, ficha, tipoMovimientoAFI, tipoSituacionAdicional, diasVacacionesNoDisfrutadas, periodo),
			};

			return datosTrabajadorAFIDto;
		}

		private AYNDto CrearApellidosNombre(Trabajador trabajador)
		{
			// Each part is uppercased and every occurrence of "EL ", "LA ", "DEL ", "DE " and "Y "
			// is removed in that order before trimming. Example: "De la Torre" gives "DE LA
			// TORRE", then "DE TORRE", then "TORRE", padded to 20. Surnames are cut to 20
			// characters and the given name to 15.
			AYNDto aynDto = new AYNDto
			{
				PrimerApellido = ((Persona)trabajador).Apellido.Safe().ToUpper().Replace("EL ", "").Replace("LA ", "").Replace("DEL ", "").Replace("DE ", "").Replace("Y ", "").Trim().SubstringSafe(0, 20).PadRight(20),
				SegundoApellido = ((Persona)trabajador).SegundoApellido.Safe().ToUpper().Replace("EL ", "").Replace("LA ", "").Replace("DEL ", "").Replace("DE ", "").Replace("Y ", "").Trim().SubstringSafe(0, 20).PadRight(20),
				Nombre = ((Persona)trabajador).Nombre.Safe().ToUpper().Replace("EL ", "").Replace("LA ", "").Replace("DEL ", "").Replace("DE ", "").Replace("Y ", "").Trim().SubstringSafe(0, 15).PadRight(15),
			};
			return aynDto;
		}
	}
}
