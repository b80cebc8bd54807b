using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
    }
}
