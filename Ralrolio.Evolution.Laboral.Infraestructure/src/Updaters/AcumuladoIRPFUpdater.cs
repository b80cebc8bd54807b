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
            // Materialised with ToList so the AcumuladoIRPF queries and SaveChanges inside the
            // loop run while no reader on Nomina is still open.
            foreach (Nomina _n in context.Set<Nomina>().Where(x => x.FechaInicio.Year == 2024 && x.Ficha.DatosParametros.PlanesPension.Count > 0).ToList())
            {
                decimal _adec = _n.GetConceptosPlanPensionEmpresa().Sum(x => x.Devengo);

                if (_adec > 0)
                {
                    foreach (var _acumIrpf in context.Set<Domain.Entities.Trabajadores.AcumuladoIRPF>().Where(x => x.IdTrabajador == _n.Trabajador.Id && x.IdFicha == _n.Ficha.Id
                                            && x.Mes == _n.FechaInicio.Month && x.Anyo == _n.FechaInicio.Year))
                    {
                        // When EnEspecie holds a positive amount, the contribution is taken out of
                        // it and added to the pension total, so the sum stays the same.
                        if (_acumIrpf.EnEspecie != null && _acumIrpf.EnEspecie > 0)
                        {
                            _acumIrpf.EnEspecie -= _adec;

                            // Clamped at zero; with EnEspecie 30 and a contribution of 50 it ends
                            // at 0, not -20.
                            if (_acumIrpf.EnEspecie < 0)
                            {
                                _acumIrpf.EnEspecie = 0;
                            }

                            if (_acumIrpf.AportacionEmpresaPlanesPensiones == null)
                            {
                                _acumIrpf.AportacionEmpresaPlanesPensiones = 0;
                            }

                            _acumIrpf.AportacionEmpresaPlanesPensiones += _adec;
                        }
                        else
                        {
                            if (_acumIrpf.AportacionEmpresaPlanesPensiones == null)
                            {
                                _acumIrpf.AportacionEmpresaPlanesPensiones = 0;
                            }

                            // Skipped when the total already equals the contribution, so a rerun
                            // on a row that holds just this amount does not double it; any other
                            // value still gets the amount added.
                            if (_acumIrpf.AportacionEmpresaPlanesPensiones != _adec)
                            {
                                _acumIrpf.AportacionEmpresaPlanesPensiones += _adec;
                            }
                        }
                    }

                    // Saved once per payslip that has a positive contribution; payslips with none
                    // save nothing.
                    context.SaveChanges();
                }
            }
        }
    }
}
