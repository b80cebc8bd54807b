using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de Formatos del nombre de los documentos que se generan.
    /// </summary>
    public interface IFormatoNombreDocumentosService : IBaseService<FormatoNombreDocumentosDto>
    {
    }
}
