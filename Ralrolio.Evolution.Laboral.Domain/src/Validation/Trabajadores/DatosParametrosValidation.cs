/*
 * Validates a worker's parameter data by applying the payment-account validator to every entry of
 * FormasPago.DatosCCCPago, passing along the optional ficha given to the constructor.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    public class DatosParametrosValidation : InternalAbstractValidator<DatosParametros>
    {
        #region Constructors

        public DatosParametrosValidation(Ficha ficha = null)
        {
            RuleForEach(x => x.FormasPago.DatosCCCPago).SetValidator(new DatosCCCPagoValidation(ficha));
        }

        #endregion
    }
}
