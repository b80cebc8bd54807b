using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The document templates, stored as files.
    /// </summary>
    public interface IPlantillaDocumentoService : IBaseService<FileDto>
    {
    }
}
