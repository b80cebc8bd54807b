/*
 * Adds up a base and an amount for each payroll source given to the shared base calculator:
 * payrolls, settlements, arrears and liquidations. Both totals come from payroll concepts whose
 * codes match the MEI entries of ConceptosNominaEnum. CalcularBase runs GetBase over every
 * non-empty source, and each later source overwrites the earlier result. CalcularImporte sums
 * GetCuota over the first non-empty source only and then returns. GetCuota splits each item into
 * an employer part, a worker part and an extra contribution.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class MecanismoEquidadIntergeneracionalCalculator : ImporteDesglosadoCalculator
    {
        public MecanismoEquidadIntergeneracionalCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos,
            IQueryable<Nomina> nominasDeFiniquitos = null, IQueryable<Liquidacion> liquidaciones = null, TipoDCLRLCEnum? tipoDCL = null)
            : base(repositoryFactory, nominas, atrasos, finiquitos, nominasDeFiniquitos, liquidaciones, tipoDCL)
        {
        }

        public override decimal CalcularBase()
        {
                decimal result = decimal.Zero;
            // The checks run in order and each one reassigns result. If both Nominas and Atrasos
            // hold items, the method returns only the Atrasos base.
            if (Nominas != null && Nominas.Count() > 0)
            {
                result = GetBase(Nominas);
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                result = GetBase(Finiquitos);
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                result = GetBase(Atrasos);
            }

            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                result = GetBase(Liquidaciones);
            }
            return result;
        }

        private decimal GetBase<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal result = decimal.Zero;
            if (sueldos != null)
            {
                foreach (var item in sueldos)
                {
                    Sueldo sueldo = item;
                    // A training-alternance worker whose BCC is above the minimum adds only the
                    // minimum. For example, a BCC of 1500 with a LimiteMinCotizacion of 1200 adds
                    // 1200.
                    if (sueldo.Trabajador.EsFormacionEnAlternancia(sueldo.Ficha) && sueldo.DatosCalculoNomina.BCC > sueldo.DatosCalculoNomina.LimiteMinCotizacion)
                    {
                        result += sueldo.DatosCalculoNomina.LimiteMinCotizacion;
                    }
                    else
                    {
                        // The codes are compared as the enum's integer values converted to
                        // strings. Both the regular MEI deduction and the unused-holidays MEI
                        // deduction match.
                        var conceptos = sueldo.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString()) || c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI).ToString()));
                        if (conceptos != null && conceptos.Count() > 0)
                        {
                            // Salary concepts add their Importe and company contribution concepts
                            // add their Base. A concept that is neither type matches the code but
                            // adds nothing.
                            result += conceptos.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum()
                                + conceptos.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                        }
                    }
                }
            }
            return result;
        }
        
        public override decimal CalcularImporte()
        {
            decimal result = decimal.Zero;
            // Sources are tried in the order payrolls, settlements, arrears, liquidations, and the
            // first non-empty one decides the result. CalcularBase instead ends up using the last
            // non-empty one.
            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach (var nomina in Nominas)
                {
                    result += GetCuota(nomina);
                }
                return result;
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // The loop runs over NominasDeFiniquitos, not Finiquitos. Only payrolls that carry
                // a settlement receipt add the quota of that receipt.
                foreach (var nomina in NominasDeFiniquitos)
                {
                    if (nomina.HasReciboFiniquito)
                    {
                        result += GetCuota(nomina.ReciboFiniquito);
                    }
                }
                return result;
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    result += GetCuota(atraso);
                }
                return result;
            }

            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                foreach (var liquidacion in Liquidaciones)
                {
                    result += GetCuota(liquidacion);
                }
                return result;
            }

            // Reached only when every source is null or empty.
            return decimal.Zero;
        }

        private decimal GetCuota<TSueldo>(TSueldo sueldo) where TSueldo : Sueldo
        {
            decimal result = decimal.Zero;
            if (sueldo != null)
            {
                // FirstOrDefault keeps only the first matching concept, so a second matching
                // concept of the same type is ignored.
                var desempleoEmpresa = sueldo.Conceptos.OfType<ConceptoSalarialNomina>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI).ToString())).FirstOrDefault();

                var desempleoTrabajadorEmpresa = sueldo.Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString())
                    || x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI).ToString())).FirstOrDefault();
                // This looks for a company-contribution concept that carries the worker deduction
                // code. When one is found it switches totalTrabajador to the direct branch and
                // adds its Aportacion in the final sum.
                var desempleoTrabajadorEmpresaBonifacion = sueldo.Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString())).FirstOrDefault();

                List<Sueldo> modificadorSueldos = new List<Sueldo>();
                modificadorSueldos.Add(sueldo);
                // The single item is wrapped in a list because the BCC helper takes a queryable of
                // salaries.
                decimal BCC = GetBCCSinPrestacionNoPagoDirecto(modificadorSueldos.AsQueryable());
                // Trainees with a deduction concept use its Deduccion as is. Otherwise the part is
                // Importe*Cantidad/100 + BCC*Cantidad/100, so Importe 100, Cantidad 0.5 and BCC
                // 2000 give 0.5 + 10 = 10.5.
                var totalEmpresa = (sueldo.EsTrabajadorFormacion.HasValue && sueldo.EsTrabajadorFormacion.Value && desempleoEmpresa != null ? desempleoEmpresa.Deduccion :
                    (desempleoEmpresa == null ? decimal.Zero : (desempleoEmpresa.Importe * desempleoEmpresa.Cantidad) / 100
                    + ((BCC * desempleoEmpresa.Cantidad) / 100)));

                // Without a trainee contribution or a bonus concept, the part is (Importe + BCC) *
                // Porcentaje/100. For example, Importe 100, BCC 2000 and Porcentaje 0.5 give 2100
                // * 0.005 = 10.5.
                var totalTrabajador = (sueldo.EsTrabajadorFormacion.HasValue && sueldo.EsTrabajadorFormacion.Value && desempleoTrabajadorEmpresa != null) || desempleoTrabajadorEmpresaBonifacion != null ? (desempleoTrabajadorEmpresa != null ? desempleoTrabajadorEmpresa.Aportacion : decimal.Zero) :
                    ((desempleoEmpresa != null ? desempleoEmpresa.Importe + BCC : decimal.Zero) * (desempleoTrabajadorEmpresa != null ? desempleoTrabajadorEmpresa.Porcentaje / 100 : decimal.Zero));

                result = totalEmpresa + totalTrabajador + (desempleoTrabajadorEmpresaBonifacion != null ? desempleoTrabajadorEmpresaBonifacion.Aportacion : decimal.Zero);

            }
            return result;
        }

    }
}
