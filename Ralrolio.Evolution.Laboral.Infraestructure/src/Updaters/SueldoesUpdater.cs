/*
 * Walks every month of the previous and the current calendar year and repairs the payroll records
 * (Sueldo) that fall within each month. For each record it copies the collective agreement's
 * wording onto earned salary concepts whose description differs. For a Nomina whose settlement
 * receipt holds only the unused-holiday concept, it derives the matching worker deductions and
 * employer contributions from that holiday amount. Each added concept is first checked by code, so
 * a repeated run does not duplicate it. Changes are saved once per month.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class SueldoesUpdater : IUpdater
    {

        #region PROPERTIES


        public DateTime UltimaActualizacion { get => new DateTime(2022, 6, 11, 9, 11,0); }

        #endregion

        #region CONSTRUCTORS



        #endregion


        #region METHODS


        public void Update<TContext>(TContext context) where TContext : DbContext
        {

            // The range runs from the year before the current one through the current year
            // inclusive, 24 months in all. Months of the current year not yet reached are queried
            // too.
            var year = DateTime.Now.Year - 1;

            while (year <=  DateTime.Now.Year)
            {
               for(int i = 1; i <= 12; i++)
                {
                    var fechaInicio = new DateTime(year, i, 1);
                    // Adding one month to the first day and subtracting one second gives the last
                    // second of the month; for example, month 2 of a leap year ends on day 29 at
                    // 23:59:59.
                    var fechaFin = fechaInicio.AddMonths(1).AddSeconds(-1);
                    UpdateSueldos(context, fechaInicio, fechaFin);

                }

               year = year + 1;

            }
        }


        private void UpdateSueldos<TContext>(TContext context, DateTime fechaInicio, DateTime fechaFin) where TContext : DbContext
        {
            // Only records that start on or after the first day and end by the last second of the
            // month are taken, so a record spanning two months matches neither month.
            var sueldos = context.Set<Sueldo>().Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin).ToList();
          
            if (sueldos != null)
            {
                foreach (var sueldo in sueldos)
                {
                    var convenio = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo;
                    var conceptos = ((Convenio)convenio).ConceptosSalariales;

                    foreach (var concepto in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().Where(x => x.Devengo > 0))
                    {                        
                        // Agreement concept codes are turned into strings before comparing,
                        // because the payroll concept keeps its code as text.
                        var cc = conceptos.FirstOrDefault(x => x.Codigo.ToString() == concepto.Codigo);

                        // The description is replaced only when both sides are non-empty and they
                        // still differ after upper-casing, so differences in case alone are kept.
                        if (cc != null && !string.IsNullOrEmpty(concepto.Descripcion) && !string.IsNullOrEmpty(cc.Descripcion) && concepto.Descripcion.ToUpper() != cc.Descripcion.ToUpper())
                            concepto.Descripcion = cc.Descripcion;
                    }


                    //ACTUALIZO VACACIONES SOLO EN NÓMINA

                    if (sueldo is Nomina nomina && nomina.ReciboFiniquito != null)
                    {
                        var conceptosVacaciones = nomina.ReciboFiniquito.ConceptosSalariales.OfType<ConceptoSalarialNomina>().Where(x => x.Codigo == ((int)ConceptosNominaEnum.VacacionesNoDisfrutadas).ToString()
                         || x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString() || x.Codigo == ((int)ConceptosNominaEnum.ConceptoSalarialGeneradoPorIRPFDeVacaciones).ToString()).ToList();

                        // Exactly one hit means the receipt holds just one of the three holiday
                        // codes, and it must be VacacionesNoDisfrutadas for anything to happen.
                        // Once a derived deduction or IRPF concept exists, the count is above one
                        // and the receipt is skipped.
                        if (conceptosVacaciones.Count == 1)
                        {
                           var vacaciones =  conceptosVacaciones.FirstOrDefault(x => x.Codigo == ((int)ConceptosNominaEnum.VacacionesNoDisfrutadas).ToString());

                           if(vacaciones != null)
                            {
                                var baseVacaciones = vacaciones.Importe;

                                // The settlement calculation's amount replaces the concept's
                                // Importe only when it is above zero; for example, Importe 500
                                // with ImporteVacacionesNoDisfrutadas 0 keeps 500.
                                if (nomina.ReciboFiniquito.DatosCalculoNomina?.CalculoFiniquito != null && nomina.ReciboFiniquito.DatosCalculoNomina?.CalculoFiniquito.ImporteVacacionesNoDisfrutadas > 0)
                                {
                                    baseVacaciones = nomina.ReciboFiniquito.DatosCalculoNomina?.CalculoFiniquito.ImporteVacacionesNoDisfrutadas ?? 0;
                                }

                                // Worker deductions are added before employer contributions, and
                                // both are written into the settlement receipt's Conceptos.
                                AddConceptoSalarialNomina(nomina, baseVacaciones);                                
                                AddConceptoAportacionNomina(nomina, baseVacaciones);

                            }

                        }
                    }
                }
                // The save happens once per month, after all of that month's records are changed,
                // and it runs even when no record matched.
                context.SaveChanges();
            }
        }


        private void AddConceptoAportacionNomina(Nomina nomina, decimal baseVacaciones)
        {
            var aportaciones = nomina.AportacionesEmpresa.ToList();

            foreach (var aportacion in aportaciones)
            {
                // Each recognised contribution code maps to its holiday counterpart, while
                // unrecognised codes leave conceptoEnum null and are skipped. Every mapping uses
                // PorcentajeBCC except CuotaIntegrableDesempleo, which uses Remuneracion.
                ConceptosNominaEnum? conceptoEnum = null;
                TipoConceptoEnum tipo = TipoConceptoEnum.PorcentajeBCC;

                if (aportacion.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()) conceptoEnum = ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas;
                else if (aportacion.Codigo == ((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString()) conceptoEnum = ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas;
                else if (aportacion.Codigo == ((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString()) conceptoEnum = ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas;
                else if (aportacion.Codigo == ((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString()) conceptoEnum = ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas;
                else if (aportacion.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaMEI).ToString()) conceptoEnum = ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI;
                else if (aportacion.Codigo == ((int)ConceptosNominaEnum.CuotaIntegrableDesempleo).ToString())
                {
                    conceptoEnum = ConceptosNominaEnum.AportacionVacacionesCuotaIntegrableDesempleo;
                    tipo = TipoConceptoEnum.Remuneracion;
                }

                // The holiday contribution is added only if the receipt has no concept with that
                // code yet, which keeps repeated runs from adding it twice.
                if (conceptoEnum != null && nomina.ReciboFiniquito.Conceptos.Any(x => x.Codigo == ((int)conceptoEnum.Value).ToString()) == false)
                {
                    // The percentage is applied to the holiday base and rounded to two decimals,
                    // halves away from zero: base 123.45 at 5.5 gives 6.78975, stored as 6.79.
                    var baseCalculo = decimal.Round(baseVacaciones * (aportacion.Porcentaje / 100), 2, MidpointRounding.AwayFromZero);
                    var concepto = NominasFactory.CrearAportacionEmpresa(((int)conceptoEnum.Value).ToString(), aportacion.Descripcion + " Vacaciones", baseVacaciones,
                        aportacion.Porcentaje, baseCalculo, true, false, tipo);
                    nomina.ReciboFiniquito.Conceptos.Add(concepto as ConceptoAportacionEmpresa);
                }
            }
        }
        private static void AddConceptoSalarialNomina(Nomina nomina, decimal baseVacaciones)
        {
            // Only the payroll's own worker BCC and IRPF deductions with a positive Deduccion feed
            // the receipt, and each one's Cantidad serves as the percentage.
            var conceptos = nomina.ConceptosSalariales.Where(x => x.Deduccion > 0 && (x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString() || x.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFTrabajador).ToString())).ToList();

            foreach (var fiscal in conceptos)
            {
                ConceptosNominaEnum? concepto = null;
                if (fiscal.Codigo == ((int)ConceptosNominaEnum.DeduccionIRPFTrabajador).ToString()) concepto = ConceptosNominaEnum.ConceptoSalarialGeneradoPorIRPFDeVacaciones;
                else if (fiscal.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()) concepto = ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas;

                // As with contributions, a derived concept is added only when the receipt has no
                // concept with that code yet.
                if (concepto != null && nomina.ReciboFiniquito.Conceptos.Any(x => x.Codigo == ((int)concepto.Value).ToString()) == false)
                {
                    // The amount is base times Cantidad over 100, rounded to two decimals away
                    // from zero; for example, base 800 with Cantidad 15 gives 120.00. The
                    // deduction argument is passed as 0.
                    var concep = NominasFactory.CrearConceptoSalarialNomina(((int)concepto.Value).ToString(), fiscal.Descripcion + " Vacaciones", fiscal.Cantidad, baseVacaciones, 0, Math.Round(baseVacaciones * fiscal.Cantidad / 100, 2, MidpointRounding.AwayFromZero), true, false);
                    nomina.ReciboFiniquito.Conceptos.Add(concep as ConceptoSalarialNomina);
                    // Actualizar is called on the receipt after each added concept, not once after
                    // the loop.
                    nomina.ReciboFiniquito.Actualizar();
                }
            }    
        }


        #endregion


    }
}
