/*
 * Tells whether a centro-level condition, identified by an integer code, is switched on.
 * Subclasses supply only the code. The ficha argument is not used.
 */
using System.Linq;
using CollectionExtensions = Ralrolio.Core.Infraestructure.Utils.CollectionExtensions;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
    internal abstract class ParticularidadCentroBaseCalculator : Interfaces.IParticularidadCalculator
    {
        internal abstract int CodigoParticularidadCentro { get; }

        public virtual bool Aplica(Ficha ficha, Centro centro)
        {
            // Centro itself is dereferenced, so a null centro throws NullReferenceException.
            if (centro.CondicionesCalculo == null) return false;

            // Only the first condition whose code matches is used; any later duplicate is ignored.
            var condicionCalculoEmpresa = centro.CondicionesCalculo.FirstOrDefault(x =>
                    x.CondicionCalculo != null &&
                    x.CondicionCalculo.Codigo == CodigoParticularidadCentro);

            return condicionCalculoEmpresa != null && condicionCalculoEmpresa.IsApplied;
        }
    }
}
