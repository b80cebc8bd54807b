/*
 * Mapped from ConceptoApunteContable, it holds a Codigo and a Descripcion, both marked
 * DomainSignature, plus an EmpresaDto; none of its properties raise change notifications.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(ConceptoApunteContable))]
    public class ConceptoApunteContableDto : BaseDto
    {
        public ConceptoApunteContableDto()
        {

        }

        [DomainSignature]
        public string Codigo { get; set; }

        [DomainSignature]
        public string Descripcion { get; set; }

        public EmpresaDto Empresa { get; set; }

        /// <summary>
        /// Shows only Descripcion; a null Descripcion formats as an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", Descripcion);
        }
    }
}
