/*
 * Validates a worker's IRPF data with a single FluentValidation rule: when geographic mobility is
 * flagged, a start date for it must be present.
 */
#region Usings

using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using FluentValidation;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores {
    public class DatosIRPFValidation : InternalAbstractValidator<DatosIRPF> {

        public DatosIRPFValidation(Ficha ficha = null)
        {
            string identificacionFicha = string.Empty;
            if (ficha != null)
            {
                identificacionFicha = string.Format("Ficha:{0}{1}", ficha.Numero, Environment.NewLine);
            }

            // The message is a fixed Spanish literal, not a translated label, and it has no Ficha
            // prefix.
            RuleFor(x => x.MovilidadGeografica)
                                .Must((datosIRPF, movilidadGeografica) => ValidarMovilidadGeografica(datosIRPF, movilidadGeografica))
                                .WithMessage("Si se indica movilidad geográfica, se deben indicar las fechas");            
        }

        /// <summary>
        /// Returns true whenever the flag is off. With the flag on, only InicioMovilidadGeografica
        /// having a value is checked, so a null start date fails.
        /// </summary>
        private bool ValidarMovilidadGeografica(DatosIRPF datosIRPF, bool movilidadGeografica) {
            if (movilidadGeografica)
            {
                return datosIRPF.InicioMovilidadGeografica.HasValue;
            }
            return true;
        }
    }
}
