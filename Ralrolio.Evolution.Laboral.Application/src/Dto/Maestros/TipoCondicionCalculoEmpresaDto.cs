using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Forma de calcular las cuotas patronales del T.C. 1 que se aplica a una empresa.
    /// </summary>
    [MapFrom(typeof(TipoCondicionCalculoEmpresa))]
    public class TipoCondicionCalculoEmpresaDto : BaseDto
    {
        public int Codigo { get; set; }

        public string Descripcion { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
