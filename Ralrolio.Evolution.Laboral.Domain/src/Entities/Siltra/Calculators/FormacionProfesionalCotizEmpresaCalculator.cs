/*
 * Computes a company contribution for payroll records, giving both a contribution base and an
 * amount. CalcularBase adds up three sources: regular payrolls, settlement receipts and arrears.
 * In each source it keeps one company contribution concept and one salary concept, picked by code.
 * CalcularImporte uses only the first non-empty source, in the order payrolls, settlements,
 * arrears. For each record it applies the concept percentage to a base, or takes the stated
 * contribution, then adjusts by bonuses prorated over quoted days. Both methods only read the
 * queryables given to the constructor and the RepositoryFactory, and neither changes state.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{    
    /// <summary>
    /// Every query below is an IQueryable that runs again on each Count and Sum, so each source is
    /// enumerated several times per call.
    /// </summary>
    public  class FormacionProfesionalCotizEmpresaCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Forwards the payroll, arrears and settlement queryables and passes null for the three
        /// remaining base arguments. Any of the three queryables may be null, and both calculations
        /// test for null before using them.
        /// </summary>
        public FormacionProfesionalCotizEmpresaCalculator(
            IRepositoryFactory repositoryFactory,
			IQueryable<Nomina> nominas,
            IQueryable<Atraso> atrasos,
            IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }

        /// <summary>
        /// Adds contributions from all three sources. A source adds something only when it has at
        /// least one matching aportación and at least one matching salary concept; otherwise it
        /// adds nothing at all, not a partial sum.
        /// </summary>
        public override decimal CalcularBase()
		{
			decimal baseD = 0;

			if (Nominas != null && Nominas.Count() > 0)
			{
				// SelectMany flattens the matching concepts of every payroll into one query.
				// Several payrolls therefore sum together, and repeated codes within one payroll
				// are all counted.
				IQueryable<ConceptoAportacionEmpresa> conceptoAportacion = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals("605")));
                IQueryable<ConceptoSalarialNomina> conceptoSalarial = Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals("402")));
                if (conceptoAportacion != null && conceptoAportacion.Count() > 0 && conceptoSalarial != null && conceptoSalarial.Count() > 0)
                {
                    // Only payrolls add GetBCPPagoDirecto and each payroll's
                    // ImporteCotizadoBaseMinimaAbsentismoCP. Example: bases 1000 and 1200, salary
                    // importes 100 and 150 and zero extras give 2200 - 250 = 1950.
                    baseD = conceptoAportacion.Sum(c => c.Base) - conceptoSalarial.Sum(c => c.Importe) + GetBCPPagoDirecto(Nominas) + Nominas.Sum(x => x.ImporteCotizadoBaseMinimaAbsentismoCP);
                }
			}
            
            // Uses += so the settlement figure is added to the payroll one. Settlements are
            // matched with their own pair of codes.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                IQueryable<ConceptoAportacionEmpresa> conceptoAportacion = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals("613")));
                IQueryable<ConceptoSalarialNomina> conceptoSalarial = Finiquitos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals("412")));
                if (conceptoAportacion != null && conceptoAportacion.Count() > 0 && conceptoSalarial != null && conceptoSalarial.Count() > 0)
                {
                    baseD += conceptoAportacion.Sum(c => c.Base) - conceptoSalarial.Sum(c => c.Importe);
                }
            }

            // Arrears reuse the payroll concept codes and also accumulate with +=.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                IQueryable<ConceptoAportacionEmpresa> conceptoAportacion = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals("605")));
                IQueryable<ConceptoSalarialNomina> conceptoSalarial = Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals("402")));
                if (conceptoAportacion != null && conceptoAportacion.Count() > 0 && conceptoSalarial != null && conceptoSalarial.Count() > 0)
                {
                    baseD += conceptoAportacion.Sum(c => c.Base) - conceptoSalarial.Sum(c => c.Importe);
                }
			}
			// Returns zero when no source has both kinds of concept.
			return baseD;
		}

		/// <summary>
		/// Unlike CalcularBase, the branches are exclusive. Payrolls win whenever any exist,
		/// settlements are used only when there are no payrolls, and arrears only when neither
		/// exists. With no source at all the result is 0.
		/// </summary>
		public override decimal CalcularImporte()
		{
			decimal importe = 0;
            
            // A deferred query of the bonus codes whose ClaveDeduccion matches. It is embedded in
            // each later Contains filter, so it runs as part of those queries and not once here.
            IQueryable<int> codigoBonificaciones = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.ClaveDeduccion == "17").Select(x => x.Codigo);

			if (Nominas != null && Nominas.Count() > 0)
			{
				foreach (Nomina nomina in Nominas)
				{
					// FirstOrDefault keeps only the first matching concept per payroll. A missing
					// concept counts as zero in the base formula below.
					ConceptoSalarialNomina conceptoSalarial = nomina.ConceptosSalariales.Where(x => x.Codigo.Equals("402")).FirstOrDefault();
                    ConceptoAportacionEmpresa conceptoAportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals("605")).FirstOrDefault();
					decimal bonIT = 0;
					decimal bonAT = 0;
					decimal bonRE = 0;
                    decimal bonTOTAL = 0;
					// Bonuses are read only when the payroll has Tramos; without them all four
					// adjustments stay zero.
					if (nomina.Tramos != null)
					{
                        // Each fixed-code bonus contributes the Importe of its first line whose
                        // concept matches the aportación code. A missing bonus or line leaves it
                        // at zero.
                        BonificacionNomina BonificacionIT = nomina.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
						if (BonificacionIT != null && BonificacionIT.Lineas != null && BonificacionIT.Lineas.Count > 0)
						{
							LineaBonificacionNomina lineaBonIT = BonificacionIT.Lineas.Where(x => x.Concepto.Codigo == "605").FirstOrDefault();
							if (lineaBonIT != null)
							{
								bonIT = lineaBonIT.Importe;
							}
						}
                        BonificacionNomina BonificacionAT = nomina.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                        if (BonificacionAT != null && BonificacionAT.Lineas != null && BonificacionAT.Lineas.Count > 0)
						{
                            LineaBonificacionNomina lineaBonAT = BonificacionAT.Lineas.Where(x => x.Concepto.Codigo == "605").FirstOrDefault();
							if (lineaBonAT != null)
							{
								bonAT = lineaBonAT.Importe;
							}
						}
                        BonificacionNomina BonificacionRE = nomina.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
                        if (BonificacionRE != null && BonificacionRE.Lineas != null && BonificacionRE.Lineas.Count > 0)
						{
                            LineaBonificacionNomina lineaBonRE = BonificacionRE.Lineas.Where(x => x.Concepto.Codigo == "605").FirstOrDefault();
							if (lineaBonRE != null)
							{
								bonRE = lineaBonRE.Importe;
							}
						}

                        // Bonuses whose code appears in the ClaveDeduccion list. All of their
                        // lines for the aportación concept are summed into bonTOTAL.
                        var bonificacionesA = nomina.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (bonificacionesA != null && bonificacionesA.Count() > 0)
                        {
                            // ToList loads every line of those bonuses, and the concept filter
                            // then runs in memory.
                            var lineasBonificaciones = bonificacionesA.SelectMany(c => c.Lineas).ToList().Where(x => x.Concepto.Codigo == "605");
                            if (lineasBonificaciones != null && lineasBonificaciones.Count() > 0)
                            {
                                bonTOTAL = lineasBonificaciones.Sum(x => x.Importe);
                            }
                        }

                        // IT counts quoted days on L00 tramos, and IPlus counts days on the listed
                        // tramo types. Days with no value count as zero.
                        decimal IT = nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0);
						decimal IPlus = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto ||
                                                                 x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto ||
                                                                 x.TipoTramo == TipoTramoEnum.Maternidad ||
                                                                 x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado ||
                                                                 x.TipoTramo == TipoTramoEnum.ERETotal ||
                                                                 x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado ||
                                                                 x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo ||
                                                                 x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
						                        .Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0);
                            // Each bonus is scaled by IPlus/IT, dividing before multiplying in
                            // decimal. Example: bonAT 30, IT 30 and IPlus 10 give 30 / 30 * 10 =
                            // 10. The IT > 0 test keeps the division from throwing, and when
                            // either count is zero the bonus becomes zero. bonIT is also kept only
                            // for periods that start before the year in the condition.
                            bonIT = (IPlus > 0 && IT > 0 && nomina.FechaInicio.Year < 2022) ? bonIT / IT * IPlus : 0;
                            bonAT = (IPlus > 0 && IT > 0) ? bonAT / IT * IPlus : 0;
                            bonRE = (IPlus > 0 && IT > 0) ? bonRE / IT * IPlus : 0;
                            bonTOTAL = (IPlus > 0 && IT > 0) ? bonTOTAL / IT * IPlus : 0;
					}
					
                    // A null EsTrabajadorFormacion is treated as false. Example: base 2000, salary
                    // importe 200, absentismo 0 and Porcentaje 0.6 give (2000 - 200 + 0) * 0.006 =
                    // 10.8.
                    if (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value)
					{
						importe = importe + ((conceptoAportacion != null ? conceptoAportacion.Base : 0) - (conceptoSalarial != null ? conceptoSalarial.Importe : 0) + nomina.ImporteCotizadoBaseMinimaAbsentismoCP)
                                                                                                        * (conceptoAportacion != null ? conceptoAportacion.Porcentaje / 100 : 0);
					}
					else
					{
						// Flagged records add the concept's stated Aportacion and skip the
						// percentage calculation.
						importe = importe + (conceptoAportacion != null ? conceptoAportacion.Aportacion : 0);
					}
					// The three fixed-code bonuses are subtracted and bonTOTAL is added. The
					// result accumulates across all payrolls in the loop.
					importe = importe - bonIT - bonAT - bonRE + bonTOTAL;
				}
				return importe;
			}
			else if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Entry depends on Finiquitos not being empty, but the loop walks
                // NominasDeFiniquitos. Payrolls without a settlement receipt are skipped and add
                // nothing.
                foreach (Nomina nomina in NominasDeFiniquitos)
                {
                    if (nomina.HasReciboFiniquito)
                    {
                        // Concepts come from the payroll's ReciboFiniquito and use the settlement
                        // codes, while tramos still come from the payroll itself.
                        ConceptoSalarialNomina conceptoSalarial = nomina.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo.Equals("412")).FirstOrDefault();
                        ConceptoAportacionEmpresa conceptoAportacion = nomina.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals("613")).FirstOrDefault();
						decimal bonIT = 0;
						decimal bonAT = 0;
						decimal bonRE = 0;
                     	decimal bonTOTAL = 0;
						if (nomina.Tramos != null)
						{
                            BonificacionNomina BonificacionIT = nomina.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                            BonificacionNomina BonificacionAT = nomina.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                            BonificacionNomina BonificacionTOTAL = nomina.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
                          
                            var bonificacionesA = nomina.ReciboFiniquito.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                            if (bonificacionesA != null && bonificacionesA.Count() > 0)
                            {
                                // In this branch bonTOTAL sums the Importe of whole bonuses, not
                                // lines filtered by concept as in the payroll branch.
                                bonTOTAL = bonificacionesA.Sum(c => c.Importe);
                            }

                            // For settlements, IT counts quoted days on L13 tramos. IPlus uses the
                            // same tramo types as for payrolls.
                            decimal IT = nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0);
							decimal IPlus = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto ||
                                                                     x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto ||
                                                                     x.TipoTramo == TipoTramoEnum.Maternidad ||
                                                                     x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado ||
                                                                     x.TipoTramo == TipoTramoEnum.ERETotal ||
                                                                     x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado ||
                                                                     x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo ||
                                                                     x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
							                            .Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0);

                                // Same IPlus/IT proration and zero guards as for payrolls.
                                bonIT = (IPlus > 0 && IT > 0 && nomina.FechaInicio.Year < 2022) ? bonIT / IT * IPlus : 0;
                                bonAT = (IPlus > 0 && IT > 0) ? bonAT / IT * IPlus : 0;
                                bonRE = (IPlus > 0 && IT > 0) ? bonRE / IT * IPlus : 0;
                                bonTOTAL = (IPlus > 0 && IT > 0) ? bonTOTAL / IT * IPlus : 0;
						}
                        if (!nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value)
						{
                            // Unlike the payroll formula, no absentismo amount is added to the
                            // base here.
                            importe = importe + ((conceptoAportacion != null ? conceptoAportacion.Base : 0) - (conceptoSalarial != null ? conceptoSalarial.Importe : 0))
                                                * (conceptoAportacion != null ? conceptoAportacion.Porcentaje / 100 : 0);
						}
						else
						{
							importe = importe + conceptoAportacion.Aportacion;
						}
						// Same adjustment as for payrolls, accumulated over every payroll that has
						// a receipt.
						importe = importe - bonIT - bonAT - bonRE + bonTOTAL;
                    }
                }
                // Returns the settlement total without looking at arrears.
                return importe;
            }
            else if (Atrasos != null && Atrasos.Count() > 0)
            {
                // Arrears use their own concepts, bonuses and tramos with the payroll codes.
                foreach (Atraso atraso in Atrasos)
                {
                    ConceptoSalarialNomina conceptoSalarial = atraso.ConceptosSalariales.Where(x => x.Codigo.Equals("402")).FirstOrDefault();
                    ConceptoAportacionEmpresa conceptoAportacion = atraso.AportacionesEmpresa.Where(x => x.Codigo.Equals("605")).FirstOrDefault();
					decimal bonIT = 0;
					decimal bonAT = 0;
					decimal bonRE = 0;
                    decimal bonTOTAL = 0;

					if (atraso.Tramos != null)
					{
                        BonificacionNomina BonificacionIT = atraso.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                        BonificacionNomina BonificacionAT = atraso.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                        BonificacionNomina BonificacionRE = atraso.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();

                        // As for settlements, bonTOTAL takes the Importe of whole bonuses whose
                        // code is in the ClaveDeduccion list.
                        var ere = atraso.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (ere != null && ere.Count() > 0)
                        {
                            bonTOTAL = ere.Sum(c => c.Importe);
                        }

                        // For arrears, IT counts quoted days on L03 tramos.
                        decimal IT = atraso.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0);
						decimal IPlus = atraso.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto ||
                                                                 x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto ||
                                                                 x.TipoTramo == TipoTramoEnum.Maternidad ||
                                                                 x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado ||
                                                                 x.TipoTramo == TipoTramoEnum.ERETotal ||
                                                                 x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado ||
                                                                 x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo ||
                                                                 x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
							                            .Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0);

                            // Same IPlus/IT scaling, with bonIT again limited by the FechaInicio
                            // year test.
                            bonIT = (IPlus > 0 && IT > 0 && atraso.FechaInicio.Year < 2022) ? bonIT / IT * IPlus : 0;
                            bonAT = (IPlus > 0 && IT > 0) ? bonAT / IT * IPlus : 0;
                            bonRE = (IPlus > 0 && IT > 0) ? bonRE / IT * IPlus : 0;
                            bonTOTAL = (IPlus > 0 && IT > 0) ? bonTOTAL / IT * IPlus : 0;
                    }
                    if (!atraso.EsTrabajadorFormacion.HasValue || !atraso.EsTrabajadorFormacion.Value)
					{
						// The base here is the aportación base minus the salary importe, with no
						// absentismo term.
						importe = importe + ((conceptoAportacion != null ? conceptoAportacion.Base : 0) - (conceptoSalarial != null ? conceptoSalarial.Importe : 0))
                                                                                                        * (conceptoAportacion != null ? conceptoAportacion.Porcentaje / 100 : 0);
					}
					else
					{
						importe = importe + conceptoAportacion.Aportacion;
					}
					// Accumulates across all arrears in the loop.
					importe = importe - bonIT - bonAT - bonRE + bonTOTAL;
                }
				return importe;
            }
            // Reached only when all three sources are null or empty.
            return 0;
		}
	}
}
