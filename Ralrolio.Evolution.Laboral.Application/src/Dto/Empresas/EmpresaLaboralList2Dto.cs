/*
 * A list-level view of an EmpresaLaboral that exposes only the associated company as an
 * EmpresaListDto, alongside whatever BaseDto provides.
 */
using System.Runtime.Serialization;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof (EmpresaLaboral))]
    public class EmpresaLaboralList2Dto : BaseDto
    {
        public EmpresaLaboralList2Dto() { }

        [DataMember]
        public EmpresaListDto Empresa { get; set; }
    }
}
