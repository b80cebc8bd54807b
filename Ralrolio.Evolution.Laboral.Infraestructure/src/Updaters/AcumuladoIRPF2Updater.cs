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
            // Only 2024 arrears whose record has at least one pension plan are visited.
            foreach (DatosAtraso _a in context.Set<DatosAtraso>().Where(x => x.PeriodoDevengo.Year == 2024 && x.Ficha.DatosParametros.PlanesPension.Count > 0))
            {
                foreach (Sueldo _ in _a.Atrasos)
                {
                    // Sums the employer pension-plan concepts of each arrears payslip; zero or
                    // negative totals change nothing.
                    decimal _adec = _.GetConceptosPlanPensionEmpresa().Sum(x => x.Devengo);

                    if (_adec > 0)
                    {
                        foreach (var _acumIrpf in context.Set<Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(ac => ac.IdTrabajador == _a.Trabajador.Id && ac.IdFicha == _a.Ficha.Id
                                                && ac.Mes == _a.PeriodoDevengo.Month && ac.Anyo == _a.PeriodoDevengo.Year))
                        {
                            // The column is nullable, and null plus a value stays null, so it is
                            // set to zero before adding.
                            if (_acumIrpf.AportacionEmpresaPlanesPensiones == null)
                            {
                                _acumIrpf.AportacionEmpresaPlanesPensiones = 0;
                            }

                            _acumIrpf.AportacionEmpresaPlanesPensiones += _adec;
                        }
                    }
                }
            }

            // One save for all arrears; unlike the payslip routine, nothing is taken out of
            // EnEspecie here, and a rerun adds the amounts again.
            context.SaveChanges();
        }
    }
}
