/*
 * For every 2024 arrears record whose file has at least one pension plan, each arrears payslip's
 * GetConceptosPlanPensionEmpresa accruals are summed. When that sum is positive, it is added to
 * AportacionEmpresaPlanesPensiones on each IRPF accumulation row with the same worker, file, month
 * and year. All changes are saved in one call at the end.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class AcumuladoIRPF2Updater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 1, 9, 9, 11, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            foreach (DatosAtraso datosAtraso in context.Set<DatosAtraso>().Where(x => x.PeriodoDevengo.Year == 2024 && x.Ficha.DatosParametros.PlanesPension.Count > 0))
            {
                foreach (Sueldo atraso in datosAtraso.Atrasos)
                {
                    decimal aportacionEmpresa = atraso.GetConceptosPlanPensionEmpresa().Sum(x => x.Devengo);

                    if (aportacionEmpresa > 0)
                    {
                        // Each arrears payslip adds its own sum, so two payslips with 10 and 5 in
                        // the same period raise every matching row by 15.
                        foreach (var acumuladoIrpf in context.Set<Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(ac => ac.IdTrabajador == datosAtraso.Trabajador.Id && ac.IdFicha == datosAtraso.Ficha.Id
                                                && ac.Mes == datosAtraso.PeriodoDevengo.Month && ac.Anyo == datosAtraso.PeriodoDevengo.Year))
                        {
                            // A null total is set to 0 first because adding to a null nullable
                            // decimal would leave it null.
                            if (acumuladoIrpf.AportacionEmpresaPlanesPensiones == null)
                            {
                                acumuladoIrpf.AportacionEmpresaPlanesPensiones = 0;
                            }

                            acumuladoIrpf.AportacionEmpresaPlanesPensiones += aportacionEmpresa;
                        }
                    }
                }
            }

            context.SaveChanges();
        }
    }
}
