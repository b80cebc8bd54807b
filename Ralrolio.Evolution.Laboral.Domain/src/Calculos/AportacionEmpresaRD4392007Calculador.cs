/*
 * Computes the company contribution amount for a payroll, capped per year at 500 per affected
 * person and reduced by amounts already recorded in earlier accumulated records. Calcular either
 * returns a precomputed base from CalculoNominaBase, or sums the qualifying payroll concepts that
 * EsFactibleAportacion checks against the worker's configured concepts. It then limits that sum
 * using the AcumuladoIRPF rows that GetTotalAcumuladoRD4392007 reads through the repository
 * factory.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class AportacionEmpresaRD4392007Calculador : CalculadoresAcumuladoIRPF.BaseCalculoAcumuladoIRPFValor
    {
        public AportacionEmpresaRD4392007Calculador(IRepositoryFactory repositoryFactory, CalculoNominaBase calculoNominaBase)
        {
            RepositoryFactory = repositoryFactory;
            CalculoNominaBase = calculoNominaBase;
        }

        private IRepositoryFactory RepositoryFactory { get; set; }
        private CalculoNominaBase CalculoNominaBase { get; set; }
        
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            var numAfectados = nomina.Ficha.DatosIrpf.NumAfectadosRealDecreto439;
            // The cap scales with the affected count, and a count of zero or less still yields
            // 500; for example, 2 affected gives 1000.
            decimal reduccionReal = numAfectados > 0 ? numAfectados * 500 : 500;

            // A supplied CalculoNominaBase takes precedence: its value is returned without summing
            // concepts or applying the cap.
            if (CalculoNominaBase != null) return CalculoNominaBase.BaseExentaIRPFAportacionesFondoPensiones.Redondear();

            if (nomina != null)
            {
                var retribuciones = nomina.ConceptosSalariales.ToList();
                decimal totalRor = 0;


                foreach (ConceptoSalarialNomina concepto in retribuciones)
                {

                    if (EsFactibleAportacion(concepto, nomina.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador, nomina))
                    {
                        totalRor = totalRor + concepto.Importe;

                    }

                }

                decimal totalAcumulado = GetTotalAcumuladoRD4392007(nomina);

                // With a cap of 500, accumulated 300 and current 400 exceed the cap, so 200 is
                // returned; accumulated 600 returns 0; accumulated 300 and current 100 return 100.
                if (totalAcumulado > reduccionReal) return 0;

                if (totalRor + totalAcumulado > reduccionReal) 
                { 
                    return reduccionReal - totalAcumulado;
                }
                else
                {
                    return totalRor;
                }
            }
            else return null;

        }


        private decimal GetTotalAcumuladoRD4392007(Nomina nomina)
        {
            // Counts rows without IdOriginal for the same worker and year that come either from
            // earlier fichas up to this month or from this ficha in earlier months.
            return RepositoryFactory.GetAll<AcumuladoIRPF>().Where(x => !x.IdOriginal.HasValue && x.IdTrabajador == nomina.Trabajador.Id && nomina.FechaInicio.Year == x.Anyo && (nomina.FechaInicio.Month >= x.Mes && x.IdFicha < nomina.Ficha.Id || (nomina.FechaInicio.Month > x.Mes && x.IdFicha == nomina.Ficha.Id))).Sum(x=>(decimal?)x.AportacionEmpresaRD4392007).Safe();
        }

        private bool EsFactibleAportacion(ConceptoSalarialNomina concepto, IList<ConceptoSalarialTrabajador> conceptosSalarialesTrabajador, Nomina nomina)
        {
            bool result = false;


            ConceptoSalarialTrabajador item = conceptosSalarialesTrabajador.Where<ConceptoSalarialTrabajador>(x => x.ConceptoSalarialMaestro.Codigo.ToString() == concepto.Codigo).FirstOrDefault();
            // A concept qualifies only if its first code match has all three flags set: company
            // pension contributions, IRPF taxation and payment in kind.
            if ((item != null) && (item.ConceptoSalarialMaestro != null) && item.AportacionesEmpresaFondosPensionesTrabajadorOrCentro && item.TributaIRPFTrabajadorOrCentro && item.PagoEnEspecieTrabajadorOrCentro)
            {
                result = true; 
            }
            
            return result;
        }


    }
}
