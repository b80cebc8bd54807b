/*
 * Works out how much of one garnishment (Embargo) to deduct from a generated payroll (nómina), or
 * from a bonus-payment (paga extra) or settlement (finiquito) receipt. Each public method first
 * calls CalcularTramos. That method subtracts the protected amount from the month's net pay and
 * splits what is left into numbered brackets (tramos), each as wide as the SMI and each with its
 * own percentage. The public method then prorates the summed bracket amounts over the receipt
 * being paid. It caps the result by the pending debt and the receipt's net pay, and returns a
 * DescuentoDeuda that records the last bracket. When another automatic monthly garnishment already
 * has a deduction on the same payroll, CalcularTramos reads that bracket record to continue where
 * it stopped. The smi field and the Tramos list are instance state filled by CalcularTramos and
 * read afterwards by the public methods.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using ResourceProviders = Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

#endregion
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.EmbargoCalculators
{
	/// <summary>
	/// Calculador de importes de embargos automáticos (mensuales a descontar en nómina)
	/// </summary>
	internal class ImporteAutomaticoEmbargoMensualCalculator : IEmbargoCalculator
	{
		#region Constructores

		/// <summary>
		/// Crea una instancia del calculador
		/// </summary>
		/// <param name="embargo">Embargo a calcular</param>
		internal ImporteAutomaticoEmbargoMensualCalculator(Embargo embargo)
		{
			// The garnishment is kept for the whole life of the instance: its pending amount,
			// concept code, family members, housing flag and AfectaPagasExtra are read throughout
			// the calculation.
			Embargo = embargo;
			// Starting with an empty, non-null list makes TramosCalculados true from construction,
			// and AnyadirTramo appends to this same list.
			Tramos = new List<TramoEmbargo>();
		}

		#endregion Constructores

		#region Propiedades de acceso a campos

		/// <summary>
		/// Embargo cuyo importe se quiere calcular
		/// </summary>
		private Embargo Embargo { get; set; }

		/// <summary>
		/// SMI de cálculo
		/// </summary>
		private decimal smi;

		/// <summary>
		/// Tramos de Embargo utilizados para el cálculo
		/// </summary>
		internal IList<TramoEmbargo> Tramos { get; set; }

		/// <summary>
		/// Indica si se han calculado los tramos
		/// </summary>
		internal bool TramosCalculados
		{
			// This is true whenever the list exists, even if it is empty; an empty list is handled
			// by the public methods, which return null.
			get
			{
				return Tramos != null;
			}
		}

		#endregion Propiedades de acceso a campos

		#region Métodos públicos
		/// <summary>
		/// Returns null when no bracket was produced, for example when net pay does not exceed the
		/// protected amount. The deduction combines a prorated share of the bracket amounts with
		/// the fully garnishable amounts from GetLiquidoEmbargableTotal.
		/// </summary>
		public DescuentoDeuda CalcularDescuento(CalculoNominaBase calculo)
		{
			// The bracket base reads LiquidoPercibir and the salary concepts of the payroll, so
			// the payroll must already be generated.
			if (!calculo.NominaGenerada)
			{
				throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularImporteEmbargarXNominaSinGenera"));
			}

			// Fills Tramos and this.smi, which the steps below read.
			CalcularTramos(calculo);

			if (!TramosCalculados)
			{
				throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoGenerarDescuentoXNoCalculadoTramosEmbargo"));
			}

			// An empty list means CalcularTramos returned early, either because the first bracket
			// had no width or because none of its branches applied.
			if (Tramos.Count > 0)
			{
				// ImporteAEmbargar is a TramoEmbargo member; the sum covers every bracket in the
				// list.
				decimal importeEmbargable = Tramos.Sum(x => x.ImporteAEmbargar);
				decimal liquidoNomina = GetLiquidoNomina(calculo);
				decimal liquidoSueldos = GetLiquidoSueldos(calculo);
				decimal liquidoEmbargableConceptoEmbargoTotalNomina = GetLiquidoEmbargableTotal(calculo);

                decimal importeEmbargableCalculado = 0;

                if (liquidoSueldos != 0) {
                    // This is the share for this payroll: the month's garnishable amount, less
                    // what this garnishment already took in earlier payrolls of the month,
                    // prorated by this payroll's net over all net pay. For example, with net 1500,
                    // all net 2000, brackets 400 and 0 taken earlier, the result is 1500*400/2000
                    // = 300. When all net pay is zero the share stays 0, which also avoids
                    // dividing by zero.
                    importeEmbargableCalculado = (liquidoNomina * (importeEmbargable - GetImporteEmbargoNominasAnteriores(calculo))) / liquidoSueldos;
                }

				// The caps apply in this order: first the pending debt, then this payroll's net
				// pay. A negative result only reaches zero through the else branch, because
				// GetLiquidoNomina never returns a negative value.
				if (importeEmbargableCalculado > Embargo.ImportePendiente)
				{
					importeEmbargableCalculado = Embargo.ImportePendiente;
				}

				if (importeEmbargableCalculado > liquidoNomina)
				{
					importeEmbargableCalculado = liquidoNomina;
                }
                else if (importeEmbargable < 0 || importeEmbargableCalculado < 0)
                {
                    importeEmbargableCalculado = 0;
                    importeEmbargable = 0;
                }

                // Fully garnishable amounts are added after the caps. GetLiquidoNomina subtracted
                // them from the net pay used in the proration, so they are not counted twice.
                importeEmbargableCalculado += liquidoEmbargableConceptoEmbargoTotalNomina;

                decimal importeDescontadoPagasExtrasCalculadas = GetImporteDescontadoPagasExtrasCalculadas(calculo);
                // Bonus payments already calculated for this garnishment count against the debt.
                // For example, with 1000 pending and 200 already taken from a bonus payment, the
                // deduction is held to 800.
                if(importeEmbargableCalculado > (Embargo.ImportePendiente - importeDescontadoPagasExtrasCalculadas)) {
                    importeEmbargableCalculado = Embargo.ImportePendiente - importeDescontadoPagasExtrasCalculadas;
                }

				TramoEmbargo ultimoTramo = Tramos.LastOrDefault();
				// Recording the last bracket number, its remainder and the SMI lets a later
				// automatic monthly garnishment on the same payroll continue the bracket sequence
				// in CalcularTramos.
				DescuentoDeuda descuentoDeuda = DeudasFactory.CrearDescuento(importeEmbargableCalculado);
				if (ultimoTramo != null)
				{
					descuentoDeuda.UltimoTramo = ultimoTramo.Numero;
					descuentoDeuda.UtlimoResto = ultimoTramo.Resto;
					descuentoDeuda.SMI = this.smi;
				}

				return descuentoDeuda;
			}

			return null;
		}

		/// <summary>
		/// This is the same bracket calculation, but prorated over one bonus-payment or settlement
		/// receipt instead of the payroll. For a settlement, the net indemnity is added in full on
		/// top of the prorated share.
		/// </summary>
		public DescuentoDeuda CalcularDescuentoEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculo)
		{
			if (!calculo.NominaGenerada)
			{
				throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularImporteEmbargarXNominaSinGenera"));
			}

			CalcularTramos(calculo, recibo);

			if (!TramosCalculados)
			{
				throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoGenerarDescuentoXNoCalculadoTramosEmbargo"));
			}

			if (Tramos.Count > 0 && this.Embargo != null && this.Embargo.Descuentos != null)
			{
				decimal importeEmbargable = Tramos.Sum(x => x.ImporteAEmbargar);
				// Deductions of this garnishment with Id 0 and a positive amount are added to the
				// pending debt when capping the bracket total.
				decimal importeIndemnizacionEmbargada = this.Embargo.Descuentos.Where(x => x.Id == 0 && x.Importe > 0).Sum(x => x.Importe);

				// For example, with 300 pending, 100 from such deductions and brackets summing
				// 500, the bracket total is cut to 400.
				if (importeEmbargable > (Embargo.ImportePendiente + importeIndemnizacionEmbargada)) {
					importeEmbargable = Embargo.ImportePendiente + importeIndemnizacionEmbargada;
				}

				decimal liquidoSueldos = GetLiquidoSueldos(calculo);
				decimal liquidoSueldosCalculadosEnPagaExtraPendienteDescuentoActual = 0;
				decimal indemnizacionLiquida = 0;

				// Only the receipt's own net pay is prorated. For a settlement, the indemnity is
				// kept apart: GetLiquidoReciboFiniquito leaves it out, and it is added back in
				// full below.
				if (recibo is ReciboPagaExtra) {
					liquidoSueldosCalculadosEnPagaExtraPendienteDescuentoActual = GetLiquidoPagaExtra(recibo as ReciboPagaExtra);
				}               
                else if (recibo is ReciboFiniquito) {
                    // The indemnity is reduced by any deductions already on the settlement
                    // receipt, so other debts that took part of it leave less for this one.
                    liquidoSueldosCalculadosEnPagaExtraPendienteDescuentoActual = GetLiquidoReciboFiniquito(calculo);
                    indemnizacionLiquida = GetIndemnizacionLiquida(calculo);
                    if(calculo.Nomina.ReciboFiniquito.Descuentos != null) {
                        indemnizacionLiquida -= calculo.Nomina.ReciboFiniquito.Descuentos.Sum(x => x.Importe);
                    }
                }

                decimal importeEmbargableCalculado = 0;

                if (liquidoSueldos != 0) {
                    // For example, with a receipt net of 800, all net pay 2000, brackets 500 and
                    // 100 taken earlier, the share is 800*400/2000 = 160. A negative share becomes
                    // 0.
                    importeEmbargableCalculado = (liquidoSueldosCalculadosEnPagaExtraPendienteDescuentoActual * (importeEmbargable - GetImporteEmbargoNominasAnteriores(calculo))) / liquidoSueldos;
                    if(importeEmbargableCalculado < 0) {
                        importeEmbargableCalculado = 0;
                    }
				}

				// The share can never exceed the receipt's own net pay.
				if (importeEmbargableCalculado > liquidoSueldosCalculadosEnPagaExtraPendienteDescuentoActual)
				{
					importeEmbargableCalculado = liquidoSueldosCalculadosEnPagaExtraPendienteDescuentoActual;
				}

				// The indemnity is added after the receipt cap, so only the pending-debt check
				// below limits it.
				importeEmbargableCalculado += indemnizacionLiquida;

				// In this method the only debt cap on the final amount is ImportePendiente; bonus
				// payments already discounted are not subtracted here.
				if (importeEmbargableCalculado > Embargo.ImportePendiente)
				{
					importeEmbargableCalculado = Embargo.ImportePendiente;
				}

				TramoEmbargo ultimoTramo = Tramos.LastOrDefault();
				DescuentoDeuda descuentoDeuda = DeudasFactory.CrearDescuento(importeEmbargableCalculado);
				if (ultimoTramo != null)
				{
					descuentoDeuda.UltimoTramo = ultimoTramo.Numero;
					descuentoDeuda.UtlimoResto = ultimoTramo.Resto;
					descuentoDeuda.SMI = this.smi;
				}

				return descuentoDeuda;
			}

			return null;
		}

		#endregion Métodos públicos

		#region Métodos privados

        /// <summary>
        /// This is the current period's total net base: payroll, the undistributed bonus payments
        /// that count, and the settlement. Each part is already floored at zero.
        /// </summary>
        private decimal GetLiquidoSueldos(CalculoNominaBase calculo)
		{
			decimal liquidoNomina = GetLiquidoNomina(calculo);
			decimal liquidoPagasExtra = GetLiquidoPagasExtras(calculo);
			decimal liquidoFiniquito = GetLiquidoReciboFiniquito(calculo);

			return (liquidoNomina + liquidoPagasExtra + liquidoFiniquito);
		}

		/// <summary>
		/// Rebuilds the net pay of the other payrolls of the month, those whose FechaInicio differs
		/// from this calculation, together with their settlement receipts. This lets the brackets
		/// in CalcularTramos apply to the month as a whole.
		/// </summary>
		private decimal GetLiquidoNominasAnteriores(CalculoNominaBase calculo)
		{
			// The EmbargoIRPF and EmbargoMuface deductions of the earlier payrolls are added back
			// to their net pay.
			decimal cnaConceptosPropios = calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio).SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == ConceptosNominaEnum.EmbargoIRPF.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.EmbargoMuface.GetIntValue().ToString()).Sum(x => x.Deduccion);
			cnaConceptosPropios += calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio && x.HasFiniquito).Select(x => x.ReciboFiniquito).SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == ConceptosNominaEnum.EmbargoIRPF.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.EmbargoMuface.GetIntValue().ToString()).Sum(x => x.Deduccion);

			decimal importeEmbargoNominasAnteriores = GetImporteEmbargoNominasAnteriores(calculo);

			// Net pay of the earlier payrolls and their settlements, plus the deductions added
			// back, plus this garnishment's own earlier deductions. A total below zero is floored
			// to 0.
			decimal importeNominasNoBrutoEmbargablePDTE = calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio).Sum(x => x.LiquidoPercibir) + calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio && x.HasFiniquito).Select(x => x.ReciboFiniquito).ToList().Sum(x => x.LiquidoPercibir) + cnaConceptosPropios + importeEmbargoNominasAnteriores;


			importeNominasNoBrutoEmbargablePDTE = importeNominasNoBrutoEmbargablePDTE < 0 ? 0 : importeNominasNoBrutoEmbargablePDTE;

			return importeNominasNoBrutoEmbargablePDTE;
		}

		/// <summary>
		/// Sums this garnishment's concept deductions in the month's other payrolls and their
		/// settlement receipts. The sum is 0 when the garnishment or its concept is null.
		/// </summary>
		private decimal GetImporteEmbargoNominasAnteriores(CalculoNominaBase calculo)
		{
            // Concepts are matched by comparing the concept code string with the garnishment
            // concept's Codigo converted to text.
            decimal importeEmbargoNominasAnteriores = calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio).SelectMany(x => x.ConceptosSalariales).Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString()).Sum(x => x.Deduccion);
            importeEmbargoNominasAnteriores += calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio && x.HasFiniquito).Select(x => x.ReciboFiniquito).ToList().SelectMany(x => x.ConceptosSalariales).Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString()).Sum(x => x.Deduccion);
			return importeEmbargoNominasAnteriores;
		}

        /// <summary>
        /// Sums the deductions linked to this garnishment, matched by Deuda.Id, across the bonus
        /// payments already calculated. It returns 0 when there are none.
        /// </summary>
        private decimal GetImporteDescontadoPagasExtrasCalculadas(CalculoNominaBase calculo)
        {
            decimal importeDescontadoPagasExtrasCalculadas = 0;

            if (calculo.PagasExtrasCalculadas != null && calculo.PagasExtrasCalculadas.Count > 0)
            {

                IList<DescuentoDeuda> descuentosPagaExtra = calculo.PagasExtrasCalculadas.Where(x => x.Descuentos != null).SelectMany(x => x.Descuentos).ToList();
                if (descuentosPagaExtra != null && descuentosPagaExtra.Count > 0)
                {

                    importeDescontadoPagasExtrasCalculadas  = descuentosPagaExtra.Where(x => x.Deuda != null && x.Deuda.Id == this.Embargo.Id).Sum(x => x.Importe);
                }
            }
            return importeDescontadoPagasExtrasCalculadas;
        }

		/// <summary>
		/// Net payroll pay used for proration. Known deductions are added back to LiquidoPercibir,
		/// and the fully garnishable amount is taken out, floored at zero.
		/// </summary>
		private decimal GetLiquidoNomina(CalculoNominaBase calculo)
		{
			// EmbargoIRPF and EmbargoMuface deductions, added back to the payroll's net pay.
			decimal conceptosNominaConceptosPropios = calculo.Nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.EmbargoIRPF.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.EmbargoMuface.GetIntValue().ToString()).Sum(x => x.Deduccion);
			decimal conceptosNominaOtrasDeducciones = calculo.Nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.EmbargoMUGECO.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadAltoCargo.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadAltoCargoPDI.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadAltoCargoJAS.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralFuncionarios.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralFuncionarios2005.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadOtrosFuncionarios.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadOtrosFuncionariosPDI.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadOtrosFuncionariosJAS.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporada.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporadaPDI.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporadaJAS.GetIntValue().ToString()
																																	|| x.Codigo == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadNuclReg.GetIntValue().ToString()).Sum(x => x.Deduccion);

			decimal conceptosNominaConceptosPropiosIRPF = calculo.Nomina.ConceptosSalariales.Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString()).Sum(x => x.Deduccion);
			// When this garnishment's concept is one of the codes in the list above, its deduction
			// is already in conceptosNominaOtrasDeducciones. Zeroing it here keeps it from being
			// added twice.
			if (this.Embargo != null && this.Embargo.Concepto != null)
			{
				if (this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.EmbargoMUGECO.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadAltoCargo.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadAltoCargoPDI.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadAltoCargoJAS.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralFuncionarios.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralFuncionarios2005.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadOtrosFuncionarios.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadOtrosFuncionariosPDI.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadOtrosFuncionariosJAS.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporada.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporadaPDI.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporadaJAS.GetIntValue().ToString()
					|| this.Embargo.Concepto.Codigo.ToString() == ConceptosNominaEnum.ImportaPactadoDescontarNominaMutualidadNuclReg.GetIntValue().ToString())
				{
					conceptosNominaConceptosPropiosIRPF = 0;
				}
			}

			decimal liquidoEmbargableConceptoEmbargoTotalNomina = GetLiquidoEmbargableTotal(calculo);
			// Subtracting the fully garnishable amount keeps it out of the prorated share;
			// CalcularDescuento adds it back afterwards.
			decimal liquidoNomina = calculo.Nomina.LiquidoPercibir + conceptosNominaConceptosPropios + conceptosNominaConceptosPropiosIRPF + conceptosNominaOtrasDeducciones - liquidoEmbargableConceptoEmbargoTotalNomina;

			liquidoNomina = liquidoNomina < 0 ? 0 : liquidoNomina;
			return liquidoNomina;
		}

		/// <summary>
		/// Bonus payments count only when the garnishment affects them, the calculation has
		/// undistributed payments paid in this period, and there is no settlement.
		/// </summary>
		private decimal GetLiquidoPagasExtras(CalculoNominaBase calculo)
		{
			decimal importePagaExtra = 0;
			if (Embargo.AfectaPagasExtra && calculo.CalculoPagasExtra != null && calculo.CalculoPagasExtra.TienePagasNoDistribuidas && !calculo.HasFiniquito)
			{
				// Payments without a PagaExtra are skipped, and the rest are taken in the order of
				// their start date.
				foreach (var pagaExtraNoDistribuida in calculo.CalculoPagasExtra.PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo.Where(x=>x.PagaExtra != null).OrderBy(x=>x.PagaExtra.FechaInicioDeLaPaga(calculo, false)))
				{
					ReciboPagaExtra reciboPagaExtra = calculo.Nomina.RecibosPagaExtra.FirstOrDefault(x => x.CodigoPagaExtra == pagaExtraNoDistribuida.PagaExtra.Codigo);
					// A payment counts only if the payroll has a receipt with the same code and
					// the garnishment allows a discount on that payment.
					if (reciboPagaExtra != null && Embargo.AplicaCalcularDescuentoEnPagaExtra(pagaExtraNoDistribuida))
					{
						importePagaExtra += this.GetLiquidoPagaExtra(reciboPagaExtra);
					}
				}
			}
			return importePagaExtra;
		}

		/// <summary>
		/// Adds the receipt's deduction for this garnishment's concept back to LiquidoPercibir, so
		/// that deduction does not shrink its own base. The result is floored at zero.
		/// </summary>
		private decimal GetLiquidoPagaExtra(ReciboPagaExtra recibo)
		{
			decimal importePagaExtra = 0;
			decimal conceptosNominaConceptosPropios = 0;

			conceptosNominaConceptosPropios = recibo.ConceptosSalariales.Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString()).Sum(x => x.Deduccion);

			importePagaExtra = recibo.LiquidoPercibir;
			importePagaExtra += conceptosNominaConceptosPropios;

			importePagaExtra = importePagaExtra < 0 ? 0 : importePagaExtra;

			return importePagaExtra;
		}

		/// <summary>
		/// Returns 0 without a settlement receipt. The indemnity is subtracted here because the
		/// settlement method adds it separately.
		/// </summary>
		private decimal GetLiquidoReciboFiniquito(CalculoNominaBase calculo)
		{
			decimal liquidoReciboFiniquito = 0;
			decimal liquidoReciboFiniquitoConceptosPropios = 0;
			decimal indemnizacionLiquida = 0;

			if (calculo.HasFiniquito && calculo.Nomina != null && calculo.Nomina.ReciboFiniquito != null)
			{
				liquidoReciboFiniquitoConceptosPropios += calculo.Nomina.ReciboFiniquito.ConceptosSalariales.Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString()).Sum(x => x.Deduccion);

				liquidoReciboFiniquito += calculo.Nomina.ReciboFiniquito.LiquidoPercibir;

				indemnizacionLiquida = GetIndemnizacionLiquida(calculo);
			}

			// For example, with a net of 5000, 200 of this garnishment's own deduction and a net
			// indemnity of 3000, the result is 5000 + 200 - 3000 = 2200.
			liquidoReciboFiniquito = liquidoReciboFiniquito + liquidoReciboFiniquitoConceptosPropios - indemnizacionLiquida;

			liquidoReciboFiniquito = liquidoReciboFiniquito < 0 ? 0 : liquidoReciboFiniquito;

			return liquidoReciboFiniquito;
		}

		/// <summary>
		/// The settlement receipt must be non-null; every caller reaches this method only after
		/// checking HasFiniquito or that the receipt is a settlement.
		/// </summary>
		private static decimal GetIndemnizacionLiquida(CalculoNominaBase calculo)
		{
			// Net indemnity starts as the sum of the Devengo of three indemnity concepts.
			decimal indemnizacionLiquida = calculo.Nomina.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.IndemnizacionImporteSalarioSegunObjetivosImporte.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.IndemnizacionImporteLIMEImporte.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.IndemnizacionOtrosConceptosExentos.GetIntValue().ToString()).Sum(x => x.Devengo);

			// The gross base for the extra withholding covers only two of those three concepts.
			decimal indemnizacionBruta = calculo.Nomina.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.IndemnizacionImporteLIMEImporte.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.IndemnizacionOtrosConceptosExentos.GetIntValue().ToString()).Sum(x => x.Devengo);

			ConceptoSalarialNomina porcentajeCoeficienteAdicionalFiniquito = calculo.Nomina.ReciboFiniquito.ConceptosSalariales.FirstOrDefault(x => x.Codigo == ConceptosNominaEnum.CoeficienteAdicionalIRPFFiniquito.GetIntValue().ToString());
			if (porcentajeCoeficienteAdicionalFiniquito != null)
			{
				// For example, with a total of 10000, a gross base of 8000 and a Cantidad of 15,
				// the result is 10000 - 1200 = 8800.
				indemnizacionLiquida = indemnizacionLiquida - (indemnizacionBruta * porcentajeCoeficienteAdicionalFiniquito.Cantidad / 100).Redondear();
			}
			return indemnizacionLiquida;
		}

		/// <summary>
		/// Builds the fully garnishable amount: qualifying concepts net of worker contributions and
		/// withholding, plus the exempt amount, plus the non-exempt amount after deductions.
		/// </summary>
		private static decimal GetLiquidoEmbargableTotal(CalculoNominaBase calculo)
		{
			decimal liquidoEmbargable = 0;

			decimal porcetajeIRPF = calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100;
			decimal porcetajeCC = calculo.TotalPorcentajeCCTrabajador / 100;
			decimal porcetajeDesempleo = calculo.TotalPorcentajeDesempleoTrabajador / 100;
			decimal porcetajeFP = calculo.TotalPorcentajeFormacionProfesionalTrabajador / 100;
			decimal porcetajeFogasa = calculo.TotalPorcentajeFogasaTrabajador / 100;

			// The ToList copy of the concepts is iterated, not the collection itself.
			foreach (ConceptoSalarialNomina c in calculo.Nomina.ConceptosSalariales.ToList())
			{
				string CRA = c.CodigoCRA(calculo.Nomina);

				bool esConceptoDietaOKmIRPF = calculo.Nomina.MarcaDieta(c) || calculo.Nomina.MarcaKilometraje(c);

				// Per-diem (dieta) and mileage concepts pass this test, but the inner check
				// excludes them, so they add nothing to the sum.
				if ((c.Codigo == ConceptosNominaEnum.GratificacionExtraordinaria.GetIntValue().ToString()
					|| CRA == "0042"
					|| CRA == "0043"
					|| CRA == "0044"
					|| CRA == "0045"
					|| CRA == "0046"
					|| CRA == "0047"
					|| CRA == "0048"
					|| CRA == "0049"
					|| CRA == "0050"
					|| CRA == "0062")
					|| esConceptoDietaOKmIRPF)
				{
					decimal importeDeduccionesLegales = 0;

					// For example, with Devengo 1000, a common-contingency rate of 5%, other
					// contributions of 2% and withholding of 10%, each applying, the concept adds
					// 1000 - 50 - 20 - 100 = 830. Each part is rounded separately.
					if (!esConceptoDietaOKmIRPF)
					{
						if (calculo.Nomina.CotizaContigenciasComunes(c, false))
						{
							importeDeduccionesLegales += (c.Devengo * porcetajeCC).Redondear();
						}

						if (calculo.Nomina.CotizaContigenciasProfesionales(c))
						{
							// Unemployment, vocational training and Fogasa rates apply together
							// under the professional-contingencies check.
							importeDeduccionesLegales += (c.Devengo * (porcetajeDesempleo + porcetajeFP + porcetajeFogasa)).Redondear();
						}

						if (calculo.Nomina.TributaIRPF(c))
						{
							importeDeduccionesLegales += (c.Devengo * porcetajeIRPF).Redondear();

						}
						liquidoEmbargable += c.Devengo - importeDeduccionesLegales;
					}
				}

			}

			decimal importeExentoCotizacion = calculo.CalcularImporteExentoCotizacion();
			decimal importeNoExentoCotizacion = calculo.CalcularImporteNoExentoCotizacion();

			// All rates are applied at once to the non-exempt amount, and the combined deduction
			// is rounded a single time.
			decimal importeNoExentoCotizacionDeducido = importeNoExentoCotizacion - (importeNoExentoCotizacion * (porcetajeIRPF + porcetajeCC + porcetajeDesempleo + porcetajeFP + porcetajeFogasa)).Redondear();

			decimal liquidoEmbargableConceptoEmbargoTotalNomina = importeExentoCotizacion + importeNoExentoCotizacionDeducido;

			liquidoEmbargable += liquidoEmbargableConceptoEmbargoTotalNomina;

			return liquidoEmbargable;
		}

		/// <summary>
		/// Realiza el cálculo de los tramos del embargo
		/// </summary>
		/// <param name="calculo">Cálculo sobre el que se hará el cálculo de los tramos</param>
		private void CalcularTramos(CalculoNominaBase calculo, Sueldo sueldo = null)
		{
			// Stores the SMI for the bracket width and for the returned DescuentoDeuda. A value of
			// zero or below stops the calculation, because it would produce no bracket width.
			this.smi = GetSMI(calculo);

			if (this.smi <= 0)
			{
				throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("SMINoMenosIgualCero"));
			}

			// The first bracket is the protected amount: the SMI plus the additions for bonus
			// payments, housing and family members.
			decimal importeInembargable = CalcularImporteInembargable(calculo);
			
			// The base covers this period plus the month's earlier payrolls.
			decimal liquidoNomina = GetLiquidoSueldos(calculo) + GetLiquidoNominasAnteriores(calculo);
			if (calculo.HasCalculoPagasExtra)
			{
				CalculoPagasExtra calculoPagasExtra = calculo.CalculoPagasExtra;
				if (calculoPagasExtra.TienePagasDistribuidas)
				{
					// When the garnishment does not affect bonus payments, the prorated bonus
					// amounts are removed, net of contributions and withholding.
					if (!Embargo.AfectaPagasExtra)
					{
						decimal porcetajeCC = calculo.TotalPorcentajeCCTrabajador / 100;
						decimal porcetajeDesempleo = calculo.TotalPorcentajeDesempleoTrabajador / 100;
						decimal porcetajeFP = calculo.TotalPorcentajeFormacionProfesionalTrabajador / 100;
						decimal porcetajeFogasa = calculo.TotalPorcentajeFogasaTrabajador / 100;
						decimal porcetajeIRPF = calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100;

						decimal totalPorcentaje = porcetajeCC + porcetajeDesempleo + porcetajeFP + porcetajeFogasa + porcetajeIRPF;
						foreach (ImportePagaExtra importePagaExtra in calculoPagasExtra.PagasDistribuidas)
						{
							// This equals subtracting Prorrateado*(1 - total rate). For example,
							// with 200 prorated at a total rate of 20%, 160 is removed.
							liquidoNomina = liquidoNomina - importePagaExtra.ImporteProrrateado + importePagaExtra.ImporteProrrateado * totalPorcentaje;
						}
					}
				}
			}

			// A negative value means net pay does not reach the protected amount, and the bracket
			// chain stops after bracket 1.
			decimal restoTramo = liquidoNomina - importeInembargable;
			int numeroTramo = 1;
			decimal porcentajeTramo = 0;

			IList<DescuentoDeuda> descuentosEmbargosTrabajador = null;
			if (calculo.Nomina != null && calculo.Nomina.Descuentos != null)
			{
				// Other automatic monthly garnishments already deducted on this payroll; this
				// garnishment itself is excluded.
				descuentosEmbargosTrabajador = calculo.Nomina.Descuentos.OfType<DescuentoDeuda>().ToList().Where(x => x.Deuda.Id != Embargo.Id && x.Deuda is Embargo && (x.Deuda as Embargo).FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoMensual).ToList();
			}
			if (descuentosEmbargosTrabajador != null && descuentosEmbargosTrabajador != null && descuentosEmbargosTrabajador.Count > 0)
			{
				DescuentoDeuda embargoUltimoDescuento = descuentosEmbargosTrabajador.Last();
				// The last of those deductions still had a remainder, so this garnishment
				// continues from its bracket number instead of starting at 1.
				if (embargoUltimoDescuento != null && embargoUltimoDescuento.UtlimoResto > 0)
				{
					// The new bracket is capped at importeInembargable rather than the SMI, and it
					// takes the number after the recorded last bracket.
					TramoEmbargo tramoEmbargo = CrearSiguienteTramo(embargoUltimoDescuento.UtlimoResto, embargoUltimoDescuento.UltimoTramo, importeInembargable);

					// With no width left, nothing is added; Tramos stays empty and the public
					// methods return null.
					if (tramoEmbargo.Importe <= 0)
					{
						return;
					}

					AnyadirTramo(tramoEmbargo);

					if (tramoEmbargo.Resto < 0)
					{
						return;
					}

					CalcularRestoTramos(tramoEmbargo, smi);
				}
				else if (embargoUltimoDescuento != null && embargoUltimoDescuento.UtlimoResto <= 0 && embargoUltimoDescuento.ImportePendiente == 0)
				{
					// This runs when the earlier garnishment used up its remainder and is fully
					// paid. Its deduction is reversed out of its last bracket to rebuild the
					// remainder available here.
					decimal procentajeUltimoTramoEmbargo = this.ObtenerPorcentajeTramo(embargoUltimoDescuento.UltimoTramo) / 100;

					if (procentajeUltimoTramoEmbargo > 0)
					{
						// For example, with a base of 2000, an earlier deduction of 150, a
						// protected amount of 1000 and a rate of 0.3, the result is ((1150*0.3) -
						// 150)/0.3 = 650.
						restoTramo = (((liquidoNomina + embargoUltimoDescuento.Importe - importeInembargable) * procentajeUltimoTramoEmbargo) - embargoUltimoDescuento.Importe) / procentajeUltimoTramoEmbargo;
					}
					else
					{
						restoTramo = 0;
					}

					// Numbering restarts at bracket 2, with width up to the protected amount.
					TramoEmbargo tramoEmbargo = CrearSiguienteTramo(restoTramo, 1, importeInembargable);

					if (tramoEmbargo.Importe <= 0)
					{
						return;
					}

					AnyadirTramo(tramoEmbargo);

					if (tramoEmbargo.Resto < 0)
					{
						return;
					}

					CalcularRestoTramos(tramoEmbargo, smi);
				}
				else if (sueldo != null && sueldo is ReciboFiniquito)
				{
					// This runs on a settlement receipt when neither case above applies, and only
					// while net indemnity remains after the existing settlement deductions.
					decimal indemnizacionLiquida = GetIndemnizacionLiquida(calculo);
					if(calculo.Nomina.ReciboFiniquito.Descuentos != null) {
						indemnizacionLiquida -= calculo.Nomina.ReciboFiniquito.Descuentos.Sum(x => x.Importe);
					}

					// When nothing is left, no bracket is added and the public method returns
					// null. This also happens when other garnishments exist and none of the three
					// cases applies.
					if (indemnizacionLiquida > 0)
					{
						TramoEmbargo tramoFiniquito = new TramoEmbargo()
						{
							Numero = numeroTramo,
							Importe = importeInembargable,
							Porcentaje = porcentajeTramo,
							Resto = restoTramo
						};

						AnyadirTramo(tramoFiniquito);

						if (tramoFiniquito.Resto < 0)
						{
							return;
						}

						CalcularRestoTramos(tramoFiniquito, smi);
					}
				}
			}
			else
			{
				// No other automatic garnishment exists on this payroll. Bracket 1 holds the
				// protected amount at 0%, and its remainder is what is left of net pay.
				TramoEmbargo tramo = new TramoEmbargo()
				{
					Numero = numeroTramo,
					Importe = importeInembargable,
					Porcentaje = porcentajeTramo,
					Resto = restoTramo
				};

				AnyadirTramo(tramo);

				// A negative remainder leaves only bracket 1, which garnishes nothing.
				if (tramo.Resto < 0)
				{
					return;
				}

				CalcularRestoTramos(tramo, smi);
			}
		}

		/// <summary>
		/// Calcula el importe inembargable de una nómina
		/// </summary>
		/// <param name="calculo">Cálculo de la nómina sobre el que hay que realizar el cálculo (de ser necesario no debe ser nulo)</param>
		private decimal CalcularImporteInembargable(CalculoNominaBase calculo)
		{
			// The cotización percentages supply the SMI and must be present.
			if (calculo == null) throw new ArgumentNullException("calculo");

			if (calculo.PorcentajesCotizacion == null)
			{
				throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularSMIXCalculoNominaSinPorcentajesCotizacion"));
			}

			// This reads the same value that CalcularTramos stored in this.smi.
			decimal smi = GetSMI(calculo);

			decimal importeDietasEmbargables = 0;

			if (calculo.HasCalculoPagasExtra)
			{
				CalculoPagasExtra calculoPagasExtra = calculo.CalculoPagasExtra;
				if (calculoPagasExtra.TienePagasDistribuidas)
				{
					if (Embargo.AfectaPagasExtra)
					{
						foreach (ImportePagaExtra importePagaExtra in calculoPagasExtra.PagasDistribuidas)
						{
							// Only payments flagged InEmbargable, or the per-diem increment codes,
							// add protection, and only when the garnishment affects bonus
							// payments.
							if (importePagaExtra.PagaExtra.InEmbargable || importePagaExtra.PagaExtra.Codigo == ConceptosNominaEnum.IncrementoDietasExentas.GetIntValue().ToString() || importePagaExtra.PagaExtra.Codigo == ConceptosNominaEnum.IncrementoDietasNoExentas.GetIntValue().ToString())
							{
								decimal diasDelPeriodoDeLaPaga = PagaExtraCalculatorFactory.ObtenerCalculador(importePagaExtra.PagaExtra).DiasDelPeriodoDeLaPaga(calculo, false, true);
								if (diasDelPeriodoDeLaPaga > 0)
								{
									// A distributed payment adds the SMI scaled to 30 days of its
									// period. For example, with an SMI of 1000 and 180 days, it
									// adds 166.67. A period of zero days adds nothing.
									importeDietasEmbargables += ((smi / diasDelPeriodoDeLaPaga) * 30);
								}
							}
						}
					}
				}

				if (calculoPagasExtra.TienePagasNoDistribuidas)
				{
					if (Embargo.AfectaPagasExtra)
					{
						foreach (ImportePagaExtra importePagaExtra in calculoPagasExtra.PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo)
						{
							if (importePagaExtra.PagaExtra.InEmbargable || importePagaExtra.PagaExtra.Codigo == ConceptosNominaEnum.IncrementoDietasExentas.GetIntValue().ToString() || importePagaExtra.PagaExtra.Codigo == ConceptosNominaEnum.IncrementoDietasNoExentas.GetIntValue().ToString())
							{
								// Each undistributed payment paid in this period that qualifies
								// adds one full SMI.
								importeDietasEmbargables += smi;
							}
						}
					}
				}
			}

			if (calculo.HasFiniquito && calculo.Nomina != null && calculo.Nomina.ReciboFiniquito != null)
			{
				// Each per-diem increment concept on the settlement receipt adds one SMI.
				importeDietasEmbargables += smi * calculo.Nomina.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.IncrementoDietasExentas.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.IncrementoDietasNoExentas.GetIntValue().ToString()).Count();
			}

			// For example, with an SMI of 1000, a habitual home and 2 family members, the
			// protected amount is 1000 + 500 + 600 = 2100, plus any bonus-payment additions.
			decimal importeViviendaHabitual = Embargo.ViviendaHabitual ? (smi * (decimal)0.5) : 0;
			decimal importeFamiliares = smi * (decimal)0.3 * Embargo.MiembrosNucleoFamiliar;

			return smi + importeDietasEmbargables + importeViviendaHabitual + importeFamiliares;
		}

		/// <summary>
		/// Crea a partir del tramo pasado como parámetro el resto de tramos
		/// </summary>
		/// <param name="tramoInembargable">tramo inembargable a partir del cual se crearán los siguientes</param>
		private void CalcularRestoTramos(TramoEmbargo tramoInembargable, decimal smi)
		{
			// Appends brackets of width smi until the remainder is no longer positive, so the last
			// bracket may be narrower.
			TramoEmbargo tramo = tramoInembargable;

			do
			{
				// For example, with a remainder of 2500 and an SMI of 1000: bracket 2 gets 1000
				// with 1500 left, bracket 3 gets 1000 with 500 left, and bracket 4 gets 500 with
				// -500 left, which stops the loop. A remainder of exactly 0 also stops it.
				TramoEmbargo siguienteTramo = CrearSiguienteTramo(tramo.Resto, tramo.Numero, smi);

				AnyadirTramo(siguienteTramo);
				tramo = siguienteTramo;
			} while (tramo.Resto > 0);
		}

		/// <summary>
		/// Crea el siguiente tramo a partir del tramo anterior
		/// </summary>
		/// <param name="restoAnterior">Resto del tramo anterior a partir del cual se creará el siguiente</param>
		/// <param name="numeroAnterior">Número del tramo anterior</param>
		/// <param name="smi">SMI que se tendrá en cuenta para crear el tramo</param>
		/// <returns>Tramo siguiente al tramo anterior</returns>
		private TramoEmbargo CrearSiguienteTramo(decimal restoAnterior, int numeroAnterior, decimal smi)
		{
			decimal importe = smi;

			// When the remainder falls below zero, the bracket takes only what was left. The
			// negative remainder is kept, and it is the stop signal for the callers.
			decimal resto = restoAnterior - smi;
			if (resto < 0)
			{
				importe = restoAnterior;
			}

			int numero = numeroAnterior + 1;
			// The bracket number is one more than the previous bracket's number.
			decimal porcentaje = ObtenerPorcentajeTramo(numero);

			return new TramoEmbargo()
			{
				Numero = numero,
				Importe = importe,
				Porcentaje = porcentaje,
				Resto = resto
			};
		}

		/// <summary>
		/// Obtiene el porcentaje del tramo
		/// </summary>
		/// <param name="numero">Número del tramo</param>
		/// <returns>Porcentaje del tramo</returns>
		private decimal ObtenerPorcentajeTramo(int numero)
		{
			// The rates rise with the bracket number: 0, 30, 50, 60 and 75, then 90 for every
			// bracket above 5.
			if (numero == 1)
			{
				return 0;
			}

			if (numero == 2)
			{
				return 30;
			}

			if (numero == 3)
			{
				return 50;
			}

			if (numero == 4)
			{
				return 60;
			}

			if (numero == 5)
			{
				return 75;
			}

			if (numero > 5)
			{
				return 90;
			}

			// This is reached only for bracket numbers of zero or below.
			throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabelWithColon("NoEncuentraPorcentajeEmbargoTramo") + " " + numero.ToString());
		}

		/// <summary>
		/// Añade un tramo a la lista de tramos
		/// </summary>
		/// <param name="tramo">Tramo a añadir</param>
		private void AnyadirTramo(TramoEmbargo tramo)
		{
			if (tramo == null)
			{
				throw new ArgumentNullException("tramo");
			}

			// Recreates the list if Tramos was set to null through its internal setter.
			if (Tramos == null)
			{
				Tramos = new List<TramoEmbargo>();
			}

			Tramos.Add(tramo);
		}

		#endregion Métodos privados

		/// <summary>
		/// Obtiene el SMI a aplicar al cálculo de la nómina
		/// </summary>
		/// <param name="calculo">Cálculo de la nómina</param>
		/// <returns>SMI correcto</returns>
		internal virtual decimal GetSMI(CalculoNominaBase calculo)
		{
			// Both CalcularTramos and CalcularImporteInembargable read the SMI here. Because the
			// method is virtual, a derived class can override it, and any override changes both
			// the bracket width and the protected amount.
			return calculo.PorcentajesCotizacion.ImporteSMI;
		}
	}
}
