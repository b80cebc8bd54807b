/*
 * Computes a company contribution base and amount from payrolls (Nomina), settlement receipts
 * (ReciboFiniquito) and arrears (Atraso), which are handed to the ImporteDesglosadoCalculator base
 * class. CalcularBase nets the contribution bases of code "604" (or "612" for settlements) against
 * the salary concepts "401" (or "411"). CalcularImporte applies each document's percentage to that
 * net base, then adjusts by bonus amounts prorated by listed tramo days over settled days. Both
 * methods read only the collections and repository factory held by the base class and share no
 * other state, so they can be called in any order.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Only the two calculations are overridden; the collections, RepositoryFactory,
    /// NominasDeFiniquitos and GetBCPPagoDirecto come from the base class.
    /// </summary>
    public class DesempleoCotizEmpresaCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// All inputs go straight to the base; both methods test each collection for null before
        /// counting, so a null collection behaves like an empty one.
        /// </summary>
        public DesempleoCotizEmpresaCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos) : base(repositoryFactory, nominas, atrasos, finiquitos) { }

        /// <summary>
        /// Each source block assigns rather than adds, so when more than one source qualifies, the
        /// value of the last qualifying block wins, in the order payrolls, settlements, arrears; a
        /// block whose code-filtered sets are empty leaves the earlier value in place.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal retorno = 0;

            if (Nominas != null && Nominas.Count() > 0)
            {
                // These SelectMany queries are deferred: the Count calls below run them to test
                // for rows and the Sum calls run them again.
                var aportacionesEmpresa = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals("604")));
                var conceptosSalariales = Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals("401")));

                // Both code sets must be non-empty, otherwise this source contributes nothing.
                // Example: 604 bases of 1,500 and 1,200, a 401 concept of 100, 50 from
                // GetBCPPagoDirecto and 20 of ImporteCotizadoBaseMinimaAbsentismoCP give 2,700 −
                // 100 + 50 + 20 = 2,670.
                if (aportacionesEmpresa != null && aportacionesEmpresa.Count() > 0 && conceptosSalariales != null && conceptosSalariales.Count() > 0)
                    retorno = aportacionesEmpresa.Sum(c => c.Base) - conceptosSalariales.Sum(c => c.Importe) + GetBCPPagoDirecto<Nomina>(Nominas, false) + Nominas.Sum(x => x.ImporteCotizadoBaseMinimaAbsentismoCP);
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var aportacionesEmpresa = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals("612")));
                var conceptosSalariales = Finiquitos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals("411")));

                // Settlements use codes 612 and 411 and add neither the GetBCPPagoDirecto value
                // nor the CP absence amount.
                if (aportacionesEmpresa != null && aportacionesEmpresa.Count() > 0 && conceptosSalariales != null && conceptosSalariales.Count() > 0)
                    retorno = aportacionesEmpresa.Sum(c => c.Base) - conceptosSalariales.Sum(c => c.Importe);
            }

            // Arrears reuse the payroll codes 604 and 401 but, like settlements, take only the
            // plain difference.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var aportacionesEmpresa = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals("604")));
                var conceptosSalariales = Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals("401")));

                if (aportacionesEmpresa != null && aportacionesEmpresa.Count() > 0 && conceptosSalariales != null && conceptosSalariales.Count() > 0)
                    retorno = aportacionesEmpresa.Sum(c => c.Base) - conceptosSalariales.Sum(c => c.Importe);
            }

            // Zero when no source had both code sets.
            return retorno;
        }

        /// <summary>
        /// Sources are tried in order and the first non-empty one returns, so payrolls take
        /// precedence and settlements or arrears are used only when no payrolls are given; in
        /// CalcularBase the last source wins instead. Per document, the amount is the net base
        /// times its percentage, adjusted by four prorated bonus amounts.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal result = 0;
            // Codes of every Bonificacion whose ClaveDeduccion is "17"; bonuses carrying these
            // codes feed the fourth prorated amount, which is added back rather than subtracted.
            var codigoBonificaciones = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.ClaveDeduccion == "17").Select(x => x.Codigo);

            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach (Nomina n in Nominas)
                {
                    // Only the first matching concept and contribution are used per payroll; a
                    // missing one counts as zero in the formula below.
                    ConceptoSalarialNomina csAbsentismo = n.ConceptosSalariales.Where(x => x.Codigo.Equals("401")).FirstOrDefault();
                    ConceptoAportacionEmpresa aportEmpresaFormacion = n.AportacionesEmpresa.Where(x => x.Codigo.Equals("604")).FirstOrDefault();

                    decimal importeDesglosadoDiasBaseCotiz = 0;
                    decimal importeDesglosadoDiasBCPdirecto = 0;
                    decimal importeDesglosadoDiasRiesgosBaseCotiz = 0;
                    decimal importeDesglosadoDiasRiesgosBCPdirecto = 0;
                    // Without Tramos there are no day counts to prorate by, so all four bonus
                    // amounts stay zero and nothing is deducted.
                    if (n.Tramos != null)
                    {
                        // Bonuses 658, 659 and 660 each supply the Importe of their first line
                        // whose concept is 604; these raw amounts are rescaled further down.
                        BonificacionNomina desglosadoMatDesglosado = n.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                        if (desglosadoMatDesglosado != null && desglosadoMatDesglosado.Lineas != null && desglosadoMatDesglosado.Lineas.Count > 0)
                        {
                            LineaBonificacionNomina desglosadoMatDesglosadoBaseCotiz = desglosadoMatDesglosado.Lineas.Where(x => x.Concepto.Codigo == "604").FirstOrDefault();
                            if (desglosadoMatDesglosadoBaseCotiz != null)
                            {
                                importeDesglosadoDiasBaseCotiz = desglosadoMatDesglosadoBaseCotiz.Importe;
                            }
                        }

                        BonificacionNomina desglosadoAccidentes = n.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                        if (desglosadoAccidentes != null && desglosadoAccidentes.Lineas != null && desglosadoAccidentes.Lineas.Count > 0)
                        {
                            LineaBonificacionNomina desglosadoAccidentesBaseCotiz = desglosadoAccidentes.Lineas.Where(x => x.Concepto.Codigo == "604").FirstOrDefault();
                            if (desglosadoAccidentesBaseCotiz != null)
                            {
                                importeDesglosadoDiasBCPdirecto = desglosadoAccidentesBaseCotiz.Importe;
                            }
                        }

                        BonificacionNomina desglosadoRiesgos = n.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
                        if (desglosadoRiesgos != null && desglosadoRiesgos.Lineas != null && desglosadoRiesgos.Lineas.Count > 0)
                        {
                            LineaBonificacionNomina desglosadoRiesgosBaseCotiz = desglosadoRiesgos.Lineas.Where(x => x.Concepto.Codigo == "604").FirstOrDefault();
                            if (desglosadoRiesgosBaseCotiz != null)
                            {
                                importeDesglosadoDiasRiesgosBaseCotiz = desglosadoRiesgosBaseCotiz.Importe;
                            }
                        }

                        // For bonuses with a key-17 code, every line with concept 604 is summed,
                        // unlike the fixed codes above, where only the first such line is taken.
                        var bonificaciones = n.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (bonificaciones != null && bonificaciones.Count() > 0)
                        {
                            var lineas = bonificaciones.SelectMany(c => c.Lineas).ToList().Where(x => x.Concepto.Codigo == "604");
                            if (lineas != null && lineas.Count() > 0)
                            {
                                importeDesglosadoDiasRiesgosBCPdirecto = lineas.Select(x => x.Importe).Sum();
                            }
                        }
                        // Days settled under liquidation type L00, with a null DiasCotizados
                        // counted as 0; this is the divisor of every proration below.
                        decimal importeBaseCotizacionL00 = n.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).Select(x => (x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0)).Sum();
                        // Days in the eight listed TipoTramo values, each counted once per tramo;
                        // this is the multiplier of every proration below.
                        decimal importeBCPDiasDirecto = n.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => (x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0)).Sum();
                        // Each amount becomes amount / L00 days × listed days, or 0 when either
                        // count is 0, which also prevents a division by zero. Example: a 658 line
                        // of 90 with 30 L00 days and 10 listed days gives 90 / 30 × 10 = 30. The
                        // 658 amount alone is also set to 0 when the payroll starts in 2022 or
                        // later.
                        importeDesglosadoDiasBaseCotiz = ((importeBaseCotizacionL00 > 0) && (importeBCPDiasDirecto > 0) && (n.FechaInicio.Year < 2022) ? (importeDesglosadoDiasBaseCotiz / importeBaseCotizacionL00) * importeBCPDiasDirecto : 0);
                        importeDesglosadoDiasBCPdirecto = ((importeBaseCotizacionL00 > 0) && (importeBCPDiasDirecto > 0) ? (importeDesglosadoDiasBCPdirecto / importeBaseCotizacionL00) * importeBCPDiasDirecto : 0);
                        importeDesglosadoDiasRiesgosBaseCotiz = ((importeBaseCotizacionL00 > 0) && (importeBCPDiasDirecto > 0) ? (importeDesglosadoDiasRiesgosBaseCotiz / importeBaseCotizacionL00) * importeBCPDiasDirecto : 0);
                        importeDesglosadoDiasRiesgosBCPdirecto = ((importeBaseCotizacionL00 > 0) && (importeBCPDiasDirecto > 0) ? (importeDesglosadoDiasRiesgosBCPdirecto / importeBaseCotizacionL00) * importeBCPDiasDirecto : 0);
                    }

                    // When EsTrabajadorFormacion is null or false, the amount is (604 base − 401
                    // importe + ImporteCotizadoBaseMinimaAbsentismoCC) × Porcentaje / 100; for
                    // example (1,500 − 100 + 0) × 5.5 / 100 = 77. When it is true, the stored
                    // Aportacion of the 604 line is taken as is.
                    if (!n.EsTrabajadorFormacion.HasValue || !n.EsTrabajadorFormacion.Value)
                        result += ((aportEmpresaFormacion != null ? aportEmpresaFormacion.Base : 0) - (csAbsentismo != null ? csAbsentismo.Importe : 0) + n.ImporteCotizadoBaseMinimaAbsentismoCC) * ((aportEmpresaFormacion != null ? aportEmpresaFormacion.Porcentaje / 100 : 0));
                    else
                        result += aportEmpresaFormacion != null ? aportEmpresaFormacion.Aportacion : 0;
                    // The first three prorated amounts are subtracted and the key-17 amount is
                    // added back, because of the minus inside the subtracted sum; result can
                    // become negative when deductions exceed the contribution.
                    result -= importeDesglosadoDiasBaseCotiz + importeDesglosadoDiasBCPdirecto + importeDesglosadoDiasRiesgosBaseCotiz - importeDesglosadoDiasRiesgosBCPdirecto;
                }

                return result;
            }

            // Entered only when no payrolls were given and Finiquitos has rows; the loop walks
            // NominasDeFiniquitos from the base class and reads codes 411 and 612 from each
            // payroll's ReciboFiniquito.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                foreach (Nomina n in NominasDeFiniquitos)
                {
                    // Payrolls without a ReciboFiniquito add nothing.
                    if (n.HasReciboFiniquito)
                    {
                        ConceptoSalarialNomina csAbsentismo = n.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo.Equals("411")).FirstOrDefault();
                        ConceptoAportacionEmpresa aportEmpresaFormacion = n.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals("612")).FirstOrDefault();

                        decimal importeDesglosadoDiasBaseCotiz = 0;
                        decimal importeDesglosadoDiasBCPdirecto = 0;
                        decimal importeDesglosadoDiasRiesgosBaseCotiz = 0;
                        decimal importeDesglosadoDiasRiesgosBCPdirecto = 0;
                        // Only the key-17 amount is filled here, from the bonus Importe itself
                        // rather than from its 604 lines; the other three stay 0, so their
                        // prorations are 0.
                        if (n.Tramos != null)
                        {
                            var bonificaciones = n.ReciboFiniquito.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                            if (bonificaciones != null && bonificaciones.Count() > 0)
                            {
                                importeDesglosadoDiasRiesgosBCPdirecto = bonificaciones.Select(c => c.Importe).Sum();
                            }
                            // Days under L13 serve as the divisor here; the multiplier uses the
                            // same eight tramo types as for payrolls.
                            decimal importeBaseCotizacionL13 = n.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Select(x => (x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0)).Sum();
                            decimal importeBCPDias = n.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => (x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0)).Sum();
                            importeDesglosadoDiasBaseCotiz = ((importeBaseCotizacionL13 > 0) && (importeBCPDias > 0) && (n.FechaInicio.Year < 2022) ? (importeDesglosadoDiasBaseCotiz / importeBaseCotizacionL13) * importeBCPDias : 0);
                            importeDesglosadoDiasBCPdirecto = ((importeBaseCotizacionL13 > 0) && (importeBCPDias > 0) ? (importeDesglosadoDiasBCPdirecto / importeBaseCotizacionL13) * importeBCPDias : 0);
                            importeDesglosadoDiasRiesgosBaseCotiz = ((importeBaseCotizacionL13 > 0) && (importeBCPDias > 0) ? (importeDesglosadoDiasRiesgosBaseCotiz / importeBaseCotizacionL13) * importeBCPDias : 0);
                            importeDesglosadoDiasRiesgosBCPdirecto = ((importeBaseCotizacionL13 > 0) && (importeBCPDias > 0) ? (importeDesglosadoDiasRiesgosBCPdirecto / importeBaseCotizacionL13) * importeBCPDias : 0);
                        }

                        // This is the payroll formula without the CC absence term, using the
                        // settlement's 612 contribution and 411 concept.
                        if (!n.EsTrabajadorFormacion.HasValue || !n.EsTrabajadorFormacion.Value)
                            result += ((aportEmpresaFormacion != null ? aportEmpresaFormacion.Base : 0) - (csAbsentismo != null ? csAbsentismo.Importe : 0)) * ((aportEmpresaFormacion != null ? aportEmpresaFormacion.Porcentaje / 100 : 0));
                        else
                            result += aportEmpresaFormacion != null ? aportEmpresaFormacion.Aportacion : 0;
                        // With the other three amounts at 0, this step only adds back the prorated
                        // key-17 total.
                        result -= importeDesglosadoDiasBaseCotiz + importeDesglosadoDiasBCPdirecto + importeDesglosadoDiasRiesgosBaseCotiz - importeDesglosadoDiasRiesgosBCPdirecto;
                    }
                }

                return result;
            }

            // Reached only when neither payrolls nor settlements were given; arrears use codes 401
            // and 604, and L03 days as the divisor.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (Atraso n in Atrasos)
                {
                    ConceptoSalarialNomina csAbsentismo = n.ConceptosSalariales.Where(x => x.Codigo.Equals("401")).FirstOrDefault();
                    ConceptoAportacionEmpresa aportEmpresaFormacion = n.AportacionesEmpresa.Where(x => x.Codigo.Equals("604")).FirstOrDefault();

                    decimal importeDesglosadoDiasBaseCotiz = 0;
                    decimal importeDesglosadoDiasBCPdirecto = 0;
                    decimal importeDesglosadoDiasRiesgosBaseCotiz = 0;
                    decimal importeDesglosadoDiasRiesgosBCPdirecto = 0;
                    if (n.Tramos != null)
                    {
                        // As for settlements, only the key-17 bonus Importe total is prorated. For
                        // example, bonuses of 40 with 20 L03 days and 5 listed days add back 40 /
                        // 20 × 5 = 10.
                        var bonificaciones = n.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (bonificaciones != null && bonificaciones.Count() > 0)
                        {
                            importeDesglosadoDiasRiesgosBCPdirecto = bonificaciones.Select(c => c.Importe).Sum();
                        }
                        decimal importeDesglosadoL03 = n.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L03).Select(x => (x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0)).Sum();
                        decimal importeBCPDias = n.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => (x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0)).Sum();
                        // These are the same zero-day guards as for the other sources, with the
                        // two day conditions written in the opposite order.
                        importeDesglosadoDiasBaseCotiz = ((importeBCPDias > 0) && (importeDesglosadoL03 > 0) && (n.FechaInicio.Year < 2022) ? (importeDesglosadoDiasBaseCotiz / importeDesglosadoL03) * importeBCPDias : 0);
                        importeDesglosadoDiasBCPdirecto = ((importeBCPDias > 0) && (importeDesglosadoL03 > 0) ? (importeDesglosadoDiasBCPdirecto / importeDesglosadoL03) * importeBCPDias : 0);
                        importeDesglosadoDiasRiesgosBaseCotiz = ((importeBCPDias > 0) && (importeDesglosadoL03 > 0) ? (importeDesglosadoDiasRiesgosBaseCotiz / importeDesglosadoL03) * importeBCPDias : 0);
                        importeDesglosadoDiasRiesgosBCPdirecto = ((importeBCPDias > 0) && (importeDesglosadoL03 > 0) ? (importeDesglosadoDiasRiesgosBCPdirecto / importeDesglosadoL03) * importeBCPDias : 0);
                    }

                    // The arrears formula omits the CC absence term, as for settlements.
                    if (!n.EsTrabajadorFormacion.HasValue || !n.EsTrabajadorFormacion.Value)
                        result += ((aportEmpresaFormacion != null ? aportEmpresaFormacion.Base : 0) - (csAbsentismo != null ? csAbsentismo.Importe : 0)) * ((aportEmpresaFormacion != null ? aportEmpresaFormacion.Porcentaje / 100 : 0));
                    else
                        result += aportEmpresaFormacion != null ? aportEmpresaFormacion.Aportacion : 0;
                    result -= importeDesglosadoDiasBaseCotiz + importeDesglosadoDiasBCPdirecto + importeDesglosadoDiasRiesgosBaseCotiz - importeDesglosadoDiasRiesgosBCPdirecto;
                }

                return result;
            }

            // Zero when all three collections are null or empty.
            return 0;
        }
    }
}
