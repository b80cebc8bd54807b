using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Implementación de la clase de aplicacion TipoCausaBajaCertEmpresaDto.
    /// </summary>
    [Core.Domain.Entities.MapFrom(typeof(TipoCausaBajaCertEmpresa))]
    public class TipoCausaBajaCertEmpresaDto : Core.Application.Dto.Base.BaseDto
    {
        private TipoCausaBajaCertEmpresaEnum value;
        private int codigo;

        /// <summary>
        /// El tipo de motivo de baja
        /// </summary>
        public TipoCausaBajaCertEmpresaEnum Value
        {
            get { return value; }
            set
            {
                // The parameter named value hides the field, so the field must be read through
                // this.value; without it the guard compares the value with itself and always
                // returns.
                if (value == this.value) return;
                this.value = value;
                NotifyOfPropertyChange("Value");
            }
        }

        /// <summary>
        /// La descripción del motivo de baja
        /// </summary>
        public string Descripcion
        {
            // Computed from Value on every read and never notified; when Value changes, screens
            // bound only to Descripcion do not refresh.
            get { return ResourceProviderFactory.TranslateLabel(Value.ToString()); }
        }

        /// <summary>
        /// Código correspondiente al código de SS
        /// </summary>
        [DomainSignature]
        public int Codigo
        {
            get { return codigo; }
            set
            {
                if (value == codigo) return;
                codigo = value;
                NotifyOfPropertyChange("Codigo");
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
