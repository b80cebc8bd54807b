using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    /// <summary>
    /// A user of the application with its role, own permissions, certificates and the company it
    /// works on. Password and RepeatedPassword carry a new password typed in a screen; only its
    /// hash is stored.
    /// </summary>
    [MapFrom(typeof(RalrolioUser))]
    public class RalrolioUserDto : BaseDto
    {
        public string UserName { get; set; }

        public string Name { get; set; }

        public string Mail { get; set; }

        public string Password { get; set; }

        public string RepeatedPassword { get; set; }

        public string HashedPassword { get; set; }

        public FileDto Foto { get; set; }

        public RalrolioRoleDto Role { get; set; }

        public IList<RalrolioPermissionDto> Permissions { get; set; }

        public IList<CertificadoDto> Certificados { get; set; }

        public EmpresaSelectableDto SelectedEmpresa { get; set; }

        public bool IsSuperAdmin { get; set; }
    }
}
