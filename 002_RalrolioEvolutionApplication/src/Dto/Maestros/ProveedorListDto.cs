using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A supplier as the lists show it: its references as text.
    /// </summary>
    [MapFrom(typeof(Proveedor))]
    public class ProveedorListDto : BaseDto
    {
        public string Codigo { get; set; }

        public string NifCif { get; set; }

        public string Nombre { get; set; }

        public string NombreComercial { get; set; }

        public string Cuenta { get; set; }

        public string Estado { get; set; }

        public string IdentificacionFiscal { get; set; }

        public string Pais { get; set; }
    }
}
