using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Contribution limits for one GrupoCotizacion. Yearly limits are always present, while the
    /// monthly, daily and hourly limits are optional.
    /// </summary>
    public class LimiteGrupoTarifa : ValidatableEntity
    {
        protected internal LimiteGrupoTarifa() { }

        /// <summary>
        /// Obtiene o define el Grupo de cotización
        /// </summary>
        [DomainSignature, Clonable]
        public int GrupoCotizacion { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// Obtiene o establece el a cuenta del día.
        /// </summary>
        public decimal ACuentaDia { get; set; }

        /// <summary>
        /// Obtiene o establece el minimo anyo.
        /// </summary>
        public decimal MinimoAnyo { get; set; }

        /// <summary>
        /// Obtiene o establece el maximo anyo.
        /// </summary>
        public decimal MaximoAnyo { get; set; }

        /// <summary>
        /// Obtiene o establece el minimo mes.
        /// </summary>
        public decimal? MinimoMes { get; set; }

        /// <summary>
        /// Obtiene o establece el maximo mes.
        /// </summary>
        public decimal? MaximoMes { get; set; }

        /// <summary>
        /// Obtiene o establece el minimo dia.
        /// </summary>
        public decimal? MinimoDia { get; set; }

        /// <summary>
        /// Obtiene o establece el maximo dia.
        /// </summary>
        public decimal? MaximoDia { get; set; }

        /// <summary>
        /// Obtiene o establece el minimo hora.
        /// </summary>
        public decimal? MinimoHora { get; set; }

        /// <summary>
        /// Obtiene o establece el maximo hora.
        /// </summary>
        public decimal? MaximoHora { get; set; }
        /// <summary>
        /// Anyo and Regimen are held here as well as on the parent GrupoTarifa, and nothing in this
        /// class keeps them in step.
        /// </summary>
        public virtual GrupoTarifa GrupoTarifa { get; set; }
        public int Anyo { get; set; }
		public virtual Regimen Regimen { get; set; }
        

        public override InternalValidationResult Validate()
        {
            return new LimiteGrupoTarifaValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new LimiteGrupoTarifaValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// Safe() is applied to Descripcion so that a missing description can still be formatted.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.GrupoCotizacion, this.Descripcion.Safe());
        }
    }
}
