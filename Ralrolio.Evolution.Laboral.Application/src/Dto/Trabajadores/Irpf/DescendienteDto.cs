/*
 * Captures a descendant's birth year, adoption year, disability situation and two flags, with
 * validation attributes requiring the birth year to be at most the current year and the adoption
 * year to be at least the birth year. MovilidadReducida is kept false while SituacionMinusvalia is
 * SinDiscapacidad. Its setter reverts a true value in that case, and reading CanMovilidadReducida
 * clears it. Changing the disability situation notifies CanMovilidadReducida, so a binding that
 * re-reads it also triggers that clearing.
 */
using System;
using System.Windows.Markup;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(Descendiente))]
    public class DescendienteDto : BaseDto
    {
        private int? anyoNacimiento;
        private int? anyoAdopcion;
        private DiscapacidadEnum situacionMinusvalia;
        private bool descendientePorEntero;
        private bool movilidadReducida;

        public int? MaxAnyoNacimiento
        {
            // Read from the local clock on each access, so the upper bound for AnyoNacimiento
            // moves with the current year.
            get { return DateTime.Now.Year; }
        }

        [LessThanOrEqual("MaxAnyoNacimiento", false)]
        public int? AnyoNacimiento
        {
            get { return anyoNacimiento; }
            // This setter has no equality check, so both notifications fire even when the same
            // year is assigned again.
            set
            {
                anyoNacimiento = value;
                NotifyOfPropertyChange(() => AnyoNacimiento);
                // AnyoNacimientoSet is derived from the year, so it has to be re-announced here
                // for its bindings to refresh.
                NotifyOfPropertyChange(() => AnyoNacimientoSet);
            }
        }

        public bool AnyoNacimientoSet
        {
            get
            {
                // Both null and 0 count as not set.
                return (AnyoNacimiento != null && AnyoNacimiento != 0);
            }
        }
        [GreaterThanOrEqual("AnyoNacimiento")]
        public int? AnyoAdopcion
        {
            get { return anyoAdopcion; }
            set
            {
                anyoAdopcion = value;
                NotifyOfPropertyChange(() => AnyoAdopcion);
            }
        }
        public DiscapacidadEnum SituacionMinusvalia
        {
            get { return situacionMinusvalia; }
            set
            {
                if (value == situacionMinusvalia) return;
                situacionMinusvalia = value;
                // This notification makes bound views re-read CanMovilidadReducida, whose getter
                // resets MovilidadReducida when there is no disability.
                NotifyOfPropertyChange(() => CanMovilidadReducida);
                NotifyOfPropertyChange(() => SituacionMinusvalia);
            }
        }
        public bool DescendientePorEntero
        {
            get { return descendientePorEntero; }
            set
            {
                if (value == descendientePorEntero) return;
                descendientePorEntero = value;
                   NotifyOfPropertyChange(() => DescendientePorEntero);
            }
        }
        public bool MovilidadReducida
        {
            get { return movilidadReducida; }
            set
            {
                if (value == movilidadReducida) return;
                movilidadReducida = value;
                // Setting true while the situation is SinDiscapacidad stores true and then puts
                // false back in the field. The notification below still fires, so the bound
                // control snaps back to unchecked.
                if (movilidadReducida && SituacionMinusvalia == DiscapacidadEnum.SinDiscapacidad)
                    movilidadReducida = false;
                NotifyOfPropertyChange(()=> MovilidadReducida);
            }
        }

        public bool CanMovilidadReducida
        {
            get
            {
                // This getter has a side effect: it goes through the MovilidadReducida setter to
                // clear the flag whenever there is no disability.
                if (situacionMinusvalia == DiscapacidadEnum.SinDiscapacidad)
                    MovilidadReducida = false;
                return situacionMinusvalia != DiscapacidadEnum.SinDiscapacidad;
            }
        }

        public override string ToString()
        {
            // A null year formats as an empty string, giving "Name - ".
            return string.Format("{0} - {1}", EntityName, AnyoNacimiento.ToString());
        }
    }
}
