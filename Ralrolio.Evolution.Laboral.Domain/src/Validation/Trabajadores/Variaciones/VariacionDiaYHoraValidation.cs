/*
 * Checks a worker's day-and-hour variation against limits that depend on its type. The centre
 * given to the constructor is kept for the life of the validator and supplies the usual working
 * hours for the quoted-hours type. The hour types in the second group are capped at 24 per day. A
 * single Custom rule over the whole object calls ValidarPorTipo, which returns one failure or
 * null.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores.Variaciones
{
    using System;
    using System.Linq;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Core.Infraestructure.Validation;

    using FluentValidation;

    /// <summary>
    /// Validador de la entidad <see cref="VariacionDiaYHora"/>
    /// </summary>
    public class VariacionDiaYHoraValidation : InternalAbstractValidator<VariacionDiaYHora>
    {
        /// <summary>
        /// Variable donde guarda el centro para controlar en algunos atributos que estén siempre dentro del rango.
        /// </summary>
        private Centro centro;

        /// <summary>
        /// Inicializa un nuevo instancia de la clase <see cref="VariacionDiaYHoraValidation"/>
        /// </summary>
        public VariacionDiaYHoraValidation(Centro centro)
        {
            // Stored before the rule is defined; the rule reads the field each time it runs, not
            // at construction.
            this.centro = centro;
            // A Custom rule over the whole object lets ValidarPorTipo choose the check by Tipo and
            // report it against TotalHoras.
            RuleFor(v => v).Custom((v, context) =>
            {
                var failure = ValidarPorTipo(v);
                if (failure != null)
                    context.AddFailure(failure);
            });
        }

        private FluentValidation.Results.ValidationFailure ValidarPorTipo(VariacionDiaYHora v)
        {

            switch (v.Tipo)
            {

                // Example: a current-year calendar with HorasTrabajo 8 makes 9 hours fail and 8
                // pass, and the message shows that 8.
                case TipoDiaYHoraEnum.HorasCotizadas:
                    // The limit is the calendar of the current system year, not the year of the
                    // variation. If no calendar matches that year, the check is skipped.
                    if (centro.DatosCalendarios != null && centro.DatosCalendarios.Any(c => c.Ejercicio == DateTime.Now.Year))
                        if (v.TotalHoras > decimal.Parse(this.centro.DatosCalendarios.Where(c => c.Ejercicio == DateTime.Now.Year).FirstOrDefault().HorasTrabajo.ToString()))
                        {
                            return new FluentValidation.Results.ValidationFailure("TotalHoras", string.Format("Se ha indicado un número de horas superior a la jornada habitual del centro ({0})", this.centro.DatosCalendarios.Where(c => c.Ejercicio == DateTime.Now.Year).FirstOrDefault().HorasTrabajo));
                        }
                    break;
                // All these types share one cap: 24 hours passes, 24.5 fails.
                case TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas:
                case TipoDiaYHoraEnum.HorasDevengadas:
                case TipoDiaYHoraEnum.HorasExtraNormalesTipo1:
                case TipoDiaYHoraEnum.HorasExtraNormalesTipo2:
                case TipoDiaYHoraEnum.HorasExtraEstructuralesTipo1:
                case TipoDiaYHoraEnum.HorasExtraEstructuralesTipo2:
                case TipoDiaYHoraEnum.HorasNocturnas:
                case TipoDiaYHoraEnum.HorasFestivas:
                case TipoDiaYHoraEnum.HorasFestivasNocturnas:
                case TipoDiaYHoraEnum.HorasFormacionADistancia:
                case TipoDiaYHoraEnum.HorasFormacionPresencial:
                case TipoDiaYHoraEnum.HorasComplementarias:
                case TipoDiaYHoraEnum.HorasComplementariasFestivas:
                case TipoDiaYHoraEnum.HorasComplementariasFestivasNocturnas:
                    if (v.TotalHoras > 24)
                        return new FluentValidation.Results.ValidationFailure("TotalHoras", "No se pueden indicar más de 24 horas en un día");
                    break;
            }

            // Any type not listed in the switch, and any value within its limit, gives no failure.
            return null;
        }
    }
}
