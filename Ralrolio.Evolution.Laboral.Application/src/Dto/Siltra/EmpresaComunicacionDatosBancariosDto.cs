using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    /// <summary>
    /// Empresa en la comunicación de datos bancarios a la Seguridad Social, con sus centros. Incomplete
    /// marca que a alguno le falta la cuenta.
    /// </summary>
    public class EmpresaComunicacionDatosBancariosDto : BaseDto
    {
        public string CodigoEmpresa { get; set; }

        public string NombreEmpresa { get; set; }

        public bool Incomplete { get; set; }

        public ObservableCollection<CentroComunicacionDatosBancariosDto> Centros { get; set; }
    }
}
