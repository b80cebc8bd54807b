/*
 * Computes the PPE reduction of the employer contribution for one payroll calculation and wraps it
 * as a payroll bonus. Aplica limits the work to Nomina salaries that apply common contingencies.
 * CalcularReduccionPlanPension walks the active periods inside the plan's date window, sums a
 * capped reduction per period, then caps the total by two limits. It also skips the bonus when the
 * payroll already holds an equal or larger PPE reduction. CrearBonificacionReduccionPPE builds the
 * bonus with a single 100% line tied to the employer BCC contribution concept.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PlanPensionCalculators
{
	public class PlanPensionCalculator : IPlanPensionCalculator
	{
		/// <summary>
		/// The worker's plan supplies the start and end dates that bound which periods get a
		/// reduction.
		/// </summary>
		public PlanPensionTrabajador PlanPensionTrabajador { get; set; }

		public PlanPensionCalculator(PlanPensionTrabajador planPension)
		{
			this.PlanPensionTrabajador = planPension;
		}

		#region IPlanPensionCalculator Members

		/// <summary>
		/// Any Sueldo that is not a Nomina gives false without checking contingencies.
		/// </summary>
		public bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
		{
			if (sueldo is Nomina && calculoNominaBase.AplicaContingenciasComunes())
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns null when the payroll or its tramos are missing, when the summed reduction is
		/// not positive, or when existing PPE reductions already cover it. It does not add the new
		/// bonus to the payroll itself.
		/// </summary>
		public BonificacionNomina CalcularReduccionPlanPension(CalculoNominaBase calculoNominaBase)
		{
			BonificacionNomina reduccionPPE = null;
			var grupoTarifaCon8 = calculoNominaBase.Tarifa.ObtenerLimiteDelGrupo(8);
			// Both percentages are stored as whole percents and divided by 100 to become factors,
			// so 20 becomes 0.20.
			var pafContingenciasGeneralesEmpresa = calculoNominaBase.PorcentajesCotizacion.ContingenciasComunesEmpresa / 100;
			var porcentajeContingenciasComunesEmpresa = calculoNominaBase.PorcentajeContingenciasComunesEmpresa / 100;

			decimal importeLimiteReduccionATiempoCompleto = (calculoNominaBase.BCCPPENormalizada * porcentajeContingenciasComunesEmpresa).Redondear();

			// Second cap: the tariff group 8 daily minimum times 13, times the general
			// contingencies factor, then times the common factor, rounding at each step; 50 × 13 =
			// 650, × 0.20 = 130, × 0.10 = 13.
			decimal importeLimiteReduccionCompletoCalculado = ((grupoTarifaCon8.MinimoDia.Safe() * 13 * pafContingenciasGeneralesEmpresa).Redondear() * porcentajeContingenciasComunesEmpresa).Redondear();

			decimal reduccionTotal = 0;
			if (calculoNominaBase.Nomina != null && calculoNominaBase.Nomina.Tramos != null)
			{
				DateTime fechaInicio = PlanPensionTrabajador.EvaluarPeriodoInicialPlanPension(calculoNominaBase);
				DateTime fechaFin = PlanPensionTrabajador.EvaluarPeriodoFinalPlanPension(calculoNominaBase);

				foreach (var tramo in calculoNominaBase.Nomina.GetTramosAlta(fechaInicio, fechaFin))
				{
					var cuotaBonificadaTramoAlta = calculoNominaBase.Nomina.GetCuotaBonificadaAlta(tramo.FechaInicio, tramo.FechaFin, ConceptosNominaEnum.AportacionBCCEmpresa, false);
					// Reduction still available in the period: its BCC at the employer rate minus
					// the bonified employer BCC quota already recorded for the same dates.
					var reduccionEnTramo = (tramo.BCC.Safe() * porcentajeContingenciasComunesEmpresa - cuotaBonificadaTramoAlta).Redondear();

					// The ceiling comes from BCC minus BCCSinPPE, and the smaller value wins: BCC
					// 1000, BCCSinPPE 900 and factor 0.25 give 25, while a bonified quota of 240
					// leaves 10, so 10 is added. A negative value also lowers the total.
					var maximaReduccionEnTramo = ((tramo.BCC.Safe() - tramo.BCCSinPPE.Safe()) * porcentajeContingenciasComunesEmpresa).Redondear();

					if (reduccionEnTramo < maximaReduccionEnTramo)
					{
						maximaReduccionEnTramo = reduccionEnTramo;
					}

					reduccionTotal += maximaReduccionEnTramo;
				}

				// The lower of the two caps is applied, so caps of 40 and 13 turn a total of 30
				// into 13.
				if (reduccionTotal > 0)
				{
					if (importeLimiteReduccionATiempoCompleto > importeLimiteReduccionCompletoCalculado)
					{
						importeLimiteReduccionATiempoCompleto = importeLimiteReduccionCompletoCalculado;
					}

					if (reduccionTotal > importeLimiteReduccionATiempoCompleto)
					{
						reduccionTotal = importeLimiteReduccionATiempoCompleto;
					}

					//Si ya tenemos la reducciónPPE asignada no hacemos nada.
					if (calculoNominaBase.Nomina.Bonificaciones != null)
					{
						// The amounts of all existing PPE bonuses are summed. If that sum is
						// smaller than the new total, a new bonus is still created for the full
						// total and not for the difference.
						if (calculoNominaBase.Nomina.Bonificaciones.Any(x => x.Codigo == ConceptosNominaEnum.ReduccionPPE.GetIntValue()))
						{
							if (calculoNominaBase.Nomina.Bonificaciones.Where(x => x.Codigo == ConceptosNominaEnum.ReduccionPPE.GetIntValue()).Sum(x => x.Importe) >= reduccionTotal)
							{
								return reduccionPPE;
							}
						}
					}
					reduccionPPE = CrearBonificacionReduccionPPE(calculoNominaBase, reduccionTotal);
				}
			}

			return reduccionPPE;
		}

		/// <summary>
		/// A temporary worker bonus supplies the description, the code and, for this calculation,
		/// the FechaInicio and FechaFin; only the payroll bonus is returned.
		/// </summary>
		static BonificacionNomina CrearBonificacionReduccionPPE(CalculoNominaBase calculoNominaBase, decimal importeReduccion)
		{
			BonificacionTrabajador bonificacionFicha = TrabajadorFactory.CreateBonificacion();
			bonificacionFicha.WithBonificacionNew(new Bonificacion());

			// Requires DatosContrato and its FechaAlta to be set.
			bonificacionFicha.FechaConcesion = calculoNominaBase.Ficha.DatosContrato.FechaAlta.Value;

			bonificacionFicha.Bonificacion.Descripcion = "Reducción PPE";
			bonificacionFicha.Bonificacion.Codigo = ConceptosNominaEnum.ReduccionPPE.GetIntValue();

			BonificacionNomina bonificacionNomina = NominasFactory.CrearBonificacion(
					1,
					importeReduccion,
					0,
					bonificacionFicha.Bonificacion.Descripcion,
					bonificacionFicha.Bonificacion.Codigo,
					bonificacionFicha.FechaInicio(calculoNominaBase, null),
					bonificacionFicha.FechaFin(calculoNominaBase, null),
					0,
					0,
					0,
					TipoBonificacionEnum.Otra);

			LineaBonificacionNomina linea = NominasFactory.CrearLineaBonificacion();
			linea.Importe = importeReduccion;
			linea.Porcentaje = 100;
			// The line stays without a concept if the payroll has no concept whose code string
			// matches AportacionBCCEmpresa.
			linea.Concepto = calculoNominaBase.Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault();

			bonificacionNomina.AnyadirLineaBonificacion(linea);

			return bonificacionNomina;
		}
		#endregion
	}
}
