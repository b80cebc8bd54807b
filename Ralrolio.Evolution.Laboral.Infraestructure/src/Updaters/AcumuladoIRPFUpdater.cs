/*
 * For every payslip starting in 2024 whose file has at least one pension plan, its
 * GetConceptosPlanPensionEmpresa accruals are summed. When the sum is positive, it is applied to
 * the IRPF accumulation rows for the same worker, file, month and year. Rows with a positive
 * EnEspecie have the sum moved from EnEspecie into AportacionEmpresaPlanesPensiones. Other rows
 * only get the sum added to their pension total. Changes are saved after each payslip that had a
 * positive sum.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class AcumuladoIRPFUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 1, 9, 9, 11, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // ToList loads every matching payslip before the loop, so the SaveChanges calls inside
            // it run while no Nomina query is still being read.
            foreach (Nomina nomina in context.Set<Nomina>().Where(x => x.FechaInicio.Year == 2024 && x.Ficha.DatosParametros.PlanesPension.Count > 0).ToList())
            {
                decimal aportacionEmpresa = nomina.GetConceptosPlanPensionEmpresa().Sum(x => x.Devengo);

                if (aportacionEmpresa > 0)
                {
                    foreach (var acumuladoIrpf in context.Set<Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(x => x.IdTrabajador == nomina.Trabajador.Id && x.IdFicha == nomina.Ficha.Id
                                            && x.Mes == nomina.FechaInicio.Month && x.Anyo == nomina.FechaInicio.Year))
                    {
                        // Example: EnEspecie 100 and a sum of 150 give -50, which is clamped to 0,
                        // while the pension total rises by 150.
                        if (acumuladoIrpf.EnEspecie != null && acumuladoIrpf.EnEspecie > 0)
                        {
                            acumuladoIrpf.EnEspecie -= aportacionEmpresa;

                            if (acumuladoIrpf.EnEspecie < 0)
                            {
                                acumuladoIrpf.EnEspecie = 0;
                            }

                            if (acumuladoIrpf.AportacionEmpresaPlanesPensiones == null)
                            {
                                acumuladoIrpf.AportacionEmpresaPlanesPensiones = 0;
                            }

                            acumuladoIrpf.AportacionEmpresaPlanesPensiones += aportacionEmpresa;
                        }
                        else
                        {
                            if (acumuladoIrpf.AportacionEmpresaPlanesPensiones == null)
                            {
                                acumuladoIrpf.AportacionEmpresaPlanesPensiones = 0;
                            }

                            // The sum is added only when the current total differs from it. With a
                            // sum of 40, a total of 0 becomes 40, 40 stays 40 and 30 becomes 70.
                            if (acumuladoIrpf.AportacionEmpresaPlanesPensiones != aportacionEmpresa)
                            {
                                acumuladoIrpf.AportacionEmpresaPlanesPensiones += aportacionEmpresa;
                            }
                        }
                    }

                    context.SaveChanges();
                }
            }
        }
    }
}
