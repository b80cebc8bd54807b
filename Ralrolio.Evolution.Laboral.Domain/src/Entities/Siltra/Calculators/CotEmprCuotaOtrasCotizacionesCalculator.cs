/*
 * Computes the employer's base and fee for other contributions from payslip and back-pay records,
 * picking concepts by ConceptosNominaEnum codes rendered as strings. CalcularBase nets employer
 * BCC contribution bases against worker BCC deductions. CalcularImporte applies each
 * contribution's percentage to the BCC, unemployment and vocational training bases, net of worker
 * deductions. Only its payslip part adjusts for contribution-exemption bonuses, and only according
 * to TipoDCL. The two methods share nothing beyond the inherited collections and TipoDCL.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class CotEmprCuotaOtrasCotizacionesCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// The two nulls fill base-constructor parameters this calculator does not supply; tipoDCL
        /// is forwarded and is later read through TipoDCL in CalcularImporte.
        /// </summary>
        public CotEmprCuotaOtrasCotizacionesCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, TipoDCLRLCEnum? tipoDCL) :
            base(repositoryFactory, nominas, atrasos, finiquitos, null, null, tipoDCL)
        {
        }

        public override decimal CalcularBase()
        {
            decimal resultado = 0;
            // A null or empty set leaves the result at zero. Example: BCC bases 1500, worker BCC
            // deductions 100, minimum-base amount 50 and unpaid-leave part 20 give 1500 - 100 + 50
            // - 20 = 1430.
            if (Nominas != null && Nominas.Count() > 0)
            {
                var aportEmpre = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()))).ToList();
                var conSalSS2 = Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()))).ToList();

                resultado = aportEmpre.Select(c => c.Base).Sum() - conSalSS2.Select(c => c.Importe).Sum() +
                    Nominas.Select(x => x.ImporteCotizadoBaseMinimaCP).Sum();

                resultado -= Nominas.Select(x => x.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP).Sum();
            }

            // This block adds the back-pay base to the payslip total computed above.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var aportEmpreACtrPP = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()))).ToList();
                var aportEmpreACtrSS2 = Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()))).ToList();
                // Unlike the payslip branch, back-pay also subtracts the Base of any employer
                // contribution carrying the worker BCC deduction code; this is added to the worker
                // deductions before the subtraction.
                var aportEmpreACtrSS3 = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()))).ToList();

                resultado += aportEmpreACtrPP.Select(c => c.Base).Sum() - (aportEmpreACtrSS2.Select(c => c.Importe).Sum() +
                    aportEmpreACtrSS3.Select(c => c.Base).Sum());
            }
            return resultado;
        }

        public override decimal CalcularImporte()
        {
            decimal resultado = 0;
            if (Nominas != null && Nominas.Count() > 0)
            {
                // Each payslip gets its own total, so the bonus adjustment below touches only that
                // payslip's amount.
                foreach (var nomina in Nominas)
                {
                    decimal bonificacionPFDyCA = 0;
                    decimal importeNomina = 0;
                    var conSalSS = nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()));
                    var aportEmpre = nomina.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()));

                    var conSalAE = nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionDesempleoTrabajador).ToString()));
                    var aportEmpreAE = nomina.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString()));

                    var aportEmpreAE2 = nomina.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString()));

                    // Each term is (contribution base minus worker deduction) times
                    // Porcentaje/100, with Porcentaje held as a percentage, and a missing concept
                    // contributes 0. Example: base 2000, deduction 200 and 23.6 give 1800 × 0.236
                    // = 424.80. For a training worker (EsTrabajadorFormacion true; null counts as
                    // not) whose contribution exists, the term is 0.
                    importeNomina += (nomina.EsTrabajadorFormacion != true || aportEmpre == null ? ((aportEmpre != null ? aportEmpre.Base : 0) - (conSalSS != null ? conSalSS.Importe : 0)) * (aportEmpre != null ? aportEmpre.Porcentaje / 100 : 0) : 0);
                    importeNomina += (nomina.EsTrabajadorFormacion != true || aportEmpreAE == null ? ((aportEmpreAE != null ? aportEmpreAE.Base : 0) - (conSalAE != null ? conSalAE.Importe : 0)) * (aportEmpreAE != null ? aportEmpreAE.Porcentaje / 100 : 0) : 0);
                    // The vocational training term is 0 for every training worker, and it
                    // subtracts the BCC worker deduction held in conSalSS.
                    importeNomina += (nomina.EsTrabajadorFormacion != true ? ((aportEmpreAE2 != null ? aportEmpreAE2.Base : 0) - (conSalSS != null ? conSalSS.Importe : 0)) * (aportEmpreAE2 != null ? aportEmpreAE2.Porcentaje / 100 : 0) : 0);

                    // Only bonuses that exempt contributions count, and within them only lines for
                    // the BCC, unemployment or vocational training employer concepts.
                    var bonificaciones = nomina.Bonificaciones.Where(c => c.ExoneracionCuotas);
                    if (bonificaciones != null && bonificaciones.Count() > 0)
                    {
                        foreach (var bonifId in bonificaciones)
                        {
                            var lineas = bonifId.Lineas.ToList().Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString() ||
                                                        x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString() ||
                                                        x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString());

                            if (lineas != null && lineas.Count() > 0)
                            {

                                foreach (var linea in lineas)
                                {
                                    // A line is added when the bonified day is an ERE leave. It is
                                    // also added for an IT leave when EsPagoDirecto returns true
                                    // for the payslip's Tramos and the bonus start and end.
                                    if (linea.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaERE ||
                                    (linea.TipoDiaBonificado == TipoDiaBonificadoEnum.BajaIT && EsPagoDirecto(nomina.Tramos, bonifId.Inicio, bonifId.Fin)))
                                    {
                                        bonificacionPFDyCA += linea.Importe;
                                    }
                                }
                            }
                        }
                    }

                    // With no TipoDCL, or a value other than E1 and E4, the bonus total is
                    // ignored. E1 subtracts it and E4 replaces the payslip amount with it: an
                    // amount of 600 and a bonus of 150 give 450 under E1 and 150 under E4.
                    if (TipoDCL != null)
                    {
                        if (TipoDCL == TipoDCLRLCEnum.E1)
                        {
                            importeNomina -= bonificacionPFDyCA;
                        }
                        else
                        {
                            if (TipoDCL == TipoDCLRLCEnum.E4)
                            {
                                importeNomina = bonificacionPFDyCA;
                            }
                        }
                    }

                    resultado += importeNomina;
                }
            }
            // Back-pay records get the same three terms, with no bonus or TipoDCL adjustment.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    var conSalSS = atraso.ConceptosSalariales.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()));
                    var aportEmpre = atraso.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()));

                    var conSalAE = atraso.ConceptosSalariales.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionDesempleoTrabajador).ToString()));
                    var aportEmpreAE = atraso.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString()));

                    var aportEmpreAE2 = atraso.AportacionesEmpresa.FirstOrDefault(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString()));

                    // For a training worker the term is the stored Aportacion rather than the 0
                    // used on payslips. The null check on aportEmpre keeps this branch from
                    // reading a missing concept.
                    resultado += (atraso.EsTrabajadorFormacion != true || aportEmpre == null ? ((aportEmpre != null ? aportEmpre.Base : 0) - (conSalSS != null ? conSalSS.Importe : 0)) * (aportEmpre != null ? aportEmpre.Porcentaje / 100 : 0) : aportEmpre.Aportacion);
                    resultado += (atraso.EsTrabajadorFormacion != true || aportEmpreAE == null ? ((aportEmpreAE != null ? aportEmpreAE.Base : 0) - (conSalAE != null ? conSalAE.Importe : 0)) * (aportEmpreAE != null ? aportEmpreAE.Porcentaje / 100 : 0) : aportEmpreAE.Aportacion);
                    // The vocational training term uses Aportacion for every training worker, and
                    // 0 when that concept is missing.
                    resultado += (atraso.EsTrabajadorFormacion != true ? ((aportEmpreAE2 != null ? aportEmpreAE2.Base : 0) - (conSalSS != null ? conSalSS.Importe : 0)) * (aportEmpreAE2 != null ? aportEmpreAE2.Porcentaje / 100 : 0) : (aportEmpreAE2 != null ? aportEmpreAE2.Aportacion : 0));
                }
            }

            return resultado;
        }
    }
}
