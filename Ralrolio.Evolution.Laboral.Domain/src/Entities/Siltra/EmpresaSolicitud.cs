/*
 * Base request that carries the company and its CodigoCuentaCotizacion, and that the other request
 * types here extend. Both Validate overloads run EmpresaSolicitudValidation against this instance.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Siltra.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class EmpresaSolicitud : ValidatableEntity
    {

        /// <summary>
        /// Leaves Empresa and CodigoCuentaCotizacion null until they are set.
        /// </summary>
        public EmpresaSolicitud() { }

        public EmpresaSolicitud(EmpresaLaboral empresa, string codigoCuentaCotizacion)
        {
            this.Empresa = empresa;
            this.CodigoCuentaCotizacion = codigoCuentaCotizacion;
        }

        public EmpresaLaboral Empresa { get; set; }

        public string CodigoCuentaCotizacion { get; set; }

        #region Validate
        public override InternalValidationResult Validate()
        {
            return new EmpresaSolicitudValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // The rule-set overload goes through DefaultValidators, passing null as the third
            // argument, instead of calling the validator directly.
            return DefaultValidators.Validate(new EmpresaSolicitudValidation(), this, null, ruleSet);
        }
        #endregion

    }
}
