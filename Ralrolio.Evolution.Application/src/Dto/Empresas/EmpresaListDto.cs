using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    /// <summary>
    /// A company as the lists show it.
    /// </summary>
    [MapFrom(typeof(Empresa))]
    public class EmpresaListDto : BaseDto
    {
        public string Codigo { get; set; }

        public string NifCif { get; set; }

        public string NombreEmpresa { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The labour company of this company, when the list comes from the labour module.
        /// </summary>
        public int EmpresaLaboralId { get; set; }

        public bool HasFechaBaja { get; set; }

        public ParametrizacionAsesorDeskDto ParametrizacionAsesorDesk { get; set; }
    }
}
