/*
 * Builds a payroll calculation for simulation only, from a worker's ficha and a date range. One
 * method creates a worker with one calculation condition for each condition type in the repository
 * and the default IRPF perception key, and makes the given ficha its only ficha. Another creates a
 * calculation through CalculoNominaFactory, fills it with the ficha's salary concepts and extra
 * pays, turns off Guardar and runs the simulated calculation without variations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    public class NominaHelper
    {
        public CalculoNominaBase ObtenerCalculoNominaBaseSimulacion(IRepositoryFactory RepositoryFactory, Ficha ficha, 
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, bool shouldThrowException = true)
        {
            // The work centre comes from the ficha's identification data, and shouldThrowException
            // is passed on both here and to the later calculation call.
            CalculoNominaBase calculo = CalculoNominaFactory.CrearCalculoNomina(RepositoryFactory,
                    new ConceptosCalculadosService(RepositoryFactory), trabajador, ficha.DatosIdentificacion.CentroTrabajo, fechaInicio, fechaFin, shouldThrowException);

            // Each concept is added as the result of Clone(), not as the ficha's own instance.
            // This collection has no null check, unlike PagasExtra below.
            foreach (ConceptoSalarialTrabajador concepto in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
            {
                calculo.AnyadirConceptoSalarial(concepto.Clone());
            }

            // A ficha with null PagasExtra still gets a calculation, just with no extra pays
            // added.
            if (ficha.PagasExtra != null)
            {
                foreach (PagaExtraTrabajador paga in ficha.PagasExtra)
                {
                    calculo.AnyadirPagaExtra(paga.Clone());
                }
            }

            // The flag is set before the calculation runs, so that run sees Guardar as false.
            calculo.Guardar = false;

            // The returned object replaces the local variable, so callers get whatever
            // CalcularNominaSimuladaSinVariaciones returns, which may be a different object from
            // the one filled above.
            calculo = calculo.CalcularNominaSimuladaSinVariaciones(calculo,
                shouldThrowException, true, null, null, true);
            return calculo;
        }

        public Trabajador CrearTrabajadorParaSimularCalculoDeNomina(IRepositoryFactory RepositoryFactory, int entityEmpresaId,
            Ficha ficha)
        {
            // The IRPF perception key is the single record matching the default specification.
            Trabajador trabajador = TrabajadorFactory.CreateTrabajador(entityEmpresaId, GetCondicionesCalculoTrabajador(RepositoryFactory),
                RepositoryFactory.GetSingleMatching<ClavePercepcionIrpf>(
                    TrabajadorSpecification.GetDefaultClavePercepcionIrpf()), false);

            // Clearing first means the worker ends up with exactly one ficha, the one passed in.
            trabajador.Fichas.Clear();
            trabajador.Fichas.Add(ficha);

            return trabajador;
        }

        public List<CondicionCalculoTrabajador> GetCondicionesCalculoTrabajador(IRepositoryFactory RepositoryFactory)
        {
            // One condition is created per type row, so an empty type table gives an empty list.
            IQueryable<TipoCondicionCalculoTrabajador> listadoCondTipo =
                RepositoryFactory.GetAll<TipoCondicionCalculoTrabajador>();
            List<CondicionCalculoTrabajador> lista = new List<CondicionCalculoTrabajador>();

            foreach (var tipo in listadoCondTipo)
            {
                CondicionCalculoTrabajador newCond = TrabajadorFactory.CreateCondicionCalculoTrabajador();
                newCond.AssignCondicionCalculo(tipo);
                lista.Add(newCond);
            }

            return lista;
        }
    }
}
