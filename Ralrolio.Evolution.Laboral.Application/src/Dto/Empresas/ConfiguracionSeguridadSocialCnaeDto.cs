using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// One CNAE entry of a centre's social-security settings: the classification (its year) and
    /// the chosen line of it. Projected from a stored line, the entry is that line (its Id, code
    /// and description).
    /// </summary>
    [MapFrom(typeof(LineaCodigoCNAE))]
    public class ConfiguracionSeguridadSocialCnaeDto : BaseDto
    {
        private LineaCodigoCNAEDto lineaCodigoCnae;

        public CodigoCNAEListDto CodigoCnae { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// The chosen line; choosing another marks the entry as changed, so the centre's save
        /// stores it.
        /// </summary>
        public LineaCodigoCNAEDto LineaCodigoCnae
        {
            get
            {
                if (lineaCodigoCnae == null && !IsNew) lineaCodigoCnae = new LineaCodigoCNAEDto { Id = Id, Codigo = Codigo, Descripcion = Descripcion };
                return lineaCodigoCnae;
            }
            set
            {
                lineaCodigoCnae = value;
                SetHasChanges(true);
            }
        }
    }
}
