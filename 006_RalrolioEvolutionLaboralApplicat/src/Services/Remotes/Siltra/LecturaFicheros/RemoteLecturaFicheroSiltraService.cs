using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Base class for the response-file readers. These two calls always use the
    /// ILecturaFicheroSiltraService contract, even when reached through a subclass.
    /// </summary>
    public class RemoteLecturaFicheroSiltraService : RemoteFicheroSiltraService, ILecturaFicheroSiltraService
    {
        public RemoteLecturaFicheroSiltraService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public string ComponerPeriodo(string periodoDesde, string periodoHasta)
        {
            // Neither period is checked here; both reach the remote call exactly as given.
            return Invoke<ILecturaFicheroSiltraService, string>(p => p.ComponerPeriodo(periodoDesde, periodoHasta));
        }

        public IList<FicheroSiltraLecturaDto> GetFicherosSiltraLectura()
        {
            return Invoke<ILecturaFicheroSiltraService, IList<FicheroSiltraLecturaDto>>(p => p.GetFicherosSiltraLectura());
        }
    }
}
