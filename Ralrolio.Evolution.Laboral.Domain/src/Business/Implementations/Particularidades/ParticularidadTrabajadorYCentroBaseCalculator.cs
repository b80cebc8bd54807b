/*
 * Resolves a condition that can be set on the worker or on the centro, each under its own code. A
 * worker-level value, whether true or false, takes precedence. The centro is consulted only when
 * the worker has no matching condition or has one with IsApplied unset.
 */
using System.Linq;
using CollectionExtensions = Ralrolio.Core.Infraestructure.Utils.CollectionExtensions;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
    internal abstract class ParticularidadTrabajadorYCentroBaseCalculator : Interfaces.IParticularidadCalculator
    {
        internal abstract string CodigoParticularidadTrabajador { get; }
        internal abstract int CodigoParticularidadCentro { get; }

        public virtual bool Aplica(Ficha ficha, Centro centro)
        {
            if (ficha == null)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("CalculoNominaSinFichaSeleccionada"));

            // A missing DatosParametros, IndicadoresCalculo or condition list returns false
            // straight away, without falling back to the centro.
            if (ficha.DatosParametros == null) return false;

            var indicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;

            if (indicadoresCalculo == null) return false;

            var condicionesCalculoTrabajador = indicadoresCalculo.CondicionesCalculoTrabajador;

            if (condicionesCalculoTrabajador == null) return false;

            var condicionCalculoTrabajador = condicionesCalculoTrabajador.FirstOrDefault(x =>
                x.CondicionCalculo != null &&
                x.CondicionCalculo.Codigo == CodigoParticularidadTrabajador);

            // Example: if the worker's condition "16" has IsApplied false while centro code 11 is
            // applied, the result is false. If IsApplied is null, the centro decides.
            if (condicionCalculoTrabajador != null)
            {
                if (condicionCalculoTrabajador.IsApplied != null) return (bool)condicionCalculoTrabajador.IsApplied;
            }

            // This fallback dereferences centro, so a null centro throws only when the worker gave
            // no decision.
            if (centro.CondicionesCalculo == null) return false;

            var condicionCalculoCentro = centro.CondicionesCalculo.FirstOrDefault(x =>
                x.CondicionCalculo != null &&
                x.CondicionCalculo.Codigo == CodigoParticularidadCentro);


            return condicionCalculoCentro != null && condicionCalculoCentro.IsApplied;
        }
    }
}
