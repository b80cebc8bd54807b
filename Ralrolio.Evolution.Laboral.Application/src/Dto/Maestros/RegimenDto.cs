using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Régimen de la Seguridad Social, con su código y el grupo de cotización del régimen del mar.
    /// </summary>
    [MapFrom(typeof(Regimen))]
    public class RegimenDto : BaseDto
    {
        public RegimenEnum Value { get; set; }

        public string CodigoSeguridadSocial { get; set; }

        public string Descripcion { get; set; }

        public GrupoCotizacionEnum? GrupoCotizacion { get; set; }

        public override string ToString()
        {
            return Descripcion;
        }
    }
}
