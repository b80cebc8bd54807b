/*
 * Works out the company's FOGASA contribution for a set of payrolls (Nomina), arrears (Atraso) and
 * settlement receipts (ReciboFiniquito), as a contribution base and as an amount. CalcularBase and
 * CalcularImporte each look first for documents that carry the company contribution concept, then
 * build a base from absence minimum-base amounts and from the base class helpers
 * GetBCPMaternidadPaternidad and GetBCPPagoDirecto. CalcularImporte applies the concept's
 * percentage to that base per document. It then subtracts three bonus amounts prorated by days and
 * adds others selected through the Bonificacion repository. ImporteLinea reads one concept line
 * out of a bonus and is used only by the arrears path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Gives the payroll, arrears and settlement forms of the FOGASA company contribution; the
    /// collections are only read here.
    /// </summary>
    public class FogasaCotizEmpresaCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// The three remaining base-constructor arguments are passed as null, so this calculator
        /// works only from the three collections and the repository factory.
        /// </summary>
        public FogasaCotizEmpresaCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {

        }


        /// <summary>
        /// Each of the three blocks below writes importe by plain assignment, so when several
        /// collections qualify, the value set by the last qualifying block is returned. If none
        /// qualifies the base is 0.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal importe = 0;
            // Payrolls count only if at least one of them carries the AportacionFogasaEmpresa
            // concept among its company contributions.
            if (Nominas != null && Nominas.Count() > 0)
            {
                IQueryable<ConceptoAportacionEmpresa> aportaciones = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())));
                if (aportaciones != null && aportaciones.Count() > 0)
                {

                    // The payroll base is the maternity/paternity helper plus the summed
                    // ImporteCotizadoBaseMinimaAbsentismoCP plus the direct-payment helper, all
                    // taken over every payroll and not just those carrying the concept.
                    importe = GetBCPMaternidadPaternidad(Nominas.ToList()) +
                          Nominas.Sum(x => x.ImporteCotizadoBaseMinimaAbsentismoCP) +
                          GetBCPPagoDirecto(Nominas, true);

                }
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Settlements are matched on the unused-holidays variant of the concept, not on
                // AportacionFogasaEmpresa.
                IQueryable<ConceptoAportacionEmpresa> aportacionesfiniquitos = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas).ToString())));
                if (aportacionesfiniquitos != null && aportacionesfiniquitos.Count() > 0)
                {
                    // Unlike the payroll base, settlements and arrears add no absence minimum-base
                    // amount, only the two helper results.
                    importe = GetBCPMaternidadPaternidad(Finiquitos.ToList()) +
                          GetBCPPagoDirecto(Finiquitos, true);
                }
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                IQueryable<ConceptoAportacionEmpresa> aportacionesatrasos = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())));
                if (aportacionesatrasos != null && aportacionesatrasos.Count() > 0)
                {
                    importe = GetBCPMaternidadPaternidad(Atrasos.ToList()) +
                          GetBCPPagoDirecto(Atrasos, true);
                }
            }
            return importe;
        }

        /// <summary>
        /// Payrolls take priority: if any exist, their total is returned and settlements and
        /// arrears are not looked at. Settlements are used only when there are no payrolls, and
        /// arrears only when there are neither. With all three empty the result is 0.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal importe = 0;
            // Codes of every Bonificacion whose ClaveDeduccion is "17"; the bonuses with these
            // codes are added back onto the amount further down.
            IQueryable<int> codigoBonificaciones = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.ClaveDeduccion == "17").Select(x => x.Codigo);
            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach (Nomina nomina in Nominas)
                {
                    // Only the first matching contribution concept is used; when there is none,
                    // the percentage and the fixed contribution both count as 0.
                    ConceptoAportacionEmpresa aportacion = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())).FirstOrDefault();
                    decimal ininc = 0;
                    decimal rh = 0;
                    decimal ri = 0;
                    decimal ele = 0;
                    decimal atbcc = 0;

                    // When Tramos is null, all adjustments stay 0, and only the CC minimum-base
                    // amount times the percentage (or the fixed contribution) is added.
                    if (nomina.Tramos != null)
                    {
                        //Bonificaciones a descontar: ERE TE IT
                        BonificacionNomina breTE = nomina.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();//(658,659, 660) ERE
                        // The amount comes from the bonus line for the FOGASA concept, not from
                        // the bonus total.
                        if (breTE != null && breTE.Lineas != null && breTE.Lineas.Count > 0)
                        {
                            LineaBonificacionNomina lineaERETE = breTE.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()).FirstOrDefault();
                            if (lineaERETE != null)
                            {
                                ininc = lineaERETE.Importe;
                            }
                        }

                        BonificacionNomina breTP = nomina.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();//(658,659, 660) ERE
                        if (breTP != null && breTP.Lineas != null && breTP.Lineas.Count > 0)
                        {
                            LineaBonificacionNomina lineaERETP = breTP.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()).FirstOrDefault();
                            if (lineaERETP != null)
                            {
                                rh = lineaERETP.Importe;
                            }
                        }

                        BonificacionNomina bit = nomina.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();//(658,659, 660) ERE
                        if (bit != null && bit.Lineas != null && bit.Lineas.Count > 0)
                        {
                            LineaBonificacionNomina lineaBoti = bit.Lineas.Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()).FirstOrDefault();
                            if (lineaBoti != null)
                            {
                                ri = lineaBoti.Importe;
                            }
                        }

                        IEnumerable<BonificacionNomina> atbo = nomina.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));

                        if (atbo != null && atbo.Count() > 0)
                        {
                            // Lines of every repository-selected bonus are flattened and then
                            // filtered to the FOGASA concept before being summed.
                            IEnumerable<LineaBonificacionNomina> losbonCE = atbo.SelectMany(c => c.Lineas).ToList().Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString());
                            if (losbonCE != null && losbonCE.Count() > 0)
                            {
                                ele = losbonCE.Select(x => x.Importe).Sum();
                            }
                        }

                        // dc is the sum of DiasCotizados over L00 tramos, counting null as 0. It
                        // is the divisor for all four prorations below.
                        decimal dc = nomina.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();
                        // ddc is the sum of days over the listed sick, accident, maternity, ERE
                        // and pregnancy-risk tramo types.
                        decimal ddc = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                        // Each bonus is scaled by ddc/dc, and becomes 0 when either count is 0, so
                        // there is no division by zero. Example: rh = 60, dc = 30, ddc = 10 gives
                        // (60/30)*10 = 20. ininc is prorated only when the payroll starts before
                        // 2022, otherwise it is dropped.
                        ininc = ddc > 0 && dc > 0 && nomina.FechaInicio.Year < 2022 ? (ininc / dc) * ddc : 0;
                        rh = ddc > 0 && dc > 0 ? (rh / dc) * ddc : 0;
                        ri = ddc > 0 && dc > 0 ? (ri / dc) * ddc : 0;
                        ele = ddc > 0 && dc > 0 ? (ele / dc) * ddc : 0;

                        // The base helpers take collections, so the single payroll is wrapped in a
                        // one-item list.
                        IList<Nomina> nominas = new List<Nomina>();
                        nominas.Add(nomina);
                        atbcc = GetBCPMaternidadPaternidad(nominas) + GetBCPPagoDirecto(nominas.ToList().AsQueryable(), true);
                    }



                    // Trainee payrolls add the concept's fixed Aportacion. Other payrolls add (CC
                    // minimum-base amount + atbcc) times Porcentaje/100. For example, 1000 + 200
                    // at Porcentaje 0.2 gives 1200 * 0.002 = 2.4.
                    importe = importe + ((nomina.EsTrabajadorFormacion.HasValue && nomina.EsTrabajadorFormacion.Value) ? (aportacion != null ? aportacion.Aportacion : 0) :
                        ((nomina.ImporteCotizadoBaseMinimaAbsentismoCC + atbcc) * (aportacion != null ? (aportacion.Porcentaje / 100) : 0)));



                    // The three prorated bonuses reduce the amount and the repository-selected
                    // bonuses increase it, so the running total can go negative.
                    importe = importe - ininc - rh - ri + ele;
                }
                return importe;
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Iterates NominasDeFiniquitos from the base class rather than Finiquitos itself,
                // and skips entries without a ReciboFiniquito.
                foreach (Nomina niq in NominasDeFiniquitos)
                {
                    if (niq.HasReciboFiniquito)
                    {

                        ConceptoAportacionEmpresa aportacion = niq.ReciboFiniquito.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas).ToString())).FirstOrDefault();
                        decimal ininc = 0;
                        decimal rh = 0;
                        decimal ri = 0;
                        decimal ele = 0;
                        decimal atbcc = 0;

                        if (niq.Tramos != null)
                        {
                            //Bonificaciones a descontar: ERE TE IT
                            BonificacionNomina breTE = niq.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();//(658,659, 660) ERE
                            BonificacionNomina breTP = niq.ReciboFiniquito.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();//(658,659, 660) ERE
                            BonificacionNomina bit = niq.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();//(658,659, 660) ERE
                            IEnumerable<BonificacionNomina> atbo = niq.ReciboFiniquito.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                            if (atbo != null && atbo.Count() > 0)
                            {
                                // Here ele sums the Importe of the whole matching bonuses, not of
                                // their FOGASA concept lines as in the payroll path.
                                ele = atbo.Select(c => c.Importe).Sum();
                            }
                            // For settlements the day divisor comes from L13 tramos instead of
                            // L00.
                            decimal dc = niq.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();
                            decimal ddc = niq.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                            ininc = ddc > 0 && dc > 0 && niq.FechaInicio.Year < 2022 ? (ininc / dc) * ddc : 0;
                            rh = ddc > 0 && dc > 0 ? (rh / dc) * ddc : 0;
                            ri = ddc > 0 && dc > 0 ? (ri / dc) * ddc : 0;
                            ele = ddc > 0 && dc > 0 ? (ele / dc) * ddc : 0;

                            IList<ReciboFiniquito> finiquitos = new List<ReciboFiniquito>();
                            finiquitos.Add(niq.ReciboFiniquito);
                            // The base helpers get the settlement receipt, while the tramos used
                            // for the day counts come from the payroll that owns it.
                            atbcc = GetBCPMaternidadPaternidad(finiquitos) + GetBCPPagoDirecto(finiquitos.ToList().AsQueryable(), true);
                        }



                        // Non-trainee settlements multiply only atbcc by the percentage; there is
                        // no CC minimum-base term as there is for payrolls.
                        importe = importe + ((niq.EsTrabajadorFormacion.HasValue && niq.EsTrabajadorFormacion.Value) ? (aportacion != null ? aportacion.Aportacion : 0) :
                            ((atbcc) * (aportacion != null ? (aportacion.Porcentaje / 100) : 0)));



                        importe = importe - ininc - rh - ri + ele;
                    }
                }
                return importe;
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (Atraso atr in Atrasos)
                {
                    ConceptoAportacionEmpresa aportacion = atr.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())).FirstOrDefault();
                    decimal ininc = 0;
                    decimal rh = 0;
                    decimal ri = 0;
                    decimal ele = 0;
                    decimal atbcc = 0;

                    if (atr.Tramos != null)
                    {
                        //Bonificaciones a descontar: ERE TE IT
                        BonificacionNomina breTE = atr.Bonificaciones.Where(x => x.Codigo == 658).FirstOrDefault();//(658,659, 660) ERE
                        BonificacionNomina breTP = atr.Bonificaciones.Where(x => x.Codigo == 659).FirstOrDefault();//(658,659, 660) ERE
                        BonificacionNomina bit = atr.Bonificaciones.Where(x => x.Codigo == 660).FirstOrDefault();//(658,659, 660) ERE
                        // Arrears read the three bonus lines through ImporteLinea, which yields 0
                        // for a missing bonus, missing lines or a missing concept line.
                        ininc = ImporteLinea(breTE, ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString());
                        rh = ImporteLinea(breTP, ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString());
                        ri = ImporteLinea(bit, ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString());
                        IEnumerable<BonificacionNomina> atbo = atr.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo));
                        if (atbo != null && atbo.Count() > 0)
                        {
                            ele = atbo.Select(c => c.Importe).Sum();
                        }
                        // Arrears take the day divisor from L03 tramos.
                        decimal dc = atr.Tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L03).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();
                        decimal ddc = atr.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Select(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : 0).Sum();

                        ininc = ddc > 0 && dc > 0 && atr.FechaInicio.Year < 2022 ? (ininc / dc) * ddc : 0;
                        rh = ddc > 0 && dc > 0 ? (rh / dc) * ddc : 0;
                        ri = ddc > 0 && dc > 0 ? (ri / dc) * ddc : 0;
                        ele = ddc > 0 && dc > 0 ? (ele / dc) * ddc : 0;

                        IList<Atraso> atrasos = new List<Atraso>();
                        atrasos.Add(atr);
                        atbcc = GetBCPMaternidadPaternidad(atrasos) + GetBCPPagoDirecto(atrasos.ToList().AsQueryable(), true);
                    }



                    // Same formula as for settlements: the fixed contribution for trainees,
                    // otherwise atbcc times Porcentaje/100.
                    importe = importe + ((atr.EsTrabajadorFormacion.HasValue && atr.EsTrabajadorFormacion.Value) ? (aportacion != null ? aportacion.Aportacion : 0) :
                        ((atbcc) * (aportacion != null ? (aportacion.Porcentaje / 100) : 0)));



                    importe = importe - ininc - rh - ri + ele;
                }
                return importe;
            }
            return 0;
        }

        /// <summary>
        /// Returns the Importe of the first line whose concept code equals codigoConcepto, or 0
        /// when the bonus is null, its Lines is null, or no line matches.
        /// </summary>
        private static decimal ImporteLinea(BonificacionNomina bonificacion, string codigoConcepto)
        {
            if (bonificacion == null || bonificacion.Lineas == null)
            {
                return 0;
            }
            LineaBonificacionNomina linea = bonificacion.Lineas.Where(x => x.Concepto.Codigo == codigoConcepto).FirstOrDefault();
            return linea != null ? linea.Importe : 0;
        }

    }
}
