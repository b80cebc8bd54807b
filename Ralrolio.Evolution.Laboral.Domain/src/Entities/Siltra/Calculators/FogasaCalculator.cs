/*
 * Computes the FOGASA contribution base and the employer amount reported in the SILTRA file, from
 * the payslips, arrears and settlement receipts passed to the base calculator. CalcularBase sums
 * the Base of the matching FOGASA concepts for each collection. It then subtracts the amounts from
 * the inherited GetBCPMaternidadPaternidad and GetBCPPagoDirecto helpers. CalcularImporte works
 * payslip by payslip through GetImporteFogasa, applying each payslip's own percentage before
 * rounding. Collections that are null or empty are skipped.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    ///<summary>
    /// Calculator utilizado para el fichero idsiltra FOGASA
    /// Calcula la base de cotización y el importe de la aportación empresarial
    /// </summary>
    public class FogasaCalculator : ImporteDesglosadoCalculator
    {
        public FogasaCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos)
        {
        }

        public override decimal CalcularBase()
        {
            decimal baseCalculada = 0;
            if (Nominas != null && Nominas.Count() > 0)
            {
                // Concept codes are held as strings, so the enum's integer value is converted to
                // text for the comparison. The query is deferred until Count or Sum runs it.
                IQueryable<ConceptoAportacionEmpresa> aportacionesEmpresa = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())));

                if (aportacionesEmpresa != null && aportacionesEmpresa.Count() > 0)
                {
                    baseCalculada = aportacionesEmpresa.Sum(c => c.Base);
                }

                // Only payslips subtract ImporteCotizadoBaseMinimaAbsentismoCP, on top of the
                // helper amounts that the other two collections also subtract.
                baseCalculada -= GetBCPMaternidadPaternidad(Nominas.ToList()) + Nominas.Sum(x => x.ImporteCotizadoBaseMinimaAbsentismoCP) + GetBCPPagoDirecto(Nominas, true);
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Settlement receipts are matched on the unused-holiday FOGASA concept instead of
                // the ordinary one.
                IQueryable<ConceptoAportacionEmpresa> aportacionesEmpresa = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas).ToString())));
                if (aportacionesEmpresa != null && aportacionesEmpresa.Count() > 0)
                {
                    baseCalculada = aportacionesEmpresa.Sum(c => c.Base);
                }

                baseCalculada -= GetBCPMaternidadPaternidad(Finiquitos.ToList()) + GetBCPPagoDirecto(Finiquitos, true);
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                IQueryable<ConceptoAportacionEmpresa> aportacionesEmpresa = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())));

                if (aportacionesEmpresa != null && aportacionesEmpresa.Count() > 0)
                {
                    baseCalculada = aportacionesEmpresa.Sum(c => c.Base);
                }
                baseCalculada -= GetBCPMaternidadPaternidad(Atrasos.ToList()) + GetBCPPagoDirecto(Atrasos, true);
            }

            return baseCalculada;
        }

        public override decimal CalcularImporte()
        {
            decimal importe = 0;
            if (Nominas != null && Nominas.Count() > 0)
            {
                importe = GetImporteFogasa(Nominas);
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                importe = GetImporteFogasa(Finiquitos);
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                importe = GetImporteFogasa(Atrasos);
            }
            return importe;
        }

        private decimal GetImporteFogasa<T>(IQueryable<T> sueldos) where T : Sueldo
        {
            decimal importeTotal = 0;
            foreach (T sueldo in sueldos)
            {
                decimal baseCalculada = 0;
                decimal porcentaje = 0;
                // Both FOGASA concept codes are accepted here, so the same method serves payslips,
                // arrears and settlement receipts.
                var aportsEmpresa = sueldo.GetAportacionesEmpresa().Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()) || c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas).ToString()));
                if (aportsEmpresa != null && aportsEmpresa.Count() > 0)
                {
                    baseCalculada = aportsEmpresa.Select(c => c.Base).Sum();
                    // The percentage comes from the first matching concept. If no concept matches,
                    // it stays 0 and the payslip adds 0 to the total, whatever its deductions.
                    porcentaje = aportsEmpresa.ToList().FirstOrDefault().Porcentaje;
                }
                // Wrapping the single payslip in a list lets the collection-based helpers compute
                // deductions for this payslip alone.
                List<T> _sueldos = new List<T> { sueldo };
                baseCalculada -= GetBCPMaternidadPaternidad(_sueldos) + GetImporteCotizadoBaseMinimaAbsentismoCC(sueldo) + GetBCPPagoDirecto(_sueldos.AsQueryable(), true);
                // Example: a base of 1000 with 200 of deductions at 0.20 gives 800 * 0.20 / 100 =
                // 1.60 before rounding. Rounding happens per payslip, so the total is a sum of
                // rounded amounts.
                var aportEmpresa = baseCalculada * porcentaje / 100M;
                var importe = aportEmpresa.Redondear();
                importeTotal += importe;
            }

            return importeTotal;
        }

        private decimal GetImporteCotizadoBaseMinimaAbsentismoCC<T>(T sueldo) where T : Sueldo
        {
            // Only Nomina carries this absence amount, so arrears and settlement receipts subtract
            // 0.
            if (!(sueldo is Nomina)) { return 0; }
            return (sueldo as Nomina).ImporteCotizadoBaseMinimaAbsentismoCC;
        }
    }
}
