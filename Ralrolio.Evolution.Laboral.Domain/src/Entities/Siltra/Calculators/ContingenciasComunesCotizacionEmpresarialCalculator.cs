/*
 * Computes the common-contingencies company contribution as a base (CalcularBase) and an amount
 * (CalcularImporte). The inputs come from three sources passed to the constructor and read back
 * through the inherited ImporteDesglosadoCalculator members: regular payrolls (Nominas),
 * settlement receipts (Finiquitos, walked through NominasDeFiniquitos) and arrears (Atrasos).
 * CalcularBase checks the three sources in that order and assigns its result in each non-empty
 * branch, so the last non-empty source decides the value. CalcularImporte returns inside the first
 * non-empty source it finds, so a call only ever reflects one source. Rows are matched by
 * comparing Codigo strings with the integer text of ConceptosNominaEnum members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Calculator for one breakdown line, overriding the base-amount and amount hooks of
    /// ImporteDesglosadoCalculator.
    /// </summary>
    public class ContingenciasComunesCotizacionEmpresarialCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Forwards every argument to the base constructor and passes null in the base's sixth
        /// parameter position; tipoDCL later selects the E1 and E4 adjustments in CalcularImporte.
        /// </summary>
        public ContingenciasComunesCotizacionEmpresarialCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos,  IQueryable<Nomina> nominasDeFiniquitos, TipoDCLRLCEnum? tipoDCL)
            : base(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, null, tipoDCL)
        {

        }

        /// <summary>
        /// Sums company contribution bases, subtracts the matching worker deductions, and for
        /// payrolls adds absenteeism minimum-base amounts and the direct-payment base from
        /// GetBCCPagoDirecto.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal importe = new decimal();


            // Count() runs the query, so an empty source skips the branch and leaves importe at
            // zero.
            if (Nominas != null && Nominas.Count() > 0)
            {
                // Selects the company-contribution rows whose Codigo is the text of
                // AportacionBCCEmpresa's integer value, across all payrolls.
                var cotizaciones = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())));
                // This selection can hold both ConceptoSalarialNomina and
                // ConceptoAportacionEmpresa items, which the next statement splits with OfType:
                // salary concepts contribute Importe and company rows contribute Base.
                var extraordinaria = Nominas.SelectMany(n => n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())));

                // Example: bases 1500, a deduction Importe of 100, absenteeism 50 and a
                // direct-payment base of 0 give 1500 - 100 + 50 + 0 = 1450.
                importe = cotizaciones.ToList().Select(c => c.Base).Sum()
                          - (extraordinaria.ToList().OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + extraordinaria.ToList().OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum())
                          + Nominas.Select(x => x.ImporteCotizadoBaseMinimaAbsentismoCC).Sum()
                          + GetBCCPagoDirecto(Nominas, false);

            }

            // Settlement receipts use the unused-holiday codes and add neither absenteeism nor a
            // direct-payment term.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var cotizaciones = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString())));
                var extraordinaria = Finiquitos.SelectMany(n => n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString())));

                importe = cotizaciones.ToList().Select(c => c.Base).Sum()
                          - (extraordinaria.ToList().OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + extraordinaria.ToList().OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum());
            }

            // Arrears use the same codes as regular payrolls and pass Nominas to
            // GetBCCPagoDirecto.
            if (Atrasos != null && Atrasos.Count() > 0)
            {

                var cotizaciones = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())));
                var extraordinaria = Atrasos.SelectMany(n => n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())));

                importe = cotizaciones.ToList().Select(c => c.Base).Sum()
                          - (extraordinaria.ToList().OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + extraordinaria.ToList().OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum())
                          + GetBCCPagoDirecto(Nominas, false);

               

            }

            return importe;
        }

        /// <summary>
        /// Computes the company contribution for each payroll, settlement or arrear, then adjusts
        /// it by bonus deductions prorated by direct-payment days.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal importe = new decimal();

            // Codes of every Bonificacion whose ClaveDeduccion is "17". The query is deferred and
            // is evaluated where Contains uses it below.
            var codigoBonificaciones = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.ClaveDeduccion == "17").Select(x => x.Codigo);

            if (Nominas != null && Nominas.Count() > 0)
            {

                foreach (var nomina in Nominas)
                {
                    // Takes only the first matching row. A missing row is treated as zero in the
                    // calculation further down.
                    var concepto = nomina.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())).FirstOrDefault();
                    var aportacionEmpresa = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())).FirstOrDefault();

                    decimal incapacidadTemporal = 0;
                    decimal atep = 0;
                    decimal maternidad = 0;
                    decimal embarazoRiesgo = 0;

                    decimal exentoRedReducida = 0;
                    // Without Tramos the four bonus deductions and exentoRedReducida all stay
                    // zero, because the day counts used for proration come from the tramos.
                    if (nomina.Tramos != null)
                    {

                         // From bonus 658, takes the Importe of the first line whose Concepto is
                         // AportacionBCCEmpresa. Bonuses 659 and 660 below are read the same way.
                         var codigoAccidentado = nomina.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                        if (codigoAccidentado != null && codigoAccidentado.Lineas != null && codigoAccidentado.Lineas.Count > 0)
                        {
                            var lineaConceptoAccidentado = codigoAccidentado.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault();

                            if (lineaConceptoAccidentado != null)
                            {
                                incapacidadTemporal = lineaConceptoAccidentado.Importe;
                            }
                        }


                        var codigoAtep = nomina.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                        if (codigoAtep != null && codigoAtep.Lineas != null && codigoAtep.Lineas.Count > 0)
                        {
                            var lineaConceptoAtep = codigoAtep.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault();

                            if (lineaConceptoAtep != null)
                            {
                                atep = lineaConceptoAtep.Importe;
                            }
                        }


                        var codigoRiesgoEmbarazo = nomina.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
                        if (codigoRiesgoEmbarazo != null && codigoRiesgoEmbarazo.Lineas != null && codigoRiesgoEmbarazo.Lineas.Count > 0)
                        {
                            var lineaConceptoRiesgoEmbarazo = codigoRiesgoEmbarazo.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault();

                            if (lineaConceptoRiesgoEmbarazo != null)
                            {
                                embarazoRiesgo = lineaConceptoRiesgoEmbarazo.Importe;
                            }
                        }

                        // Unlike the single-code lookups, this sums the AportacionBCCEmpresa lines
                        // of every bonus whose code appears in codigoBonificaciones.
                        var codigoMaternidad = nomina.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (codigoMaternidad != null && codigoMaternidad.Count() > 0)
                        {
                            var lineas =
                                codigoMaternidad.ToList()
                                    .SelectMany(c => c.Lineas)
                                    .Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString());
                            if (lineas != null && lineas.Count() > 0)
                            {
                                maternidad = lineas.Select(x => x.Importe).Sum();
                            }
                        }

                        // Accumulates the exempt amount: lines of cuota-exoneration bonuses for
                        // ERE days, or for IT days when EsPagoDirecto holds for the bonus's Inicio
                        // to Fin range. Only the E1 and E4 branches use it.
                        var bonificaciones = nomina.Bonificaciones.Where(c => c.ExoneracionCuotas);
                        if (bonificaciones != null && bonificaciones.Count() > 0)
                        {
                            foreach (var item in bonificaciones)
                            {
                                var lineas =
                                    item.Lineas.ToList()
                                        .Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString());
                                if (lineas != null && lineas.Count() > 0)
                                {
                                    foreach (var ls in lineas)
                                    {

                                        if (ls.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaERE || (ls.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaIT && EsPagoDirecto(nomina.Tramos, item.Inicio, item.Fin)))
                                        {
                                            exentoRedReducida += ls.Importe;
                                        }
                                    }
                                }
                            }
                        }

                        // Total contributed days across L00 tramos, where a null DiasCotizados
                        // counts as 0. This total is the denominator of the proration.
                        var diasCotizarTotal = nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                        // Days in the direct-payment, maternity and pregnancy-risk tramos, where a
                        // null DiasCotizados counts as 0. This count is the numerator of the
                        // proration.
                        var diasPagoDirecto = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                        // The > 0 checks guard the division. Example: 90 / 30 total days * 10
                        // direct-payment days = 30. incapacidadTemporal is also zeroed unless the
                        // payroll starts before 2022. With no direct-payment days, all four
                        // amounts become 0.
                        incapacidadTemporal = diasPagoDirecto > 0 && diasCotizarTotal > 0 && nomina.FechaInicio.Year < 2022 ? incapacidadTemporal / diasCotizarTotal * diasPagoDirecto : 0;
                        atep = diasPagoDirecto > 0 && diasCotizarTotal > 0 ? atep / diasCotizarTotal * diasPagoDirecto : 0;
                        embarazoRiesgo = diasPagoDirecto > 0 && diasCotizarTotal > 0 ? embarazoRiesgo / diasCotizarTotal * diasPagoDirecto : 0;
                        maternidad = diasPagoDirecto > 0 && diasCotizarTotal > 0 ? maternidad / diasCotizarTotal * diasPagoDirecto : 0;

                    }

                    // Wraps the single payroll in a queryable so the collection-based base helper
                    // can be applied per payroll, which requires Nomina to be assignable to
                    // Sueldo.
                    var listNominas = new List<Sueldo>();
                    listNominas.Add(nomina);
                    var contratoPagoDirecto = this.GetBCCPagoDirectoFormacionMaternidadPaternidad(listNominas.AsQueryable());



                    // For ordinary workers: (Base - deduction + absenteeism) * Porcentaje / 100,
                    // for example (1500 - 100 + 50) * 23.6 / 100 = 342.2. For training workers:
                    // the fixed Aportacion, but only when the worker's Ficha does not apply common
                    // contingencies, otherwise 0.
                    decimal calculo = !nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value ?
                    (((aportacionEmpresa != null ? aportacionEmpresa.Base : 0) - (concepto != null ? concepto.Importe : 0)) + nomina.ImporteCotizadoBaseMinimaAbsentismoCC) * (aportacionEmpresa != null ? aportacionEmpresa.Porcentaje / 100 : 0)
                        : (aportacionEmpresa != null && !nomina.Ficha.AplicaContingenciasComunes() ? aportacionEmpresa.Aportacion : 0);


                    if (contratoPagoDirecto > 0)
                    {
                        // When the contract has a direct-payment base, the rate-based figure is
                        // replaced by the company contribution amount.
                        calculo = (aportacionEmpresa != null ? aportacionEmpresa.Aportacion : 0);
                    }

                    // The deductions are applied after the direct-payment override, so they affect
                    // both the rate-based figure and the overriding figure.
                    calculo = calculo - incapacidadTemporal - atep - embarazoRiesgo + maternidad;

                    // E1 rounds with Redondear before subtracting the exempt amount. E4 replaces
                    // the figure with the exempt amount alone. Any other type leaves calculo
                    // unchanged.
                    if (TipoDCL != null)
                    {
                        if (TipoDCL == TipoDCLRLCEnum.E1)
                            calculo = calculo.Redondear() - exentoRedReducida;

                        if (TipoDCL == TipoDCLRLCEnum.E4)
                            calculo = exentoRedReducida;
                    }

                    importe = importe + calculo;


                }

                // Returning here means Finiquitos and Atrasos are not considered whenever payrolls
                // exist.
                return importe;
            }

            // Finiquitos only decides whether this branch runs; the amounts are read from the
            // receipts attached to NominasDeFiniquitos.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                foreach (var nomina in NominasDeFiniquitos)
                {
                    // Payrolls with no attached settlement receipt add nothing.
                    if (nomina.HasReciboFiniquito)
                    {
                        var concepto = nomina.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString())).FirstOrDefault();
                        var aportacionEmpresa = nomina.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString())).FirstOrDefault();

                        decimal incapacidadTemporal = 0;
                        decimal atep = 0;
                        decimal maternidad = 0;
                        decimal embarazoRiesgo = 0;

                        if (nomina.Tramos != null)
                        {
                            var codigoAccidentado = nomina.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                            var codigoAtep = nomina.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                            var codigoRiesgoEmbarazo = nomina.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();

                            var codigoMaternidad = nomina.ReciboFiniquito.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));


                            if (codigoMaternidad != null && codigoMaternidad.Count() > 0)
                            {
                                // Here the maternity value is the sum of the bonuses' own Importe,
                                // not of their contribution lines.
                                maternidad = codigoMaternidad.Select(c => c.Importe).Sum();
                            }

                            // Days in L13 tramos are the denominator. The numerator below also
                            // counts ERE tramos, unlike the regular-payroll case.
                            var diasEre = nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                            var diasPagoDirecto = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado|| x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                            // Same proration as for payrolls, but with the L13 days as
                            // denominator: for example 60 / 20 * 5 = 15.
                            incapacidadTemporal = diasPagoDirecto > 0 && diasEre > 0 && nomina.FechaInicio.Year < 2022 ?  incapacidadTemporal / diasEre * diasPagoDirecto : 0;
                            atep = diasPagoDirecto > 0 && diasEre > 0 ? atep / diasEre * diasPagoDirecto : 0;
                            embarazoRiesgo = diasPagoDirecto > 0 && diasEre > 0 ? embarazoRiesgo / diasEre * diasPagoDirecto : 0;
                            maternidad = diasPagoDirecto > 0 && diasEre > 0 ? maternidad / diasEre * diasPagoDirecto : 0;
                        }

                        // Same formula as for payrolls, but with no absenteeism term.
                        decimal calculo = !nomina.EsTrabajadorFormacion.HasValue || !nomina.EsTrabajadorFormacion.Value ?
                        (((aportacionEmpresa != null ? aportacionEmpresa.Base : 0) - (concepto != null ? concepto.Importe : 0)) * (aportacionEmpresa != null ? aportacionEmpresa.Porcentaje / 100 : 0))
                        : (aportacionEmpresa != null && !nomina.Ficha.AplicaContingenciasComunes() ? aportacionEmpresa.Aportacion : 0);

                        importe = importe + calculo;

                        // The deductions are applied to the running total right after this
                        // receipt's amount is added.
                        importe = importe - incapacidadTemporal - atep - embarazoRiesgo + maternidad;
                    }
                }
                return importe;
            }

            // Arrears are reached only when both Nominas and Finiquitos are empty or null.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    var concepto = atraso.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())).FirstOrDefault();
                    var aportacionEmpresa = atraso.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())).FirstOrDefault();

                    decimal incapacidadTemporal = 0;
                    decimal atep = 0;
                    decimal maternidad = 0;
                    decimal embarazoRiesgo = 0;

                    if (atraso.Tramos != null)
                    {
                        var codigoAccidentado = atraso.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                        var codigoAtep = atraso.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                        var codigoRiesgoEmbarazo = atraso.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();

                        var codigoMaternidad = atraso.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (codigoMaternidad != null && codigoMaternidad.Count() > 0)
                        {
                            maternidad = codigoMaternidad.Select(c => c.Importe).Sum();
                        }

                        // Days in L03 tramos are the denominator of this branch's proration.
                        var diasLiquidacion = atraso.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L03).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                        var diasPagoDirecto = atraso.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();


                        incapacidadTemporal = diasPagoDirecto > 0 && diasLiquidacion > 0 && atraso.FechaInicio.Year < 2022 ? incapacidadTemporal / diasLiquidacion * diasPagoDirecto : 0;
                        atep = diasPagoDirecto > 0 && diasLiquidacion > 0 ? atep / diasLiquidacion * diasPagoDirecto : 0;
                        embarazoRiesgo = diasPagoDirecto > 0 && diasLiquidacion > 0 ? embarazoRiesgo / diasLiquidacion * diasPagoDirecto : 0;
                        maternidad = diasPagoDirecto > 0 && diasLiquidacion > 0 ? maternidad / diasLiquidacion * diasPagoDirecto : 0;
                    }

                    // Training workers in arrears always get the fixed Aportacion, with no
                    // AplicaContingenciasComunes check.
                    decimal calculo = !atraso.EsTrabajadorFormacion.HasValue || !atraso.EsTrabajadorFormacion.Value ?
                (((aportacionEmpresa != null ? aportacionEmpresa.Base : 0) - (concepto != null ? concepto.Importe : 0)) * (aportacionEmpresa != null ? aportacionEmpresa.Porcentaje / 100 : 0))

                :  (aportacionEmpresa != null ? aportacionEmpresa.Aportacion : 0);
                    

                    importe = importe + calculo;

                    // Each arrear's prorated deductions are subtracted from the accumulated total
                    // and its maternity amount is added.
                    importe = importe - incapacidadTemporal - atep - embarazoRiesgo + maternidad;
                }
                return importe;
            }


            // Reached only when all three sources are null or empty.
            return 0;
        }

    }
}
