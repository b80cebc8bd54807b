/*
 * Computes the common-contingencies base and amount for the period FechaInicio–FechaFin from the
 * payslips, settlement receipts, arrears and liquidations given to the constructor. CalcularBase
 * reads the DeduccionBCCTrabajador concept (DeduccionBCCTrabajadorVacacionesNoDisfrutadas for
 * settlements) from every non-empty source and adds base-class adjustments, and liquidation
 * tranches take over when present. CalcularImporte instead uses only the first non-empty source,
 * in the order payslips, settlements, arrears, liquidations. Payslips, arrears and liquidations go
 * through GetCuota and settlements are worked out inline. Both paths apply worker and employer
 * percentages, subtract prorated subsidy bonuses and add training-related amounts, and GetCuota
 * also applies fee exemptions by DCL type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Supplies the common-contingencies versions of CalcularBase and CalcularImporte, reading the
    /// document collections and the repository factory held by ImporteDesglosadoCalculator.
    /// </summary>
    public class ContingenciasComunesCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Only forwards its arguments to the base class. The last three parameters default to
        /// null, and every method here checks for null before using a collection, so a calculator
        /// built with only payslips, arrears and settlements never reaches the liquidation paths.
        /// </summary>
        public ContingenciasComunesCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, IQueryable<Nomina> nominasDeFiniquitos = null, IQueryable<Liquidacion> liquidaciones = null, TipoDCLRLCEnum? tipoDCL = null)
            : base(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, liquidaciones, tipoDCL)
        {
        }

        #region BCC

        /// <summary>
        /// Unlike CalcularImporte, every non-empty source is visited in turn, and each one can
        /// change the running result.
        /// </summary>
        public override decimal CalcularBase()
        {
            // Stays zero when no source has rows, so an empty calculator returns 0.
            var result = 0.0m;

            if (Nominas != null && Nominas.Count() > 0)
            {
                // Codes are stored as strings, so the enum is cast to int and turned into text
                // before comparing. A code stored with leading zeros or spaces would not match.
                var conceptos400 = Nominas.SelectMany(n => n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())));
                if (conceptos400 != null && conceptos400.Count() > 0)
                {
                    // Salary concepts give their Importe and employer contribution concepts give
                    // their Base. OfType splits the mixed concept list by runtime type, and a
                    // concept of any other type adds nothing.
                    result = conceptos400.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + conceptos400.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                }

                // Takes off the amount each payslip had contributed on the minimum base for
                // absenteeism. This runs even when no matching concept was found, so the result
                // can go below zero.
                result -= Nominas.Select(x => x.ImporteCotizadoBaseMinimaAbsentismoCC).Sum();
                // Both helpers come from the base class and receive the whole payslip set at once.
                result += GetBCCSinPrestacionNoPagoDirecto(Nominas) + GetBCCPracticasNoRemuneradas(Nominas);
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Settlement receipts are matched on the unused-holiday deduction concept, not on
                // the plain worker deduction used for payslips and arrears.
                var conceptos410 = Finiquitos.SelectMany(n => n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString())));
                if (conceptos410 != null && conceptos410.Count() > 0)
                {
                    result = conceptos410.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + conceptos410.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                }
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var conceptos400 = Atrasos.SelectMany(n => n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())));
                if (conceptos400 != null && conceptos400.Count() > 0)
                {
                    result = conceptos400.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + conceptos400.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                }
                // Arrears get the same base-class additions as payslips but no absenteeism
                // deduction.
                result += GetBCCSinPrestacionNoPagoDirecto(Atrasos) + GetBCCPracticasNoRemuneradas(Atrasos);
            }

            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                // Liquidaciones are checked last, so when present they overwrite whatever
                // payslips, settlements or arrears gave. Tranches count if they overlap the filing
                // period in any way: starting before and ending inside, lying fully inside, ending
                // inside, starting inside, or spanning it.
                result = Liquidaciones.SelectMany(y => y.Tramos.Where(x => x.FechaInicio <= this.FechaInicio && x.FechaFin >= this.FechaInicio || x.FechaInicio >= this.FechaInicio && x.FechaFin <= this.FechaFin || x.FechaFin >= this.FechaInicio && x.FechaFin <= this.FechaFin || x.FechaInicio <= FechaInicio && x.FechaFin >= this.FechaFin || x.FechaInicio >= this.FechaInicio && x.FechaInicio <= this.FechaFin)).Sum(x => x.BCC).Safe();
            }

            return result;
        }
        #endregion

        #region Importe
        /// <summary>
        /// Each branch returns as soon as its source has rows, so with both payslips and arrears
        /// present only the payslips are counted. Returns 0 when every source is null or empty.
        /// </summary>
        public override decimal CalcularImporte()
        {
            // Running total for the chosen source, one amount added per document.
            var importeReducciones = 0.0m;
            // Codes of the bonuses that count as reductions: type R with deduction key 06, or type
            // B with key 07. Since && binds tighter than ||, each pair is tested on its own.
            // GetCuota and the settlement loop pass these codes to Contains.
            var codigoBonificacionesReducciones = this.RepositoryFactory.GetAll<Bonificacion>().Where(x => x.CodigoTipo == "R" && x.ClaveDeduccion == "06" || x.CodigoTipo == "B" && x.ClaveDeduccion == "07").Select(x => x.Codigo);

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                foreach (var nomina in this.Nominas)
                {
                    importeReducciones += GetCuota(codigoBonificacionesReducciones, nomina);

                }

                return importeReducciones;
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // The loop runs over NominasDeFiniquitos even though the guard tests Finiquitos,
                // and only entries with a settlement receipt attached are used.
                foreach (var reciboFiniquito in this.NominasDeFiniquitos)
                {
                    if (reciboFiniquito.HasReciboFiniquito)
                    {
                        // The settlement's three inputs: the worker's unused-holiday salary
                        // concept, the employer's worker-deduction contribution and the employer's
                        // unused-holiday contribution. A missing one is null, and the code below
                        // then treats its share as zero.
                        var conceptoSalarialNomina = reciboFiniquito.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString())).FirstOrDefault();
                        var conceptoAportacion400 = reciboFiniquito.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())).FirstOrDefault();
                        var conceptoAportacion609 = reciboFiniquito.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString())).FirstOrDefault();

                        var reduccionSubvencion = 0.0m;
                        var reduccionSubvencionTrabajadorFormacion = 0.0m;
                        var reduccionSubvencionPagoDirecto = 0.0m;
                        var deducidoPorPagoDirectoFC = 0.0m;
                        var addPracticasAFinaniqueits = 0.0m;

                        // All subsidy and training amounts stay zero when the payslip has no
                        // tranches.
                        if (reciboFiniquito.Tramos != null)
                        {
                            var bonificacion658 = reciboFiniquito.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                            var bonificacion659 = reciboFiniquito.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                            var bonificacion660 = reciboFiniquito.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
                            var bonificacion661 = reciboFiniquito.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 661).FirstOrDefault();
                            var bonificaciones_aux = reciboFiniquito.ReciboFiniquito.Bonificaciones.ToList();

                            // In this branch the day count used for prorating is the sum of the
                            // L13 liquidation tranches. A tranche with no DiasCotizados counts as
                            // zero days.
                            var diasAT = reciboFiniquito.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0.0m);
                            // Days spent in direct-payment sick or accident leave, maternity,
                            // total or partial ERE and pregnancy risk, including the
                            // partially-worked variants.
                            var diasILT = reciboFiniquito.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto ||
                                                                    x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal ||
                                                                    x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0.0m);

                            // Example: 30 L13 days with 10 leave days gives 20 worked days.
                            var diasTrabajados = diasAT - diasILT;

                            // Each bonus is prorated to the worked days. With a 658 bonus of 60,
                            // diasAT 30 and diasTrabajados 20, the result is 60 / 30 × 20 = 40.
                            // Code 658 only applies to payslips starting before 2022, and the
                            // diasAT > 0 guard prevents division by zero.
                            reduccionSubvencion = bonificacion658 != null && diasAT > 0.0m && reciboFiniquito.FechaInicio.Year < 2022 ? (bonificacion658.Importe / diasAT) * diasTrabajados : 0.0m;
                            reduccionSubvencionTrabajadorFormacion = bonificacion659 != null && diasAT > 0.0m ? (bonificacion659.Importe / diasAT) * diasTrabajados : 0.0m;
                            reduccionSubvencionPagoDirecto = bonificacion660 != null && diasAT > 0.0m ? (bonificacion660.Importe / diasAT) * diasTrabajados : 0.0m;
                            deducidoPorPagoDirectoFC = bonificacion661 != null && diasAT > 0.0m ? (bonificacion661.Importe / diasAT) * diasTrabajados : 0.0m;

                            #region practicas
                            addPracticasAFinaniqueits = 0.0m;
                            var reduccionPracticasPagoDirecto = 0.0m;

                            // Training amounts are gathered only when the receipt explicitly marks
                            // a training worker. A null or false flag leaves both sums at zero.
                            if (reciboFiniquito.ReciboFiniquito.EsTrabajadorFormacion.HasValue)
                            {
                                if (reciboFiniquito.ReciboFiniquito.EsTrabajadorFormacion.Value)
                                {
                                    if (bonificaciones_aux != null)
                                    {
                                        foreach (var bonificacion in bonificaciones_aux)
                                        {
                                            // Reduction bonuses add their unused-holiday concept
                                            // lines here, and these get prorated later.
                                            // ReduccionPracticas lines go to a separate sum that
                                            // is added whole.
                                            if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0 && codigoBonificacionesReducciones.Contains(bonificacion.Codigo))
                                            {
                                                addPracticasAFinaniqueits += bonificacion.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).Sum(x => x.Importe);
                                            }

                                            if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0 && bonificacion.Codigo == ConceptosNominaEnum.ReduccionPracticas.GetIntValue())
                                            {
                                                reduccionPracticasPagoDirecto += bonificacion.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).Sum(x => x.Importe);
                                            }
                                        }
                                    }
                                }
                            }

                            addPracticasAFinaniqueits = bonificaciones_aux != null && diasAT > 0.0m ? (addPracticasAFinaniqueits / diasAT) * diasTrabajados : 0.0m; //se suman las practicas expandidas a finiquitos
                            addPracticasAFinaniqueits += reduccionPracticasPagoDirecto; // se trae el importe de las practicas tal cual viene en la lier
                            #endregion
                        }

                        var importeReduccionCCPagoDto = 0.0m;

                        // For a training worker with the concept present, the stored Deduccion is
                        // used as it is. Otherwise it is recomputed as Cantidad percent of Importe
                        // and rounded. Example: 4.7 % of 1000 gives 47.
                        if (reciboFiniquito.EsTrabajadorFormacion.HasValue && reciboFiniquito.EsTrabajadorFormacion.Value && conceptoSalarialNomina != null)
                        {
                            importeReduccionCCPagoDto = conceptoSalarialNomina.Deduccion;
                        }
                        else
                        {
                            importeReduccionCCPagoDto = conceptoSalarialNomina != null ? (conceptoSalarialNomina.Cantidad / 100 * conceptoSalarialNomina.Importe).Redondear() : 0.0m;
                        }

                        var importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo = 0.0m;

                        // Same choice for the employer contribution: the stored Aportacion for
                        // training workers, otherwise Porcentaje percent of Base, rounded.
                        if (reciboFiniquito.EsTrabajadorFormacion.HasValue && reciboFiniquito.EsTrabajadorFormacion.Value && conceptoAportacion400 != null)
                        {
                            importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo = conceptoAportacion400.Aportacion;
                        }
                        else
                        {
                            importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo = conceptoAportacion400 != null ? (conceptoAportacion400.Porcentaje / 100 * conceptoAportacion400.Base).Redondear() : 0.0m;
                        }

                        var importeRegimenGeneral = importeReduccionCCPagoDto + importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo;

                        var importeHogar = 0.0m;

                        if (reciboFiniquito.EsTrabajadorFormacion.HasValue && reciboFiniquito.EsTrabajadorFormacion.Value && conceptoAportacion609 != null)
                        {
                            importeHogar = conceptoAportacion609.Aportacion;
                        }
                        else
                        {
                            // The base is the salary concept's Importe, or the employer
                            // contribution's Base when that concept is missing. It is multiplied
                            // by the unused-holiday employer percentage, and a missing percentage
                            // concept makes the product zero.
                            importeHogar = ((conceptoSalarialNomina != null ? conceptoSalarialNomina.Importe : (conceptoAportacion400 != null ? conceptoAportacion400.Base : 0.0m)) * (conceptoAportacion609 != null ? conceptoAportacion609.Porcentaje / 100 : 0.0m)).Redondear();
                        }

                        var result = importeRegimenGeneral + importeHogar;
                        // Subsidy bonuses lower the amount, while training amounts and the 661
                        // bonus raise it.
                        result = result - reduccionSubvencion - reduccionSubvencionTrabajadorFormacion - reduccionSubvencionPagoDirecto + addPracticasAFinaniqueits + deducidoPorPagoDirectoFC;
                        importeReducciones += result;
                    }
                }

                return importeReducciones;
            }

            // Reached only when there are no payslips and no settlements.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in this.Atrasos)
                {
                    importeReducciones += GetCuota(codigoBonificacionesReducciones, atraso);
                }

                return importeReducciones;
            }

            // Reached only when every other source is empty. Each liquidation is passed to
            // GetCuota as a Liquidacion.
            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                foreach (var liquidacion in this.Liquidaciones)
                {
                    importeReducciones += GetCuota(codigoBonificacionesReducciones, liquidacion);
                }
                return importeReducciones;
            }

            return 0.0m;
        }

        /// <summary>
        /// Works out one document's amount. It picks the concepts by the type argument, prorates
        /// subsidy bonuses over L00 days, adds training amounts, then applies worker and employer
        /// percentages to the concept base plus the base-class BCC adjustment. After that it
        /// deducts the employer contribution when there is direct-payment training or
        /// maternity/paternity base, and applies exemptions by DCL type, rounding the result.
        /// </summary>
        private decimal GetCuota<TSueldo>(IQueryable<int> codigoBonificacionesReducciones, TSueldo sueldo)
            where TSueldo : Sueldo
        {
            var importeReducciones = 0.0m;

            IList<ConceptoSalarialNomina> conceptosSalariales = null;
            IList<ConceptoAportacionEmpresa> aportacionesEmpresa = null;

            // The check is on the generic type argument, not the runtime type. Callers pass
            // Nomina, Atraso or Liquidacion, and any other type argument leaves both lists null,
            // so the lookups below throw.
            if (typeof(TSueldo) == typeof(Nomina))
            {
                conceptosSalariales = (sueldo as Nomina).ConceptosSalariales;
                aportacionesEmpresa = (sueldo as Nomina).AportacionesEmpresa;
                // Only payslips load the absenteeism minimum-base amount. The variable is used
                // later as a deduction from the employer base, not as a running total.
                importeReducciones = (sueldo as Nomina).ImporteCotizadoBaseMinimaAbsentismoCC;
            }
            else if (typeof(TSueldo) == typeof(Atraso))
            {
                conceptosSalariales = (sueldo as Atraso).ConceptosSalariales;
                aportacionesEmpresa = (sueldo as Atraso).AportacionesEmpresa;
            }
            else if (typeof(TSueldo) == typeof(Liquidacion))
            {
                conceptosSalariales = (sueldo as Liquidacion).ConceptosSalariales;
                aportacionesEmpresa = (sueldo as Liquidacion).AportacionesEmpresa;
            }

            var conceptoSalarialNomina = conceptosSalariales.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())).FirstOrDefault();
            var conceptoAportacion400 = aportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString())).FirstOrDefault();
            // The employer's BCC contribution. Its percentage drives importeHogar, and its lines
            // and Aportacion are used for exemptions and the FC-CO deduction.
            var conceptoAportacion601 = aportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())).FirstOrDefault();

            var reduccionSubvencion = 0.0m;
            var reduccionSubvencionTrabajadorFormacion = 0.0m;
            var reduccionSubvencionPagoDirecto = 0.0m;
            var deducidoPorPagoDirectoFC = 0.0m;

            var addPracticasAFinaniqueits = 0.0m;
            var importeExoneracionCuotas = 0.0m;

            if (sueldo.Tramos != null)
            {
                var bonificacion658 = sueldo.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();
                var bonificacion659 = sueldo.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();
                var bonificacion660 = sueldo.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();
                var bonificacion661 = sueldo.Bonificaciones.Where(x => x.Codigo == 661).FirstOrDefault();
                var bonificaciones_aux = sueldo.Bonificaciones.ToList();
                // Bonuses flagged ExoneracionCuotasMenor100 supply the exemption total used by the
                // DCL-type rules at the end.
                var bonificacionesExoneracion = sueldo.Bonificaciones.Where(c => c.ExoneracionCuotasMenor100);

                if (bonificacionesExoneracion != null && bonificacionesExoneracion.Count() > 0)
                {
                    foreach (var bonificacionExoneracion in bonificacionesExoneracion)
                    {
                        var lineas601 = bonificacionExoneracion.Lineas.ToList().Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString());
                        if (lineas601 != null && lineas601.Count() > 0)
                        {
                            foreach (var linea in lineas601)
                            {
                                // Counts lines whose day type is the enum default, plus BajaIT
                                // lines whose bonus period is not direct payment according to
                                // EsPagoDirecto. Lines of any other day type add nothing.
                                if (linea.TipoDiaBonificado != TipoDiaBonificadoEnum.BajaIT || !EsPagoDirecto(sueldo.Tramos, bonificacionExoneracion.Inicio, bonificacionExoneracion.Fin))
                                {
                                    if (linea.TipoDiaBonificado == default(TipoDiaBonificadoEnum) || linea.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaIT && !EsPagoDirecto(sueldo.Tramos, bonificacionExoneracion.Inicio, bonificacionExoneracion.Fin))
                                    {
                                        importeExoneracionCuotas += linea.Importe;
                                    }
                                }
                            }
                        }
                    }
                }

                // Here the prorating days are the L00 tranches, and worked days are those minus
                // the leave tranches. Example: 30 − 10 = 20.
                var dias = sueldo.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0.0m);

                var diasAT = sueldo.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto ||
                                                        x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal ||
                                                        x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0.0m);

                var diasTrabajados = dias - diasAT;

                // Same proration as for settlements but over dias. With a 659 bonus of 90, dias 30
                // and 20 worked days, the result is 90 / 30 × 20 = 60.
                reduccionSubvencion = bonificacion658 != null && dias > 0.0m && sueldo.FechaInicio.Year < 2022 ? (bonificacion658.Importe / dias) * diasTrabajados : 0.0m;
                reduccionSubvencionTrabajadorFormacion = bonificacion659 != null && dias > 0.0m ? (bonificacion659.Importe / dias) * diasTrabajados : 0.0m;
                reduccionSubvencionPagoDirecto = bonificacion660 != null && dias > 0.0m ? (bonificacion660.Importe / dias) * diasTrabajados : 0.0m;
                deducidoPorPagoDirectoFC = bonificacion661 != null && dias > 0.0m ? (bonificacion661.Importe / dias) * diasTrabajados : 0.0m;

                #region practicas
                addPracticasAFinaniqueits = 0.0m;
                var reduccionPracticasPagoDirecto = 0.0m;

                // Matches the settlement version, except that it reads the worker deduction
                // concept instead of the unused-holiday one.
                if (sueldo.EsTrabajadorFormacion.HasValue)
                {
                    if (sueldo.EsTrabajadorFormacion.Value)
                    {
                        if (bonificaciones_aux != null)
                        {
                            foreach (var bonificacion in bonificaciones_aux)
                            {
                                if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0 && codigoBonificacionesReducciones.Contains(bonificacion.Codigo))
                                {
                                    addPracticasAFinaniqueits += bonificacion.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()).Sum(x => x.Importe);
                                }

                                if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0 && bonificacion.Codigo == ConceptosNominaEnum.ReduccionPracticas.GetIntValue())
                                {
                                    reduccionPracticasPagoDirecto += bonificacion.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()).Sum(x => x.Importe);
                                }
                            }
                        }
                    }
                }

                addPracticasAFinaniqueits = bonificaciones_aux != null && dias > 0.0m ? (addPracticasAFinaniqueits / dias) * diasTrabajados : 0.0m; //se suman las practicas expandidas a finiquitos
                addPracticasAFinaniqueits += reduccionPracticasPagoDirecto; // se trae el importe de las practicas tal cual viene en la lier
                #endregion
            }

            // Wraps the single document in a list so the base-class helper, which takes a query,
            // can be reused.
            var bccSinPrestacionNoPagoDirecto = this.GetBCCSinPrestacionNoPagoDirecto(new List<Sueldo>() { sueldo }.AsQueryable());

            var result = 0.0m;

            var importeReduccionCCPagoDto = 0.0m;

            if (sueldo.EsTrabajadorFormacion.HasValue && sueldo.EsTrabajadorFormacion.Value && conceptoSalarialNomina != null)
            {
                importeReduccionCCPagoDto = conceptoSalarialNomina.Deduccion;
            }
            else
            {
                // The BCC adjustment is charged at the same worker percentage as the concept.
                // Example: Importe 1000, Cantidad 4.7 and adjustment 100 give 47 + 4.7 = 51.7.
                // Nothing is rounded until the final return.
                importeReduccionCCPagoDto = conceptoSalarialNomina != null ? conceptoSalarialNomina.Importe * conceptoSalarialNomina.Cantidad / 100 + bccSinPrestacionNoPagoDirecto * conceptoSalarialNomina.Cantidad / 100 : 0.0m;
            }

            var importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo = 0.0m;

            if (sueldo.EsTrabajadorFormacion.HasValue && sueldo.EsTrabajadorFormacion.Value && conceptoAportacion400 != null)
            {
                importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo = conceptoAportacion400.Aportacion;
            }
            else
            {
                // Employer counterpart: the same percentage is applied to the Base and to the
                // adjustment.
                importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo = conceptoAportacion400 != null ? conceptoAportacion400.Base * conceptoAportacion400.Porcentaje / 100 + bccSinPrestacionNoPagoDirecto * conceptoAportacion400.Porcentaje / 100 : 0.0m;
            }

            var importeRegimenGeneral = importeReduccionCCPagoDto + importeReduccionCCTrabajadorJornadaComplementariaFijoDiscontinuo;

            var importeHogar = 0.0m;

            if (sueldo.EsTrabajadorFormacion.HasValue && sueldo.EsTrabajadorFormacion.Value && conceptoAportacion601 != null)
            {
                importeHogar = conceptoAportacion601.Aportacion;
            }
            else
            {
                // The base is the salary Importe, or the contribution Base when the salary concept
                // is missing, plus the adjustment minus the payslip absenteeism amount. Example:
                // (1000 + 100 − 50) × 23.6 % = 247.8. It is zero when the BCC employer
                // contribution is missing.
                importeHogar = (conceptoSalarialNomina != null ? conceptoSalarialNomina.Importe + bccSinPrestacionNoPagoDirecto - importeReducciones : (conceptoAportacion400 != null ? conceptoAportacion400.Base + bccSinPrestacionNoPagoDirecto - importeReducciones : 0.0m))
                                * (conceptoAportacion601 != null ? conceptoAportacion601.Porcentaje / 100 : 0.0m);
            }

            result += importeRegimenGeneral + importeHogar;

            result = result - reduccionSubvencion - reduccionSubvencionTrabajadorFormacion - reduccionSubvencionPagoDirecto + addPracticasAFinaniqueits + deducidoPorPagoDirectoFC;

            #region Imponibles FC-CO
            var sueldos = new List<Sueldo>();
            sueldos.Add(sueldo);
            // When this document has any direct-payment base for training or maternity/paternity,
            // the employer BCC contribution is taken off in full.
            var resultImporteNominaImponible = this.GetBCCPagoDirectoFormacionMaternidadPaternidad(sueldos.AsQueryable());
            if (resultImporteNominaImponible > 0.0m)
            {
                result -= conceptoAportacion601 != null ? conceptoAportacion601.Aportacion : 0.0m;
            }
            #endregion

            // E1 takes the exemption total off the amount, and E4 replaces the amount with only
            // the exemption total. Other DCL types, or no type, leave it unchanged.
            if (this.TipoDCL.HasValue)
            {
                if (this.TipoDCL.Value == TipoDCLRLCEnum.E1)
                {
                    result = result - importeExoneracionCuotas;
                }
                else if (this.TipoDCL.Value == TipoDCLRLCEnum.E4)
                {
                    result = importeExoneracionCuotas;
                }
            }

            // Rounding happens only here, so the intermediate products above keep their full
            // decimal precision.
            return result.Redondear();
        }
        #endregion
    }
}
