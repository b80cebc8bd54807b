/*
 * Works out how much of an employee's pay a wage garnishment takes on one payslip, either the
 * monthly payslip or an extra-pay or severance receipt. Both public methods first require a
 * generated payslip. CalcularTramos then splits the month's net pay into bands whose width is the
 * protected amount and whose rate rises with the band number, stores them in Tramos and keeps the
 * SMI in the smi field. The band amounts are summed, capped at what the debt still owes, prorated
 * over the receipts of the month by their share of net pay, and returned as a DescuentoDeuda
 * holding the last band number, its remainder and the SMI. When another automatic monthly
 * garnishment already sits on the payslip, band building resumes from that discount's last band
 * instead of starting at band one.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.EmbargoCalculators
{
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Calculador de embargo automático.</summary>
    internal class ImporteAutomaticoEmbargoCalculator : IEmbargoCalculator
    {
        /// <summary>Propiedad embargo.</summary>
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.Embargo Embargo { get; set; }

        /// <summary>Propiedad tramos.</summary>
        internal IList<Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo> Tramos { get; set; }

        /// <summary>Obtiene un valor indicando si se han calculado los tramos.</summary>
        internal bool TramosCalculados
        {
            get
            {
                // Tramos is set to an empty list in the constructor and recreated by AnyadirTramo
                // when null, so this is false only if a caller assigns null through the internal
                // setter.
                return Tramos != null;
            }
        }

        /// <summary>Inicializa una nueva instancia de la clase <see cref="ImporteAutomaticoEmbargoCalculator" />.</summary>
        internal ImporteAutomaticoEmbargoCalculator(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.Embargo embargo)
        {
            // An empty list means no bands; the discount methods treat a zero count as nothing to
            // deduct and return null.
            Embargo = embargo;
            Tramos = new List<Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo>();
        }

        /// <summary>Calcula el descuento para una mensualidad.</summary>
        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.DescuentoDeuda CalcularDescuento(CalculoNominaBase calculo)
        {
            // Payslip concepts, deductions and net amounts are read below, so the calculation
            // refuses to run on a payslip that has not been generated.
            if (!calculo.NominaGenerada)
            {
                throw new InvalidOperationException("No se puede calcular el importe a embargar porque la nomina no se ha generado.");
            }

            // Fills Tramos and sets the smi field; it throws when the SMI is zero or negative.
            CalcularTramos(calculo);

            if (!TramosCalculados)
            {
                throw new InvalidOperationException("No se puede generar el descuento porque no se han calculado los tramos del embargo");
            }

            // Si hay tramos
            if (Tramos.Count > 0)
            {
                // ImporteAEmbargar is the per-band amount defined on TramoEmbargo; the total is
                // the garnishment due for the whole month before proration.
                decimal importeEmbargar = Tramos.Sum(x => x.ImporteAEmbargar);

                // Si el importe a embargar es mayor que el importe pendiente el importe a descontar es el pendiente
                if (importeEmbargar > Embargo.ImportePendiente)
                {
                    importeEmbargar = Embargo.ImportePendiente;
                }

                // liquidoNomina is the current payslip's net with IRPF and this garnishment's own
                // deduction added back and the fully garnishable part removed, while
                // liquidoSueldos also adds extra pays and severance paid in the same calculation.
                decimal liquidoNomina = GetLiquidoNomina(calculo);
                decimal liquidoSueldos = GetLiquidoSueldos(calculo);

                decimal liquidoEmbargableTotal = GetLiquidoEmbargableTotal(calculo);

                // Calculo del importe a embargar
                decimal importeDescuento = 0;

                // Prorates the month's garnishment, minus what earlier payslips of the month
                // already took, by this payslip's share of net pay. Example: liquidoNomina 1200,
                // liquidoSueldos 1500, importeEmbargar 250 and nothing taken before give 1200 *
                // 250 / 1500 = 200. When liquidoSueldos is 0 the share stays 0 and no division
                // happens.
                if (liquidoSueldos != 0)
                    importeDescuento = (liquidoNomina * (importeEmbargar - this.GetImporteEmbargoNominasAnteriores(calculo)))
                                       / liquidoSueldos;

                // Si el importe es mayor que el líquido de la nómina es el líquido de la nómina y el embargo que debe
                // hacerse se deja para la próxima nómina
                if (importeDescuento > liquidoNomina)
                {
                    importeDescuento = liquidoNomina;
                }
                else if (importeEmbargar < 0 || importeDescuento < 0)
                {
                    // A negative result, which arises when earlier payslips of the month took more
                    // than the month's total, becomes no deduction instead of a refund.
                    importeDescuento = 0;
                    importeEmbargar = 0;
                }

                // Amounts that GetLiquidoNomina left out of the prorated base are garnished in
                // full here, on top of the prorated share.
                importeDescuento += liquidoEmbargableTotal;

                // The final cap keeps the discount from exceeding the debt still pending, even
                // after the fully garnishable amount was added.
                if (importeDescuento > Embargo.ImportePendiente)
                {
                    importeDescuento = Embargo.ImportePendiente;
                }

                // The last band records where band building stopped, so another automatic
                // garnishment on the same payslip can resume from it in CalcularTramos.
                var ultimoTramo = Tramos.LastOrDefault();

                var result = DeudasFactory.CrearDescuento(importeDescuento);

                if (ultimoTramo != null)
                {
                    result.UltimoTramo = ultimoTramo.Numero;
                    result.UtlimoResto = ultimoTramo.Resto;
                    // smi was set by the CalcularTramos call at the start of this method.
                    result.SMI = this.smi;
                }

                return result;
            }
            else
            {
                // No bands were produced, which happens when CalcularTramos follows another
                // garnishment's discount and returns without adding any band.
                return null;
            }
        }

        /// <summary>
        /// Same flow as CalcularDescuento, but the prorated base is the given extra-pay or
        /// severance receipt instead of the monthly payslip, and for severance the net compensation
        /// is then added in full. Any other receipt type leaves both amounts at 0 and gives a
        /// discount of 0 rather than null.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.DescuentoDeuda CalcularDescuentoEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculo)
        {
            if (!calculo.NominaGenerada)
            {
                throw new InvalidOperationException("No se puede calcular el importe a embargar porque la nomina no se ha generado.");
            }

            CalcularTramos(calculo);

            if (!TramosCalculados)
            {
                throw new InvalidOperationException("No se puede generar el descuento porque no se han calculado los tramos del embargo");
            }

            if (Tramos.Count > 0)
            {
                decimal importeEmbargar = Tramos.Sum(x => x.ImporteAEmbargar);

                // Discounts of this garnishment with Id 0 and a positive amount raise the cap on
                // importeEmbargar below by their total.
                decimal importeEmbargarEnDescuentosExistentesManuales = Embargo
                    .Descuentos
                    .Where(x => x.Id == 0 && x.Importe > 0)
                    .Sum(x => x.Importe);

                // Si el importe a embargar es mayor que el importe pendiente el importe a descontar es el pendiente
                if (importeEmbargar > Embargo.ImportePendiente + importeEmbargarEnDescuentosExistentesManuales)
                {
                    importeEmbargar = Embargo.ImportePendiente + importeEmbargarEnDescuentosExistentesManuales;
                }

                decimal liquidoSueldos = GetLiquidoSueldos(calculo);
                decimal liquidoEmbargable = 0;

                decimal liquidoEmbargableIndemnizacion = 0;

                // The base is the receipt's net with this garnishment's deduction added back; for
                // severance, GetLiquidoReciboFiniquito reads the severance receipt from calculo
                // rather than from the recibo argument.
                if (recibo is ReciboPagaExtra)
                {
                    liquidoEmbargable = GetLiquidoPagaExtra(recibo as ReciboPagaExtra);
                }
                else if (recibo is ReciboFiniquito)
                {
                    liquidoEmbargable = this.GetLiquidoReciboFiniquito(calculo);

                    // GetIndemnizacionLiquida reads calculo.Nomina.ReciboFiniquito directly, so
                    // that receipt must be set whenever recibo is a ReciboFiniquito.
                    liquidoEmbargableIndemnizacion = GetIndemnizacionLiquida(calculo);
                }

                // Calculo del importe a embargar
                decimal importeDescuento = 0;

                // Same proration as for the monthly payslip, weighted by this receipt's share of
                // the month's net pay; a negative share becomes 0.
                if (liquidoSueldos != 0)
                {
                    importeDescuento = (liquidoEmbargable * (importeEmbargar - this.GetImporteEmbargoNominasAnteriores(calculo))) / liquidoSueldos;

                    if (importeDescuento < 0)
                        importeDescuento = 0;
                }

                // Si el importe es mayor que el líquido de la nómina es el líquido de la nómina y el embargo que debe
                // hacerse se deja para la próxima nómina
                if (importeDescuento > liquidoEmbargable)
                {
                    importeDescuento = liquidoEmbargable;
                }

                // Severance compensation was removed by GetLiquidoReciboFiniquito and is added
                // back here in full, after the cap against the receipt's net.
                importeDescuento += liquidoEmbargableIndemnizacion;

                // This cap uses ImportePendiente alone, without the Id 0 discounts that raised the
                // earlier cap.
                if (importeDescuento > Embargo.ImportePendiente)
                {
                    importeDescuento = Embargo.ImportePendiente;
                }

                var ultimoTramo = Tramos.LastOrDefault();

                var result = DeudasFactory.CrearDescuento(importeDescuento);

                if (ultimoTramo != null)
                {
                    result.UltimoTramo = ultimoTramo.Numero;
                    result.UtlimoResto = ultimoTramo.Resto;
                    result.SMI = this.smi;
                }

                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>Gets the liquido sueldos.</summary>
        /// <param name="calculo">The calculo.</param>
        /// <returns>El líquido de los sueldos.</returns>
        private decimal GetLiquidoSueldos(CalculoNominaBase calculo)
        {
            // Sum of the three bases. Example: payslip 1200, extra pays 300 and no severance give
            // 1500. Each part is already clamped at 0, so the sum is never negative.
            decimal liquidoSueldos = 0;

            decimal liquidoNomina = this.GetLiquidoNomina(calculo);
            decimal liquidoPagasExtras = this.GetLiquidoPagasExtras(calculo);
            decimal liquidoReciboFiniquito = this.GetLiquidoReciboFiniquito(calculo);

            liquidoSueldos = liquidoNomina + liquidoPagasExtras + liquidoReciboFiniquito;

            return liquidoSueldos;
        }

        /// <summary>Gets the liquido nominas anteriores.</summary>
        /// <param name="calculo">The calculo.</param>
        /// <returns>El líquido de las nóminas en el mes, y las deducciones</returns>
        private decimal GetLiquidoNominasAnteriores(CalculoNominaBase calculo)
        {
            // For payslips of the month whose start date differs from the current one, and for
            // their severance receipts, the withholding under both IRPF codes is totalled so it
            // can be added back to their net; liquidoNomina here holds only these deductions.
            decimal liquidoNomina = calculo.NominasDelMes.Where(x =>  x.FechaInicio != calculo.FechaInicio)
                                                         .SelectMany(x => x.ConceptosSalariales)
                                                         .Where(x => x.Codigo == ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.DeduccionIRPFSiguiente.GetIntValue().ToString())
                                                         .Sum(x => x.Deduccion)
                                + calculo.NominasDelMes.Where(x => x.HasFiniquito && x.FechaInicio != calculo.FechaInicio)
                                                       .Select(x => x.ReciboFiniquito)
                                                       .SelectMany(x => x.ConceptosSalariales)
                                                       .Where(x => x.Codigo == ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.DeduccionIRPFSiguiente.GetIntValue().ToString())
                                                       .Sum(x => x.Deduccion);

            decimal importeEmbargoNominasAnteriores = GetImporteEmbargoNominasAnteriores(calculo);
            // Garnishment already taken on earlier payslips is added back, so earlier deductions
            // do not lower the base of the current bands. Like the other sums in this method, the
            // severance sum leaves out the current payslip.
            decimal liquidoPagasExtras = calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio)
                                                              .Sum(x => x.LiquidoPercibir) 
                                       + calculo.NominasDelMes.Where(x => x.HasFiniquito && x.FechaInicio != calculo.FechaInicio)
                                                              .Select(x => x.ReciboFiniquito)
                                                              .ToList()
                                                              .Sum(x => x.LiquidoPercibir) 
                                       + liquidoNomina + importeEmbargoNominasAnteriores;

            // Clamped at 0 so that negative earlier nets cannot lower the month's base in
            // CalcularTramos.
            liquidoPagasExtras = liquidoPagasExtras < 0 ? 0 : liquidoPagasExtras;

            return liquidoPagasExtras;
        }

        /// <summary>Gets the importe embargo nominas anteriores.</summary>
        /// <param name="calculo">The calculo.</param>
        /// <returns>Conceptos de embargo aplicados a las nominas del mes anteriores.</returns>
        private decimal GetImporteEmbargoNominasAnteriores(CalculoNominaBase calculo)
        {
            // Sums this garnishment's deductions, matched by its concept code, on earlier payslips
            // of the month and their severance receipts. If Embargo or its Concepto is null
            // nothing matches and the result is 0. The discount methods subtract this amount from
            // the month's total, and GetLiquidoNominasAnteriores adds it back to the earlier nets.
            decimal importeEmbargoNominasAnteriores = calculo.NominasDelMes.Where(x => x.FechaInicio != calculo.FechaInicio)
                                                                           .SelectMany(x => x.ConceptosSalariales)
                                                                           .Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString())
                                                                           .Sum(x => x.Deduccion)
                                                      +
                                                      calculo.NominasDelMes.Where(x => x.HasFiniquito && x.FechaInicio != calculo.FechaInicio)
                                                                           .Select(x => x.ReciboFiniquito)
                                                                           .ToList()
                                                                           .SelectMany(x => x.ConceptosSalariales)
                                                                           .Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString())
                                                                           .Sum(x => x.Deduccion);

            return importeEmbargoNominasAnteriores;
        }

        /// <summary>
        /// Net of the current payslip used as its garnishable base: LiquidoPercibir plus its IRPF
        /// deductions and this garnishment's own deduction, minus the fully garnishable amount from
        /// GetLiquidoEmbargableTotal, clamped at 0. Example: net 1000, IRPF 150, garnishment 50 and
        /// a fully garnishable 100 give 1100. Adding back the garnishment's own deduction stops a
        /// recalculation on the same payslip from shrinking the base by its own earlier result.
        /// </summary>
        private decimal GetLiquidoNomina(CalculoNominaBase calculo)
        {
            decimal liquidoNomina = calculo.Nomina
                                              .ConceptosSalariales
                                              .Where(x => x.Codigo == ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue().ToString() || x.Codigo == ConceptosNominaEnum.DeduccionIRPFSiguiente.GetIntValue().ToString())
                                              .Sum(x => x.Deduccion)
                           + calculo.Nomina.ConceptosSalariales
                                           .Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString())
                                           .Sum(x => x.Deduccion);

            decimal liquidoEmbargableTotal = GetLiquidoEmbargableTotal(calculo);

            liquidoNomina = calculo.Nomina.LiquidoPercibir + liquidoNomina - liquidoEmbargableTotal;
            liquidoNomina = liquidoNomina < 0 ? 0 : liquidoNomina;

            return liquidoNomina;
        }

        /// <summary>Gets the liquido liquidoPagasExtras.</summary>
        /// <param name="calculo">The calculo.</param>
        /// <returns>El líquido de las pagas extras</returns>
        private decimal GetLiquidoPagasExtras(CalculoNominaBase calculo)
        {
            decimal liquidoPagasExtras = 0;

            // Extra pays only count when the garnishment reaches extra pays, non-distributed pays
            // are paid in this period and the payslip has no severance; otherwise the result is 0.
            if (Embargo.AfectaPagasExtra && calculo.CalculoPagasExtra != null && calculo.CalculoPagasExtra.TienePagasNoDistribuidas && !calculo.HasFiniquito)
            {
                // Entries without a PagaExtra are skipped, since its code is needed to find the
                // matching receipt.
                var pagasDeLaNomina = calculo.CalculoPagasExtra.PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo.Where(x => x.PagaExtra != null).OrderBy(x => x.PagaExtra.FechaInicioDeLaPaga(calculo));

                foreach (var importePagaExtra in pagasDeLaNomina)
                {
                    // The receipt can be null when no receipt matches the payment code.
                    // Such a payment then adds nothing.
                    ReciboPagaExtra recibo = calculo.Nomina.RecibosPagaExtra.FirstOrDefault(x => x.CodigoPagaExtra == importePagaExtra.PagaExtra.Codigo);
                    
                    if (recibo != null && Embargo.AplicaCalcularDescuentoEnPagaExtra(importePagaExtra))
                    {
                        liquidoPagasExtras += GetLiquidoPagaExtra(recibo);
                    }
                }
            }

            return liquidoPagasExtras;
        }

        /// <summary>Gets the liquido paga extra.</summary>
        /// <param name="recibo">The recibo.</param>
        /// <returns>El líquido de la paga extra</returns>
        private decimal GetLiquidoPagaExtra(ReciboPagaExtra recibo)
        {
            decimal liquidoPagasExtras = 0;
            decimal liquidoEmbargable = 0;

            // This garnishment's own deduction on the receipt is added back to its LiquidoPercibir
            // and the result is clamped at 0; unlike GetLiquidoNomina, IRPF is not added back.
            liquidoPagasExtras = recibo.ConceptosSalariales
                                       .Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString())
                                       .Sum(x => x.Deduccion);

            liquidoEmbargable = recibo.LiquidoPercibir;
            liquidoEmbargable = liquidoEmbargable + liquidoPagasExtras;
            liquidoEmbargable = liquidoEmbargable < 0 ? 0 : liquidoEmbargable;

            return liquidoEmbargable;
        }

        /// <summary>Gets the liquido recibo finiquito.</summary>
        /// <param name="calculo">The calculo.</param>
        /// <returns>El líquido a cobrar en el finiquito.</returns>
        private decimal GetLiquidoReciboFiniquito(CalculoNominaBase calculo)
        {
            decimal liquidoFiniquito = 0;
            decimal liquidoEmbargable = 0;

            decimal liquidoIndemnizacion = 0;

            // Without a severance receipt all amounts stay 0 and the method returns 0. Otherwise
            // the result is the receipt's net plus this garnishment's deduction, minus net
            // compensation, clamped at 0. Example: net 5000, garnishment 100 and compensation 3000
            // give 2100.
            if (calculo.HasFiniquito && calculo.Nomina != null && calculo.Nomina.ReciboFiniquito != null)
            {
                liquidoEmbargable = liquidoEmbargable + calculo.Nomina.ReciboFiniquito.ConceptosSalariales
                                                               .Where(x => this.Embargo != null && this.Embargo.Concepto != null && x.Codigo == this.Embargo.Concepto.Codigo.ToString())
                                                               .Sum(x => x.Deduccion);

                liquidoFiniquito += calculo.Nomina.ReciboFiniquito.LiquidoPercibir;

                liquidoIndemnizacion = GetIndemnizacionLiquida(calculo);
            }

            liquidoFiniquito = liquidoFiniquito + liquidoEmbargable - liquidoIndemnizacion;

            liquidoFiniquito = liquidoFiniquito < 0 ? 0 : liquidoFiniquito;

            return liquidoFiniquito;
        }

        /// <summary>
        /// Calculo de la indemnización embargable.
        /// </summary>
        private static decimal GetIndemnizacionLiquida(CalculoNominaBase calculo)
        {
            decimal liquidoIndemnizacion;

            // The accrual of the concepts coded "41", "42" and "53" on the severance receipt is
            // the compensation total; calculo.Nomina.ReciboFiniquito must be set, as it is not
            // checked here.
            liquidoIndemnizacion = calculo.Nomina.ReciboFiniquito.ConceptosSalariales
                                                   .Where(x => x.Codigo == "41" || x.Codigo == "42" || x.Codigo == "53")
                                                   .Sum(x => x.Devengo);

            var ccDev = calculo.Nomina.ReciboFiniquito.ConceptosSalariales
                                                       .FirstOrDefault(x => x.Codigo == "429");
            // When concept "429" is present, its Cantidad is taken as a percentage and the rounded
            // share is removed. Example: 10000 with Cantidad 15 leaves 10000 - 1500 = 8500.
            // Without that concept the gross sum is returned.
            if (ccDev != null)
                liquidoIndemnizacion = liquidoIndemnizacion - (liquidoIndemnizacion * ccDev.Cantidad / 100 ).Redondear();

            return liquidoIndemnizacion;
        }

        /// <summary>Calcula el líquido embargable</summary>
        /// <param name="calculo">Cálculo de la nómina.</param>
        /// <returns>Retorna el líquido embargable en la nómina de las percepciones que no produzcan descuentos en la nómina</returns>
        private static decimal GetLiquidoEmbargableTotal(CalculoNominaBase calculo)
        {
            // Computes the payslip amount garnished in full, outside the bands: the selected
            // concepts net of the worker's contributions and IRPF, plus the exempt amount and the
            // non-exempt amount net of all rates. The method is static and reads only calculo.
            decimal liquidoEmbargable = 0;

            // Se aplican los porcentajes de cotización
            decimal porcIRPF = calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100;
            // Rates arrive as percentages and are turned into fractions, so 5 becomes 0.05.
            decimal porcContComunes = calculo.TotalPorcentajeCCTrabajador / 100;
            decimal porcContDesempleo = calculo.TotalPorcentajeDesempleoTrabajador / 100;
            decimal porcContFormacion = calculo.TotalPorcentajeFormacionProfesionalTrabajador / 100;
            decimal porcFogasa = calculo.TotalPorcentajeFogasaTrabajador / 100;

            foreach (var concepto in calculo.Nomina.ConceptosSalariales.ToList())
            {
                var crapercepcion = concepto.CodigoCRA(calculo.Nomina);
                var esDieta = calculo.Nomina.MarcaDieta(concepto);

                // Selected are the prorated extra-pay concept, concepts whose CRA code is one of
                // the listed codes, and diets.
                if (concepto.Codigo == ConceptosNominaEnum.ProrrataPagaExtra.GetIntValue().ToString()
                    || crapercepcion == "0042"
                    || crapercepcion == "0043"
                    || crapercepcion == "0044"
                    || crapercepcion == "0045"
                    || crapercepcion == "0046"
                    || crapercepcion == "0047"
                    || crapercepcion == "0048"
                    || crapercepcion == "0049"
                    || crapercepcion == "0050"
                    || crapercepcion == "0062"
                    || esDieta
                   )
                {
                    decimal descuento = 0;

                    // Diets pass the filter but add nothing, so they are neither garnished in full
                    // nor netted.
                    if (!esDieta)
                    {
                        // Each contribution is rounded on its own and applies only when the
                        // payslip says the concept contributes or is taxed. Example: accrual 200
                        // with a 5% common rate, 2% for the other three rates together and 10%
                        // IRPF gives 10 + 4 + 20 = 34 and adds 166.
                        if (calculo.Nomina.CotizaContigenciasComunes(concepto))
                        {
                            descuento += (concepto.Devengo * porcContComunes).Redondear();
                        }

                        if (calculo.Nomina.CotizaContigenciasProfesionales(concepto))
                        {
                            descuento += (concepto.Devengo * (porcContDesempleo
                                               + porcContFormacion
                                               + porcFogasa)).Redondear();
                        }

                        if (calculo.Nomina.TributaIRPF(concepto))
                        {
                            descuento += (concepto.Devengo * porcIRPF).Redondear();
                        }

                        liquidoEmbargable += concepto.Devengo - descuento;

                    }
                }
            }

            // Se calcula el importe exento de cotizar.
            decimal importeExento = calculo.CalcularImporteExentoCotizacion();
            decimal importeNoExento = calculo.CalcularImporteNoExentoCotizacion();

            // Se añade el importe no exento de cotizar.
            decimal importeNoExentoAjustado = importeExento + (importeNoExento - (importeNoExento * (porcIRPF + porcContComunes + porcContDesempleo + porcContFormacion + porcFogasa)).Redondear());
            // The exempt amount is added whole, while the non-exempt amount loses every rate at
            // once, whatever the per-concept flags. Example: exempt 50, non-exempt 100 and a
            // combined rate of 0.17 add 50 + 100 - 17 = 133.
            liquidoEmbargable += importeNoExentoAjustado;

            return liquidoEmbargable;
        }

        /// <summary>Calcula los tramos del embargo.</summary>
        private void CalcularTramos(CalculoNominaBase calculo)
        {
            // Band width is the protected amount, not the bare SMI; CalcularImporteInembargable
            // also checks calculo and its PorcentajesCotizacion before GetSMI is used below.
            decimal importeInembargable = CalcularImporteInembargable(calculo);

            // Stored in the field so the discount methods can copy it into the result.
            smi = GetSMI(calculo);

            if (smi <= 0)
            {
                throw new InvalidOperationException("El SMI no puede ser menor o igual a cero.");
            }

            // The month's base is the current receipts plus the earlier payslips of the month with
            // their IRPF and garnishments added back.
            decimal liquidoSueldos = this.GetLiquidoSueldos(calculo) + this.GetLiquidoNominasAnteriores(calculo);

            if (calculo.HasCalculoPagasExtra)
            {
                var calculoPagasExtra = calculo.CalculoPagasExtra;

                if (calculoPagasExtra.TienePagasDistribuidas && !Embargo.AfectaPagasExtra)
                {
                    // Se aplican los porcentajes de cotización
                    decimal porcContComunes = calculo.TotalPorcentajeCCTrabajador / 100;
                    decimal porcContDesempleo = calculo.TotalPorcentajeDesempleoTrabajador / 100;
                    decimal porcContFormacion = calculo.TotalPorcentajeFormacionProfesionalTrabajador / 100;
                    decimal porcFogasa = calculo.TotalPorcentajeFogasaTrabajador / 100;
                    decimal porcIRPF = calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100;

                    decimal porcCotizacion = porcContComunes + porcContDesempleo + porcContFormacion + porcFogasa + porcIRPF;

                    foreach (var pagaDistribuidas in calculoPagasExtra.PagasDistribuidas)
                    {
                        // When extra pays are spread over the monthly payslips but this
                        // garnishment does not reach extra pays, each prorated amount is removed
                        // net of the rates: subtracting P and adding P * rate removes P * (1 -
                        // rate). Example: a prorate of 100 and a combined rate of 0.2 lower the
                        // base by 80.
                        liquidoSueldos = liquidoSueldos - pagaDistribuidas.ImporteProrrateado
                                                        + (pagaDistribuidas.ImporteProrrateado * porcCotizacion);
                    }
                }
            }

            // The amount above the protected band, which becomes the first band's Resto.
            decimal importeEmbargar = liquidoSueldos - importeInembargable;
            int numeroTramo = 1;
            decimal porcentajeTramo = 0;

            // Collects the other discounts on this payslip that belong to a different garnishment
            // calculated automatically each month.
            var descuentosAutomaticos = new List<DescuentoDeuda>();

            if (calculo.Nomina != null && calculo.Nomina.Descuentos != null)
            {
                var descuentosAutomaticosAux = calculo.Nomina.Descuentos.OfType<DescuentoDeuda>().ToList();
                descuentosAutomaticosAux = descuentosAutomaticosAux.Where(x => x.Deuda.Id != this.Embargo.Id &&
                    x.Deuda is Embargo &&
                    ((Embargo)x.Deuda).FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoMensual
                )
                .ToList();
                descuentosAutomaticos = descuentosAutomaticosAux.ToList();
            }

            /// Otras deudas existentes, se aplica el cálculo que se haya realizado.
            if (descuentosAutomaticos != null && descuentosAutomaticos != null && descuentosAutomaticos.Count > 0)
            {
                // Only the last of those discounts is used. When it has no positive remainder and
                // still has a pending amount, neither branch below runs, no band is added and the
                // discount methods return null.
                var desc = descuentosAutomaticos.Last();
                if (desc != null && desc.UtlimoResto > 0)
                {
                    // The other garnishment left a positive remainder, so band building continues
                    // from that remainder and band number and this garnishment starts at the next
                    // band and rate. A band with no amount ends with no bands added, and a
                    // negative Resto ends after this one band.
                    var tram = this.CrearSiguienteTramo(desc.UtlimoResto, desc.UltimoTramo, importeInembargable);
                    if (tram.Importe <= 0) return;

                    this.AnyadirTramo(tram);

                    if (tram.Resto < 0) return;

                    this.CalcularRestoTramos(tram, importeInembargable);
                }
                else if (desc != null && desc.UtlimoResto <= 0 && desc.ImportePendiente == 0)
                {
                    // The other garnishment left no remainder and is fully paid, so the base is
                    // rebuilt from the rate of its last band. If that band is number 1, the rate
                    // is 0 and the decimal division throws DivideByZeroException; a band number
                    // below 1 throws in ObtenerPorcentajeTramo.
                    decimal porcentaje = this.ObtenerPorcentajeTramo(desc.UltimoTramo) / 100;

                    // Example: base 3000, other discount 100, protected amount 1000 and rate 0.3
                    // give ((3000 + 100 - 1000) * 0.3 - 100) / 0.3 = 1766.67 to spread from band 2
                    // on.
                    importeEmbargar = ((liquidoSueldos + desc.Importe - importeInembargable) * porcentaje - desc.Importe) / porcentaje;

                    // Passing 1 makes the new band number 2, at 30%.
                    var tram = this.CrearSiguienteTramo(importeEmbargar, 1, importeInembargable);
                    if (tram.Importe <= 0) return;

                    this.AnyadirTramo(tram);

                    if (tram.Resto < 0) return;

                    this.CalcularRestoTramos(tram, importeInembargable);
                }
            }
            else
            {
                // Band 1 is the protected amount at rate 0, and its Resto is everything above it.
                var tramoInembargable = new Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo
                {
                    Numero = numeroTramo,
                    Importe = importeInembargable,
                    Porcentaje = porcentajeTramo,
                    Resto = importeEmbargar,
                };

                this.AnyadirTramo(tramoInembargable);

                // A negative Resto means the base is below the protected amount, so only the 0%
                // band exists.
                if (tramoInembargable.Resto < 0) return;

                // Example: base 3500 and protected 1000 give band 2 of 1000 at 30%, band 3 of 1000
                // at 50% and band 4 of 500 at 60%, ending with Resto -500.
                this.CalcularRestoTramos(tramoInembargable, importeInembargable);
            }
        }

        /// <summary>Calcula el importe inembargable.</summary>
        private decimal CalcularImporteInembargable(CalculoNominaBase calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            // GetSMI dereferences PorcentajesCotizacion, so this check must come before it.
            if (calculo.PorcentajesCotizacion == null)
            {
                throw new InvalidOperationException("No se puede calcular el SMI porque el calculo de la Nomina no tiene porcentajes de cotización");
            }

            // Se obtiene el SMI del período
            decimal smi = GetSMI(calculo);

            // El importe de complemento es 0
            decimal importeComplemento = 0;

            // El importe relativo a la vivienda es el 0.5 del SMI en caso de que la vivienda sea habitual
            decimal importeVivienda = Embargo.ViviendaHabitual ? smi * (decimal)0.5 : 0;

            // El importe relativo al núcleo y familia
            decimal importeNucleoFamiliar = (smi * (decimal)0.3) * Embargo.MiembrosNucleoFamiliar;

            // The SMI, plus half of it for a habitual home, plus 0.3 of it per family member.
            // Example: SMI 1000, a habitual home and 2 members give 1000 + 500 + 600 = 2100. The
            // local smi hides the field, which this method does not change.
            decimal importeInembargable = smi + importeComplemento + importeVivienda + importeNucleoFamiliar;

            return importeInembargable;
        }

        /// <summary>Calcula el resto tramos.</summary>
        private void CalcularRestoTramos(Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo tramoInembargable, decimal smi)
        {
            // The smi parameter receives the band width passed by CalcularTramos, which is the
            // protected amount. The do-while adds at least one band after the given one, even when
            // its Resto is exactly 0, and stops at the first band whose Resto is 0 or negative;
            // callers return before calling it with a negative Resto.
            Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo tramoAnterior = tramoInembargable;

            do
            {
                var tramoActual = this.CrearSiguienteTramo(tramoAnterior.Resto, tramoAnterior.Numero, smi);

                this.AnyadirTramo(tramoActual);

                tramoAnterior = tramoActual;
            }
            while (tramoAnterior.Resto > 0);
        }

        /// <summary>Crea el siguiente tramo.</summary>
        private Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo CrearSiguienteTramo(decimal restoAnterior, int numeroAnterior, decimal smi)
        {
            // A band takes the full width while enough remains; otherwise it takes what is left
            // and its Resto turns negative, which ends CalcularRestoTramos. Example: 2500 left and
            // width 1000 give a band of 1000 with 1500 left, and 500 left gives a band of 500 with
            // Resto -500.
            decimal importe = smi;
            decimal resto = restoAnterior - smi;

            if (resto < 0)
            {
                importe = restoAnterior;
            }

            // The number is one past the previous band and selects the rate from
            // ObtenerPorcentajeTramo.
            int numero = numeroAnterior + 1;

            decimal porcentaje = this.ObtenerPorcentajeTramo(numero);

            return new Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo
            {
                Numero = numero,
                Importe = importe,
                Porcentaje = porcentaje,
                Resto = resto,
            };
        }

        /// <summary>Obtiene el porcentaje del tramo.</summary>
        private decimal ObtenerPorcentajeTramo(int numero)
        {
            // Maps band numbers to percentages: band 1 gives 0, band 2 30, band 3 50, band 4 60,
            // band 5 75 and every band above 5 gives 90. Zero or negative numbers throw.
            if (numero == 1)
            {
                return 0;
            }
            else if (numero == 2)
            {
                return 30;
            }
            else if (numero == 3)
            {
                return 50;
            }
            else if (numero == 4)
            {
                return 60;
            }
            else if (numero == 5)
            {
                return 75;
            }
            else if (numero > 5)
            {
                return 90;
            }
            else
            {
                throw new InvalidOperationException("No se encuentra porcentaje de embargo para el tramo: " + numero);
            }
        }

        /// <summary>Anyadir tramo</summary>
        private void AnyadirTramo(Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo tramo)
        {
            // A null band is rejected, and a null Tramos list is recreated so the add always has a
            // list to go into.
            if (tramo == null)
            {
                throw new ArgumentNullException("tramo");
            }

            if (this.Tramos == null)
            {
                this.Tramos = new List<Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos.TramoEmbargo>();
            }

            this.Tramos.Add(tramo);
        }
        /// <summary>
        /// Last SMI read by CalcularTramos; it is 0 until that runs and is copied into the
        /// DescuentoDeuda results. Locals named smi in other methods hide it.
        /// </summary>
        private decimal smi = new decimal(0);

        /// <summary>Gets the smi.</summary>
        /// <param name="calculo">The calculo.</param>
        /// <returns>SMI.</returns>
        private decimal GetSMI(CalculoNominaBase calculo)
        {
            // No null check here; calls come only after CalcularImporteInembargable has confirmed
            // that PorcentajesCotizacion is set.
            decimal smi = calculo.PorcentajesCotizacion.ImporteSMI;

            return smi;
        }
    }
}
