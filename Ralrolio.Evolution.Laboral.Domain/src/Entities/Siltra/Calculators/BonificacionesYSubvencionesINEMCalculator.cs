/*
 * Totals an amount from payroll-linked bonus records (BonificacionNomina) of payslips, arrears and
 * settlement receipts. It counts only bonuses of type Formacion, FormacionDistancia or Tutoria, or
 * whose Codigo belongs to a master Bonificacion with one of a fixed set of ClaveDeduccion values.
 * CalcularImporte builds that code filter once and adds the totals for Nominas, Finiquitos and
 * Atrasos. Payslips and arrears go through GetCuota, which recomputes the total bonus by bonus
 * when TipoDCL is E1 or E4. For these it keeps either the non-exempted or the exempted part, both
 * derived from overlapping exempted bonuses of the same Sueldo and prorated by bonified days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
	/// <summary>
	/// Uses RepositoryFactory, Nominas, Atrasos, Finiquitos and TipoDCL, which this class reads but
	/// does not declare, so they come from ImporteDesglosadoCalculator.
	/// </summary>
	public class BonificacionesYSubvencionesINEMCalculator : ImporteDesglosadoCalculator
	{
	    /// <summary>
	    /// Forwards its arguments to the base constructor, passing null in the two positions
	    /// between finiquitos and tipoDCL.
	    /// </summary>
	    public BonificacionesYSubvencionesINEMCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, TipoDCLRLCEnum? tipoDCL) : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, tipoDCL)
		{
		}
		#region Public methods
		/// <summary>
		/// This calculator reports no base; only CalcularImporte yields a value.
		/// </summary>
		public override decimal CalcularBase()
		{
			return 0;
		}

		public override decimal CalcularImporte()
		{
		    decimal result = 0;
            // The whole Bonificacion master query is kept because GetCuota later looks up each
            // payroll bonus by Codigo in it.
            IQueryable<Bonificacion> bonificacionesList = RepositoryFactory.GetAll<Bonificacion>();
            // Deferred query of master codes whose ClaveDeduccion is in the fixed list; it is not
            // executed here but only when the filters that use it through Contains are enumerated.
            IQueryable<int> codigoBonificaciones = bonificacionesList.Where(x => x.ClaveDeduccion == "07" || x.ClaveDeduccion == "13" || x.ClaveDeduccion == "16" || x.ClaveDeduccion == "20" || x.ClaveDeduccion == "22" || x.ClaveDeduccion == "23" || x.ClaveDeduccion == "25" || x.ClaveDeduccion == "528").Select(x => x.Codigo);

			// Nominas sets result as the first contribution, while Finiquitos and Atrasos add to
			// it; Count() runs each query, so an empty set skips its work.
			if (Nominas != null && Nominas.Count() > 0)
			{
			    result = GetCuota(bonificacionesList, codigoBonificaciones, Nominas);
			}

		    if (Finiquitos != null && Finiquitos.Count() > 0)
		    {
                // Settlement receipts are summed directly instead of through GetCuota, so the
                // E1/E4 recalculation never applies to them.
                IQueryable<BonificacionNomina> bonificaciones = Finiquitos.SelectMany(n => 
                        n.Bonificaciones.Where(c => 
                            c.Tipo == TipoBonificacionEnum.Formacion ||
                            c.Tipo == TipoBonificacionEnum.FormacionDistancia ||
                            c.Tipo == TipoBonificacionEnum.Tutoria ||
                            codigoBonificaciones.Contains(c.Codigo)));
		        // Example: two receipts carrying matching bonuses of 12.50 and 7.50 add 20 to
		        // result.
		        if (bonificaciones != null && bonificaciones.Count() > 0)
		        {
                    result += bonificaciones.Select(c => c.Importe).Sum();
		        }
		    }

		    // Arrears take the same GetCuota path as payslips, so E1/E4 adjustments apply to them
		    // too.
		    if (Atrasos != null && Atrasos.Count() > 0)
		    {
		        result += GetCuota(bonificacionesList, codigoBonificaciones, Atrasos);
		    }

			return result;
		}
		#endregion

		#region Private methods
	    /// <summary>
	    /// Returns the plain sum of matching bonus amounts across sueldos, or a per-bonus
	    /// recomputation for TipoDCL E1/E4; the Sueldo constraint lets both the Nomina and Atraso
	    /// queries share this code.
	    /// </summary>
	    private decimal GetCuota<TSueldo>(IQueryable<Bonificacion> bonificacionesList, IQueryable<int> codigoBonificaciones, IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
	    {
	        decimal result = 0;
            IQueryable<BonificacionNomina> bonificaciones = sueldos.SelectMany(n => n.Bonificaciones.Where(c => c.Tipo == TipoBonificacionEnum.Formacion || c.Tipo == TipoBonificacionEnum.FormacionDistancia || c.Tipo == TipoBonificacionEnum.Tutoria || codigoBonificaciones.Contains(c.Codigo)));
	        if (bonificaciones != null && bonificaciones.Count() > 0)
	        {
	            // This sum stands when TipoDCL is null or any value other than E1 and E4.
	            result = bonificaciones.Select(c => c.Importe).Sum();
                
                /*Si es un DCL 3M se calcula respecto a su importe SIN exoneración*/
                if (TipoDCL.HasValue)
                {
                    if (TipoDCL.Value == TipoDCLRLCEnum.E1 || TipoDCL.Value == TipoDCLRLCEnum.E4)
                    {
                        // The plain sum is discarded and rebuilt per sueldo so every bonus can be
                        // paired with its own Sueldo for the exemption logic.
                        result = 0;
                        foreach (var item in sueldos)
                        {
                            Sueldo sueldo = (Sueldo)item;
                            // Same filter as the aggregate query, applied in memory to one
                            // sueldo's Bonificaciones list.
                            bonificaciones = sueldo.Bonificaciones.Where(c => c.Tipo == TipoBonificacionEnum.Formacion || c.Tipo == TipoBonificacionEnum.FormacionDistancia || c.Tipo == TipoBonificacionEnum.Tutoria || codigoBonificaciones.Contains(c.Codigo)).AsQueryable();
                            foreach (var bonificacionNomina in bonificaciones)
                            {
                                // Bonuses whose Codigo has no master record are skipped and
                                // contribute nothing here, even though they were in the plain sum.
                                Bonificacion bonificacion = bonificacionesList.Where(x => x.Codigo == bonificacionNomina.Codigo).FirstOrDefault();
                                if (bonificacion != null)
                                {
                                    // E1 adds Importe minus its exempted part, E4 adds only the
                                    // exempted part; Importe 100 with 30 exempted gives 70 under
                                    // E1 and 30 under E4.
                                    if (TipoDCL.Value == TipoDCLRLCEnum.E1)
                                    {
                                        /*Tarjeta E1 se totaliza importe exonerado del art. 85.5LGSS*/
                                        result += bonificacionNomina.Importe - this.GetImporteExoneradoBonificacion(sueldo, bonificacionNomina, bonificacion);
                                    }
                                    else if (TipoDCL.Value == TipoDCLRLCEnum.E4)
                                    {
                                        /*Tarjeta E4 se totaliza importe que sí se ha exonerado*/
                                        decimal importeExonerado = 0;
                                        importeExonerado = GetImporteExoneradoBonificacion(sueldo, bonificacionNomina, bonificacion);
                                        result += importeExonerado;
                                    }
                                }
                            }
                        }
                    }
                }
            }
	        return result;
	    }

	    /// <summary>
	    /// Derives the exempted portion of one bonus; with no PorcentajeImporte it is zero.
	    /// </summary>
	    private decimal GetImporteExoneradoBonificacion(Sueldo sueldo, BonificacionNomina bonificacionNomina, Bonificacion bonificacion)
	    {
	        decimal result = 0;
	        if (bonificacion.PorcentajeImporte != null)
	        {
	            // For codes FM and FD the exempted part is Importe minus the non-exempted amount;
	            // since the helper returns 0 for a bonus with ExoneracionCuotas, such a bonus
	            // counts as fully exempted.
	            if (bonificacion.PorcentajeImporte.Codigo == "FM" || bonificacion.PorcentajeImporte.Codigo == "FD")
	            {
	                decimal importeBonificacionNoExonerado = ImporteBonificacionNoExonerada(bonificacionNomina, sueldo.Bonificaciones);
	                result += bonificacionNomina.Importe - importeBonificacionNoExonerado;
	            }
	            else
	            {
	                // With no Lineas the result stays 0.
	                if (bonificacionNomina.Lineas != null)
	                {
	                    // Sums line amounts for BajaERE days, plus BajaIT days only when
	                    // EsPagoDirecto holds for the sueldo's Tramos over the bonus period.
	                    decimal modifImporte = (from x in bonificacionNomina.Lineas.ToList() where x.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaERE || (x.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaIT && EsPagoDirecto(sueldo.Tramos, bonificacionNomina.Inicio, bonificacionNomina.Fin)) select x.Importe).Sum();
	                    // When such lines exist on an exempted bonus, the helper returns 0 and
	                    // result is modifImporte; otherwise the value comes from the helper in
	                    // noExoneracionCuotas mode, which matches line by line.
	                    if (modifImporte > 0 && bonificacionNomina.ExoneracionCuotas)
	                    {
	                        result += modifImporte - this.ImporteBonificacionNoExonerada(bonificacionNomina, sueldo.Bonificaciones);
	                    }
	                    else
	                    {
	                        result = result + this.ImporteBonificacionNoExonerada(bonificacionNomina, sueldo.Bonificaciones, true);
	                    }
	                }
    	        }
            }
	        return result;
	    }

		/// <summary>
		/// Computes how much of a non-exempted bonus is offset by exempted bonuses of the same
		/// sueldo whose Inicio–Fin ranges overlap it; an exempted bonus yields 0.
		/// </summary>
		private decimal ImporteBonificacionNoExonerada(BonificacionNomina bonificacionNomina, IList<BonificacionNomina> bonificaciones, bool noExoneracionCuotas = false)
		{
			decimal result = 0;
		    if (!bonificacionNomina.ExoneracionCuotas)
		    {
		        // The four Between tests catch every overlap: either end of one range inside the
		        // other, which also covers full containment in both directions.
		        IList<BonificacionNomina> bonificacionesExoneradasCoincidentes = (from x in bonificaciones.ToList() where x.ExoneracionCuotas && (bonificacionNomina.Inicio.Between(x.Inicio, x.Fin) || bonificacionNomina.Fin.Between(x.Inicio, x.Fin) || x.Inicio.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin) || x.Fin.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin)) select x).ToList();
		        if (bonificacionesExoneradasCoincidentes.Count > 0)
		        {
		            foreach (BonificacionNomina bonificacionExonerada in bonificacionesExoneradasCoincidentes)
		            {
		                /*Aunque encontremos una bonificacion exonerada coincidente que aplique a Cuotas, puede ocurrir que el
                            concepto bonificado no haya sido afectado por dicha exoneración.*/
		                decimal importeBonificacionExonerada = 0;
		                if (bonificacionExonerada.Lineas != null)
		                {
		                    foreach (var linea in bonificacionExonerada.Lineas)
		                    {
		                        // In noExoneracionCuotas mode each exempted line is paired with
		                        // this bonus's lines of the same Concepto code and
		                        // TipoDiaBonificado.
		                        if (noExoneracionCuotas)
		                        {
		                            var lineaCoincidente = (from x in bonificacionNomina.Lineas where x.Concepto.Codigo == linea.Concepto.Codigo && x.TipoDiaBonificado == linea.TipoDiaBonificado select x).ToList();
		                            foreach (LineaBonificacionNomina linea2 in lineaCoincidente)
		                            {
		                                decimal diasBonificadosByTipoDiaBonificado = GetDiasBonificadosByTipoDia(linea.TipoDiaBonificado, bonificacionNomina);
		                                decimal diasBonificadosParaCalcular = GetDiasBonificadosByTipoDia(linea.TipoDiaBonificado, bonificacionExonerada);

	                                    // Turns the matched amount into a daily rate scaled to the
	                                    // exempted bonus's days and percentage: 300 over 30 days,
	                                    // 10 exempted days at 0.5 gives 300/30*10*0.5 = 50; zero
	                                    // percentage or days keep the full amount.
	                                    importeBonificacionExonerada += (linea.Porcentaje > 0 && diasBonificadosByTipoDiaBonificado > 0) ? ((linea2.Importe / diasBonificadosByTipoDiaBonificado) * diasBonificadosParaCalcular * linea.Porcentaje) : linea2.Importe;
		                            }
		                        }
                                else
		                        {
		                            // Grosses each exempted line up by its percentage: Importe 20
		                            // at Porcentaje 0.4 gives 20*0.6/0.4 = 30; a zero percentage
		                            // keeps the amount as is.
		                            importeBonificacionExonerada += linea.Porcentaje > 0 ? ((linea.Importe * (1 - linea.Porcentaje)) / linea.Porcentaje) : linea.Importe;
		                        }
		                    }

		                    decimal diasTotalesBonificacionesExonerada = bonificacionExonerada.DiasAltaBonificados + bonificacionExonerada.DiasBajaBonificados + bonificacionExonerada.DiasBajaEREBonificados;
		                    decimal diasTotalesBonificacion = bonificacionNomina.DiasAltaBonificados + bonificacionNomina.DiasBajaBonificados + bonificacionNomina.DiasBajaEREBonificados;

		                    /*Prorrateamos el importe a deducir en función del número de días*/
		                    if (diasTotalesBonificacionesExonerada > 0)
		                    {
		                        // Prorates by the smaller of the two day totals: 60 accumulated
		                        // over 30 exempted days against a bonus of 20 days gives 60/30*20
		                        // = 40; if the bonus has more days, the full 60 stays.
		                        decimal diasTotales = ((diasTotalesBonificacion >= diasTotalesBonificacionesExonerada) ? diasTotalesBonificacionesExonerada : diasTotalesBonificacion);
		                        importeBonificacionExonerada = (importeBonificacionExonerada / diasTotalesBonificacionesExonerada) * diasTotales;
		                    }
		                }
		                result += importeBonificacionExonerada;
		            }
		        }
		        /*Si no existen bonificaciones exoneradas que coincidan, el importe a deducir es el total de la bonificación*/
		        else
		        {
		            // With no overlapping exempted bonus the full Importe is returned.
		            result = bonificacionNomina.Importe;
		        }
		    }
		    return result;
		}

	    /// <summary>
	    /// Any other day type yields 0 days, which sends the per-line proration to its full-amount
	    /// branch.
	    /// </summary>
	    private decimal GetDiasBonificadosByTipoDia(TipoDiaBonificadoEnum tipoDiaBonificado, BonificacionNomina bonificacion)
	    {
	        switch (tipoDiaBonificado)
	        {
	            case TipoDiaBonificadoEnum.Alta:
	                return bonificacion.DiasAltaBonificados;
	            case TipoDiaBonificadoEnum.BajaIT:
	                return bonificacion.DiasBajaBonificados;
	            case TipoDiaBonificadoEnum.BajaERE:
	                return bonificacion.DiasBajaEREBonificados;
	            default:
	                return 0;
	        }
	    }

	    /// <summary>
	    /// Variant for fixed-amount bonuses that starts from Valor instead of line amounts and
	    /// applies the combined percentage of each overlapping exempted bonus.
	    /// </summary>
	    protected decimal ImporteBonificacionNoExoneradoPorImporteFijo(Sueldo sueldo, BonificacionNomina bonificacionNomina, IList<BonificacionNomina> bonificaciones)
	    {
	        decimal result = 0;
            if (!bonificacionNomina.ExoneracionCuotas)
            {
                IList<BonificacionNomina> bonificacionesExoneradasCoincidentes = (from x in bonificaciones.ToList() where x.ExoneracionCuotas && (bonificacionNomina.Inicio.Between(x.Inicio, x.Fin) || bonificacionNomina.Fin.Between(x.Inicio, x.Fin) || x.Inicio.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin) || x.Fin.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin)) select x).ToList();
                if (bonificacionesExoneradasCoincidentes != null && bonificacionesExoneradasCoincidentes.Count > 0)
                {
                    foreach (BonificacionNomina bonificacionExonerada in bonificacionesExoneradasCoincidentes)
                    {
                        decimal importeCotizacion = bonificacionNomina.Valor;
                        // Adds each distinct Porcentaje once, so lines at 0.5, 0.5 and 0.25 give
                        // 0.75.
                        decimal porcentajeBonicacion = bonificacionExonerada.Lineas.DistinctBy(x => x.Porcentaje).Sum(x => x.Porcentaje);
                        decimal diasLaborablesFijoCount = bonificacionNomina.DiasAltaBonificados + bonificacionNomina.DiasBajaBonificados + bonificacionNomina.DiasBajaEREBonificados;
                        // Only when the bonified days equal the days in the month of
                        // sueldo.FechaInicio is the value rescaled to a 30-day base.
                        if (diasLaborablesFijoCount == DateTimeExtensions.EndOfMonth(sueldo.FechaInicio).Day)
                        {
                            importeCotizacion = (importeCotizacion * diasLaborablesFijoCount) / 30; //Remuneracion Mensual Fijo = importeConcepto * dias Laborables
                        }
                        // A combined percentage of exactly 1 is treated as 0, so the factor below
                        // becomes 1 and the full amount is kept.
                        if (porcentajeBonicacion == 1)
                        {
                            porcentajeBonicacion = 0;
                        }
                        // Example: Valor 10, 20 days and percentage 0.25 give Redondear(10)*20 =
                        // 200, times 0.75 = 150, added per overlapping exempted bonus.
                        result += ((importeCotizacion.Redondear() * diasLaborablesFijoCount).Redondear()) * (1 - porcentajeBonicacion);
                    }
                }
                else
                {
                    // With no overlap the whole bonus Importe counts as not exempted.
                    result = bonificacionNomina.Importe;
                }
            }
            return result;
	    }
		#endregion		
	}
}
