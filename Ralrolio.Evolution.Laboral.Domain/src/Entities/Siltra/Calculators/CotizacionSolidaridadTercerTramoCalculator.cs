/*
 * Produces the base and the amount of the third solidarity-contribution bracket from the payrolls,
 * settlement receipts, arrears and liquidations known to the base calculator. Concepts are picked
 * by their string codes, compared with the integer text of the bracket-three ConceptosNominaEnum
 * values. CalcularBase adds up the bases of matching concepts. CalcularImporte totals worker and
 * employer contributions per document through GetCuota. The base takes the last non-empty source
 * and the amount takes the first, so with several sources filled they can describe different
 * documents.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class CotizacionSolidaridadTercerTramoCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// The three given collections go to the base calculator, and its other three arguments
        /// receive null.
        /// </summary>
        public CotizacionSolidaridadTercerTramoCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }

        /// <summary>
        /// BASE =  BLOQUE 4 - BLOQUE 5 SEGÚN EL CÓDIGO[434] DE LOS CONCEPTOS DE LA NÓMINA O DEL ATRASO
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularBase()
        {
            decimal res = 0;

            // Sources are checked in turn and each non-empty one overwrites res, so liquidations
            // outrank arrears, arrears outrank settlements, and settlements outrank payrolls; with
            // nothing available the base stays 0.
            if (Nominas != null && Nominas.Count() > 0) 
                res = GetBase<Nomina>(Nominas);
            
            if (Finiquitos != null && Finiquitos.Count() > 0)
                res = GetBase<ReciboFiniquito>(Finiquitos);

            if (Atrasos != null && Atrasos.Count() > 0)
                res = GetBase<Atraso>(Atrasos);

            if (Liquidaciones != null && Liquidaciones.Count() > 0)
                res = GetBase<Liquidacion>(Liquidaciones);

            return res;
        }

        private decimal GetBase<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal res = 0;
            if (sueldos != null)
            {
                foreach (var sueldo in sueldos)
                {
                    // Selects concepts coded as the bracket-three worker deduction or its
                    // unused-holidays variant.
                    var data = ((Sueldo)sueldo).Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST3).ToString()) || c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3).ToString()));

                    if (data != null && data.Count() > 0)
                    {
                        // Salary concepts add their Importe and employer concepts add their Base;
                        // one payroll with a matching salary Importe of 800 and an employer Base
                        // of 200 adds 1000.
                        res += data.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + data.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                    }

                }
            }

            return res;
        }

        /// <summary>
        /// IMPORTE = Total de (Cuota de empresa + Cuota del trabajador)
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularImporte()
        {
            decimal res = 0;
            // The first non-empty source returns immediately, so later collections are never read
            // once one has documents.
            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach (var nomina in Nominas)
                {
                    res += GetCuota<Nomina>(nomina);
                }
                return res;
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Although the check uses Finiquitos, the amounts come from NominasDeFiniquitos,
                // counting only entries that have a settlement receipt.
                foreach (var reciboFiniquito in NominasDeFiniquitos)
                {
                    if (reciboFiniquito.HasReciboFiniquito)
                        res += GetCuota<ReciboFiniquito>(reciboFiniquito.ReciboFiniquito);
                }
                return res;
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    res += GetCuota<Atraso>(atraso);
                }
                return res;
            }

            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                foreach (var liquidacion in Liquidaciones)
                {
                    res += GetCuota<Liquidacion>(liquidacion);
                }
                return res;
            }
            // Reached only when every source is null or empty.
            return decimal.Zero;

        }

        private decimal GetCuota<TSueldo>(TSueldo sueldo) where TSueldo : Sueldo
        {
            decimal res = 0;

            if (sueldo != null)
            {
                // FirstOrDefault keeps one match per lookup; duplicates beyond the first are not
                // added and an absent concept adds zero.
                var conceptoSalarialTrabajador = ((Sueldo)sueldo).Conceptos.OfType<ConceptoSalarialNomina>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST3).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3).ToString())).FirstOrDefault();
                var conceptoAportacionEmpresa1 = ((Sueldo)sueldo).Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaCAST3).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3).ToString())).FirstOrDefault();
                // Besides the employer contribution codes above, an employer concept that carries
                // the worker deduction code is added as a third part.
                var conceptoAportacionEmpresa2 = ((Sueldo)sueldo).Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST3).ToString())).FirstOrDefault();

                //Cuota total= cuota trabajador + cuota empresa
                res = (conceptoSalarialTrabajador != null ? conceptoSalarialTrabajador.Deduccion : decimal.Zero) + (conceptoAportacionEmpresa1 != null ? conceptoAportacionEmpresa1.Aportacion : decimal.Zero) + (conceptoAportacionEmpresa2 != null ? conceptoAportacionEmpresa2.Aportacion : decimal.Zero);
            }

            // A null document yields 0; a Deduccion of 12 with employer Aportacion values of 60
            // and 0 yields 72.
            return res;
        }

    }


}
