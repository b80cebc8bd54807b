/*
 * Works out, for a filing window from FechaInicio to FechaFin, the base and the amount of the
 * company IMS contribution over the payslips, severance receipts, back-pay records and settlements
 * given to the constructor. CalcularBase reads the Base of matching company contribution concepts
 * and adds direct-payment bonus bases from inherited helpers. For settlements, it uses the BCP of
 * periods that overlap the window. CalcularImporte takes payslip and back-pay quotas from GetCuota
 * and severance Aportacion values. For settlements, it loads the worker's payslips through the
 * repository to find a percentage. GetCuota adjusts a quota by the exemption bonus lines,
 * according to the filing type.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Both calculations read the inherited source collections and the FechaInicio/FechaFin window,
    /// so those must be set before either method is called.
    /// </summary>
    public class IMSDeAccidentesDeTrabajoCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// The four sources and the filing type go to the base constructor, with null in its fifth
        /// position.
        /// </summary>
        public IMSDeAccidentesDeTrabajoCalculator(IRepositoryFactory repositoryFactory,
           IQueryable<Nomina> nominas,
           IQueryable<Atraso> atrasos,
           IQueryable<ReciboFiniquito> finiquitos,
           IQueryable<Liquidacion> liquidaciones,
           TipoDCLRLCEnum? tipoDCL)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, liquidaciones, tipoDCL) { }



        /// <summary>
        /// Each source block runs only when its collection is non-null and has at least one
        /// element.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal result = new decimal();

            if (Nominas != null && Nominas.Count() > 0)
            {
                // Concept codes are stored as text, so the enum's integer value is turned into a
                // string before it is compared.
                var aportacionempresa = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString())));
                if (aportacionempresa != null && aportacionempresa.Count() > 0)
                {
                    result = aportacionempresa.Sum(c => c.Base);
                }
                #region"Sumatorio Bonificaciones Nominas (Pago Directo) "
                // The direct-payment bases are added whether or not any IMS concept matched, so a
                // payslip set with no such concept can still yield a non-zero base.
                result += GetBCPPagoDirecto(Nominas, false);
                result += GetBCPPagoDirectoFormacionMaternidadPaternidad(Nominas);
                #endregion
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Severance receipts are matched on the unused-holiday contribution concept, not
                // on the regular IMS concept.
                var aportacionempresafiniquitos = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas).ToString())));
                if (aportacionempresafiniquitos != null && aportacionempresafiniquitos.Count() > 0)
                {
                    result = aportacionempresafiniquitos.Sum(c => c.Base);
                }
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var aportacionempresaatrasos = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString())));
                if (aportacionempresaatrasos != null && aportacionempresaatrasos.Count() > 0)
                {
                    result = aportacionempresaatrasos.Sum(c => c.Base);
                }
                // Back pay adds only the general direct-payment base, without the training,
                // maternity and paternity part that payslips include.
                result += GetBCPPagoDirecto(Atrasos, false);
            }

            //En liquidaciones habría que atender a los diferentes tramos, dependiendo del rango...
            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                // A period is kept if it overlaps the filing window in any way. For a 1–31 window,
                // a period from the 20th to the next month's 10th passes the second test. Safe()
                // lets an empty set yield zero.
                result = Liquidaciones.SelectMany(y => y.Tramos.Where(x => x.FechaInicio <= FechaInicio && x.FechaFin >= FechaInicio
                                                                           || x.FechaInicio >= FechaInicio && x.FechaInicio <= FechaFin
                                                                           || x.FechaFin >= FechaInicio && x.FechaFin <= FechaFin
                                                                           || x.FechaInicio <= FechaInicio && x.FechaFin >= FechaFin
                )).Sum(x => x.BCP).Safe();
            }
            return result;
        }

        /// <summary>
        /// The amount is built by source: a GetCuota quota for each payslip and back-pay record,
        /// the Aportacion of severance concepts, and a percentage of the overlapping BCP for
        /// settlements.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal result = new decimal();
            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach (var nomina in Nominas)
                {
                    result += GetCuota(nomina);
                }
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var aportacionempresafiniquitos = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas).ToString())));
                if (aportacionempresafiniquitos != null && aportacionempresafiniquitos.Count() > 0)
                {
                    // Severance takes the stored Aportacion directly, with no bonus adjustment.
                    result = aportacionempresafiniquitos.Sum(c => c.Aportacion);
                }
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    result += GetCuota(atraso);
                }
            }
            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                foreach (var liquidacion in Liquidaciones)
                {
                    // Payslips are loaded per worker for the filing window. The settlement amount
                    // is added once, using the 603 percentage of the first payslip that carries
                    // concept 603.
                    var nominas = RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(liquidacion.Trabajador, FechaInicio, FechaFin));

                    // When the worker has no payslips in the window, the settlement adds nothing.
                    if (nominas != null && nominas.Count() > 0)
                    {
                        foreach (var nomina in nominas)
                        {
                                // The total depends only on the settlement and the window, so it
                                // has the same value on each pass until a payslip with the concept
                                // is found.
                                var totalBCC = (liquidacion.Tramos.Where(x => x.FechaInicio <= FechaInicio && x.FechaFin >= FechaInicio
                                                                               || x.FechaInicio >= FechaInicio && x.FechaInicio <= FechaFin
                                                                               || x.FechaFin >= FechaInicio && x.FechaFin <= FechaFin
                                                                               || x.FechaInicio <= FechaInicio && x.FechaFin >= FechaFin
                                                                               ).Sum(x => x.BCP)).Safe();

                                var conceptoEmpresa = nomina.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString()));
                                // With Porcentaje 1.5 and totalBCC 2000, this adds 1.5 / 100 ×
                                // 2000 = 30, passed through Redondear.
                                result += conceptoEmpresa != null ? (conceptoEmpresa.Porcentaje / 100M * totalBCC).Redondear() : 0;
                                if (conceptoEmpresa != null) break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The concept list is picked by the generic type argument, Nomina or Atraso. The result is
        /// 0 when the list has no IMS concept.
        /// </summary>
        private decimal GetCuota<TSueldo>(TSueldo sueldo) where TSueldo : Sueldo
        {
            decimal result = new decimal();

            decimal bonificacionCot = new decimal();

            IList<ConceptoAportacionEmpresa> conceptosEmpresa = null;
            if (typeof(TSueldo) == typeof(Nomina))
            {
                conceptosEmpresa = (sueldo as Nomina).AportacionesEmpresa;
            }
            else if (typeof(TSueldo) == typeof(Atraso))
            {
                conceptosEmpresa = (sueldo as Atraso).AportacionesEmpresa;
            }
            var conceptoEmpresa = conceptosEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString())).FirstOrDefault();
            if (conceptoEmpresa != null)
            {
                var cuota = conceptoEmpresa.Aportacion;
                // With no filing type, the quota is the concept's raw Aportacion.
                if (TipoDCL.HasValue)
                {
                    // Only bonuses flagged for quota exemption count, and within them only lines
                    // whose concept is the IMS contribution.
                    var bonificaciones = sueldo.Bonificaciones.Where(c => c.ExoneracionCuotas);
                    if (bonificaciones != null && bonificaciones.Count() > 0)
                    {
                        foreach (var bonificacion in bonificaciones)
                        {
                            var lineas = bonificacion.Lineas.ToList().Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionIMSEmpresa).ToString());
                            if (lineas != null && lineas.Count() > 0)
                            {
                                foreach (var linea in lineas)
                                {
                                    bonificacionCot += linea.Importe;
                                }
                            }
                        }
                    }
                    // With Aportacion 50 and exempt lines of 20, E1 gives 30 and E4 gives 20. Any
                    // other type keeps 50.
                    if (TipoDCL.Value == TipoDCLRLCEnum.E1)
                    {
                        cuota -= bonificacionCot;
                    }
                    else if (TipoDCL.Value == TipoDCLRLCEnum.E4)
                    {
                        cuota = bonificacionCot;
                    }
                }
                result += cuota;
            }
            return result;
        }
    }



}
