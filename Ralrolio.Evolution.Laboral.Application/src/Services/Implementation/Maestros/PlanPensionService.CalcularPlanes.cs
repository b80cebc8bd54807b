/*
 * Aggregates pension-plan listing data for one worker at one work centre from a single pay record.
 * CalcularPlanes walks the worker's plans, looks up the matching listing row and worker entry, and
 * adds the record's contribution bases, bonus amount and matching salary concepts into that entry.
 * Repeated calls therefore accumulate totals. GetBCCSueldo derives a contribution base from a pay
 * record according to its concrete kind.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.DomainCrossed;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlanPensionService : BaseService<Domain.Entities.Maestros.PlanPension, PlanPensionDto>, IPlanPensionService
    {
        #region Metodos privados
        /// <summary>
        /// The first matching type check wins. A Nomina returns its own BCC, a ReciboFiniquito sums
        /// Base over company contributions coded "609", and an Atraso sums those coded "601". For
        /// example, two "609" entries with bases 1000 and 500 yield 1500.
        /// </summary>
        private decimal GetBCCSueldo(Sueldo sueldo)
        {
            if(sueldo is Nomina)
                return (sueldo as Nomina).BCC;
            else if (sueldo is ReciboFiniquito)
                return (sueldo as ReciboFiniquito).AportacionesEmpresa.Where(y => y.Codigo == "609").Select(x => x.Base).Sum();
            else if (sueldo is Atraso)
                return (sueldo as Atraso).AportacionesEmpresa.Where(y => y.Codigo == "601").Select(x => x.Base).ToList().Sum();
            
            // For any other pay record, sums the per-tranche BCC and counts a tranche with no
            // value as 0, so an empty Tramos gives 0.
            return sueldo.Tramos.Sum(x => (!x.BCC.HasValue ? 0 : x.BCC.Value));
        }

        /// <summary>
        /// Each plan in planesPensionTrabajadors receives the same totalBCC and totalBCCSinPPE, so
        /// a worker with two plans has the bases added to both rows.
        /// </summary>
        private void CalcularPlanes(IList<ListadoTrabajadorPlanPension> result, KeyValuePair<int, List<Sueldo>> keyValuePairCentro, CentroListadoDto centro,
            TrabajadorListadoDto trabajador, DateTime fechaInicio, DateTime fechaFin, IList<PlanPensionTrabajador> planesPensionTrabajadors,
            IList<ConceptoSalarialNomina> conceptosPlan, decimal totalBCC, T100Enum? entidadGestora,
            bool agruparFicha, Sueldo sueldo, decimal totalBCCSinPPE)
        {
            foreach (PlanPensionTrabajador pensionTrabajador in planesPensionTrabajadors)
            {
                ListadoTrabajadorPlanPension plan = GetListadoTrabajadorPlanPensionByPlan(result, pensionTrabajador, keyValuePairCentro.Key,
                    centro, fechaInicio, fechaFin, entidadGestora);

                TrabajadorPlanPension trabajadorPlan = GetTrabajadorListadoPlanPension(plan, trabajador, agruparFicha);

                // Only the first bonus coded Importe41 is used. It overwrites rather than adds,
                // and when none exists the entry keeps its previous value.
                var bonificacion = sueldo.Bonificaciones.Where(x => x.Codigo == (int)CodigoImpuestoEspecialCarburantesEnum.Importe41)
                    .FirstOrDefault();
                if (bonificacion != null)
                {
                    trabajadorPlan.ImporteBonificacion641 = bonificacion.Importe;
                }
                // Uses += rather than assignment, so an entry reached by several calls holds the
                // sum of every call's bases.
                trabajadorPlan.BCC += totalBCC;
                trabajadorPlan.BCCSinPPE += totalBCCSinPPE;

                foreach (ConceptoSalarialPlanPension conceptoPension in pensionTrabajador.PlanPensionEmpresa.PlanPension.Conceptos)
                {
                    // Matches payroll concepts to plan concepts by comparing the text code with
                    // the plan concept's numeric code rendered as a string. Every match is added
                    // with the plan's contribution type.
                    foreach (ConceptoSalarialNomina conceptoNomina in conceptosPlan.Where(x => x.Codigo == conceptoPension.ConceptoSalarial.Codigo.ToString()).ToList())
                    {
                        if (conceptoNomina.Codigo == conceptoPension.ConceptoSalarial.Codigo.ToString())
                        {
                            trabajadorPlan.SumarAportacion(conceptoNomina, conceptoPension.TipoAportacion);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
