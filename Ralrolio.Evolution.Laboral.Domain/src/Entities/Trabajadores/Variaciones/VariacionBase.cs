/*
 * Common base for payroll variations tied to a year and month. Subclasses supply the validation
 * rule, how the variation applies itself to a payroll calculation, and how it creates or changes
 * tramos (segments) for a calculation period. The base class provides the month-based coverage
 * check, routes both Validate overloads to Validar, and tests membership in a calculation by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public abstract class VariacionBase : ValidatableEntity
    {
        public int Anyo { get; set; }
        public int Mes { get; set; }
        /// <summary>
        /// The first day of the variation's month. The DateTime constructor throws
        /// ArgumentOutOfRangeException if Mes is outside 1 to 12.
        /// </summary>
        public DateTime FechaPeriodo { 
            get
            {
                return new DateTime(this.Anyo, this.Mes, 1);
            }
        }
        public DateTime FechaCreacion { get; set; }

        /// <summary>
        /// Whether the variation covers <paramref name="fecha"/>: by default, the day falls in its
        /// month.
        /// </summary>
        public virtual bool AplicarEntreLosDias(DateTime fecha)
        {
            return fecha.Year == Anyo && fecha.Month == Mes;
        }

        public string Descripcion { get; set; }

        public override InternalValidationResult Validate()
        {
            return this.Validar();
        }

        /// <summary>
        /// The ruleSet argument is ignored, so both overloads give the same result from Validar.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return this.Validar();
        }

        /// <summary>
        /// Membership is decided by Id equality alone, not by object reference. An empty list
        /// returns false, while a null list is treated as an error and throws.
        /// </summary>
        public bool PerteneceAlCalculo(ICalculoNomina calculoNomina)
        {
            var lista =  calculoNomina.Variaciones;

            if (lista == null)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoExistenVariacionesCalculoNomina"));

            return lista.Any(x => x.Id == this.Id);
        }

        public abstract InternalValidationResult Validar();

        public abstract void Aplicar(CalculoNominaBase calculo);

        public abstract IEnumerable<Tramo> GenerarTramos(PeriodoCalculoNomina periodo, CalculoNominaBase calculo);

        public abstract Tramo ModificarTramo(PeriodoCalculoNomina periodo, CalculoNominaBase calculo, Tramo tramo);
    }
}
