using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    /// <summary>
    /// A calculations file of SILTRA, as the detail screen of calculations receives it.
    /// </summary>
    public class FicheroCalculoDto : BaseDto
    {
    }
}
