/*
 * Validates a worker's sheet by delegating its contract data, IRPF data, parameters and each of
 * its extra pays to their own validators. The optional ficha given to the constructor is handed
 * unchanged to every child validator; TrabajadorValidation builds this validator without one, so
 * there they receive null.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

    using FluentValidation;

    /// <summary>
    /// Validador de fichas
    /// </summary>
    public class FichaValidation : InternalAbstractValidator<Ficha>
    {
        /// <summary>
        /// Inicializa un nuevo instancia de la clase <see cref="FichaValidation"/>
        /// </summary>
        public FichaValidation(Ficha ficha = null)
        {
            RuleFor(x => x.DatosContrato).SetValidator(new DatosContratoValidation(ficha));
            RuleFor(x => x.DatosIrpf).SetValidator(new DatosIRPFValidation(ficha));
            RuleForEach(x => x.PagasExtra).SetValidator(new PagasExtraValidation(ficha));
            RuleFor(x => x.DatosParametros).SetValidator(new DatosParametrosValidation(ficha));
        }
    }
}
