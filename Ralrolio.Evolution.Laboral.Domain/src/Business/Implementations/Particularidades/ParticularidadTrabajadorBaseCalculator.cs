/*
 * Tells whether a worker-level condition, identified by a string code, is switched on in the
 * worker's record. Subclasses supply only the code, and the centro argument is ignored. A missing
 * record throws, while any missing step below it yields false.
 */
using System.Linq;
using CollectionExtensions = Ralrolio.Core.Infraestructure.Utils.CollectionExtensions;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
   
    internal abstract class ParticularidadTrabajadorBaseCalculator : IParticularidadCalculator
    {
        internal abstract string CodigoParticularidadTrabajador { get; }
        public virtual bool Aplica(Ficha ficha, Centro centro)
        {
            if (ficha == null)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("CalculoNominaSinFichaSeleccionada"));

            if (ficha.DatosParametros == null) return false;

            var indicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;

            if(indicadoresCalculo == null) return false;

            var condicionesCalculoTrabajador = indicadoresCalculo.CondicionesCalculoTrabajador;

            if (condicionesCalculoTrabajador == null) return false;

            // The code is compared as a string, so "09" and "9" do not match. Only the first
            // matching condition counts.
            var condicionCalculoTrabajador = condicionesCalculoTrabajador.FirstOrDefault(x =>
                x.CondicionCalculo != null &&
                x.CondicionCalculo.Codigo == CodigoParticularidadTrabajador);

            if (condicionCalculoTrabajador == null) return false;

            // IsApplied is nullable here, and an unset value counts as not applied.
            return condicionCalculoTrabajador.IsApplied ?? false;
        }
    }
}
