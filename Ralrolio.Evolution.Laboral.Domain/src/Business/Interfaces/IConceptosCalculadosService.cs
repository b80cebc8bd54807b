/*
 * Marked IDbContextScoped, this service resolves the ConceptoSalarial master record for a
 * ConceptosNominaEnum value.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IConceptosCalculadosService : IDbContextScoped
    {
        ConceptoSalarial ObtenerConceptoSalarial(ConceptosNominaEnum concepto);
    }
}
