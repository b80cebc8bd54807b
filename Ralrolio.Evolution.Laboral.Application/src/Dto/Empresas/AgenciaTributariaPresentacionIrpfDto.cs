/*
 * Wraps one EAgenciaTributariaPresentacionIrpf value with its text, declared by MapFrom as mapped
 * from AgenciaTributariaPresentacionIrpf.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// Agencia tributaria ante la que la empresa presenta el IRPF.
    /// </summary>
    [MapFrom(typeof(AgenciaTributariaPresentacionIrpf))]
    public class AgenciaTributariaPresentacionIrpfDto : BaseDto
    {
        public EAgenciaTributariaPresentacionIrpf Value { get; set; }

        public string Descripcion { get; set; }

        public override string ToString()
        {
            // Shows only Descripcion, so a null description gives null text rather than the enum
            // member's name.
            return Descripcion;
        }
    }
}
