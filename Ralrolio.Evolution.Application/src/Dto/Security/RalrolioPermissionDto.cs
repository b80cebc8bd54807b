using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    /// <summary>
    /// A permission granted to a user or role, bound to a company (its ambit) or to all of them.
    /// </summary>
    [MapFrom(typeof(RalrolioPermission))]
    public class RalrolioPermissionDto : BaseDto
    {
        public EmpresaSelectableDto Ambit { get; set; }
    }
}
