/*
 * Shared base for day variations that subtract what they cover from a payroll calculation.
 * DescontarDiasDevengados works out the days to discount, adjusting them when an ERE variation is
 * present. It then discounts accrued and contributed hours and records holidays, Saturdays and
 * Sundays against the calendar of the calculation's start year.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.VariacionDiaYHoraCalculators
{
	internal abstract class VariacionDiaBaseCalculator
	{
		private VariacionDiaYHora variacion;

		internal VariacionDiaBaseCalculator(VariacionDiaYHora variacion)
		{
			this.variacion = variacion;
		}

		internal void DescontarDiasDevengados(CalculoNominaBase calculoNomina)
		{
			var diasDevengadosADescontar = this.variacion.TotalDias;

			// When the calculation has a DiasExpedienteRegulacionEmpleo variation, the first one
			// found replaces TotalDias with a sum over the variation's days, each day passed as
			// its own start-to-end range.
			VariacionDiaYHora variacionExpedienteRegulacionEmpleo = calculoNomina.Variaciones.OfType<VariacionDiaYHora>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
			if (variacionExpedienteRegulacionEmpleo != null)
			{
				diasDevengadosADescontar = 0;
				foreach (DiaVariacion diaVariacion in this.variacion.Dias)
				{
					diasDevengadosADescontar += calculoNomina.GetDiasEreParcialTrabajado(1, diaVariacion.Fecha.StartOfDay(), diaVariacion.Fecha.EndOfDay(), variacionExpedienteRegulacionEmpleo); ;
				}
			}

			calculoNomina.DescontarDiasDevengados(diasDevengadosADescontar);

			var horasDevengadasADescontar = calculoNomina.ObtenerHorasBajaTrabajadas(this.variacion);

			// Vacation-taken periods reduce accrued hours but discount zero contributed hours.
			var horasCotizadasADescontar = this.variacion.Tipo != TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo ? horasDevengadasADescontar : 0;

			calculoNomina.DescontarHorasDevengadas(horasDevengadasADescontar);
			calculoNomina.DescontarHorasCotizadas(horasCotizadasADescontar);

			var datosCalendarios = calculoNomina.Centro.DatosCalendarios;
			// Each check uses the first calendar whose Ejercicio equals the year of FechaInicio,
			// so days falling in another year are still judged against that same calendar.
			if (this.variacion.HasFestivos(datosCalendarios.Where(c => c.Ejercicio == calculoNomina.FechaInicio.Year).FirstOrDefault()))
			{
				calculoNomina.AnyadirFestivosDeBaja(this.variacion.TotalFestivos(datosCalendarios.Where(c => c.Ejercicio == calculoNomina.FechaInicio.Year).FirstOrDefault()));
			}

			if (this.variacion.HasSabados)
			{
				calculoNomina.AnyadirSabadosDeBaja(this.variacion.NumSabados, this.variacion.TotalSabadosFestivos(datosCalendarios.Where(c => c.Ejercicio == calculoNomina.FechaInicio.Year).FirstOrDefault()));
			}

			if (this.variacion.HasDomingos)
			{
				calculoNomina.AnyadirDomingosDeBaja(this.variacion.NumDomingos, this.variacion.TotalDomingosFestivos(datosCalendarios.Where(c => c.Ejercicio == calculoNomina.FechaInicio.Year).FirstOrDefault()));
			}
		}
	}
}
