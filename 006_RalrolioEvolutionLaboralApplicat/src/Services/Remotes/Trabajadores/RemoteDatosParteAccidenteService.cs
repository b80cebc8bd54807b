using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DatosParte;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    /// <summary>
    /// Proxy for the lookup lists used to fill in a workplace accident report. Each GetAll method
    /// takes no arguments and returns the remote list unchanged, so any filtering or ordering for
    /// display belongs to the caller.
    /// </summary>
    public class RemoteDatosParteAccidenteService : InvokationService, IDatosParteAccidenteService
    {
        public RemoteDatosParteAccidenteService(IConfigurationProvider configurationProvider) 
            : base(configurationProvider){}

        #region IDatosParteAccidenteService Members

        /// <summary>
        /// Each list needs its own remote call. Filling every list on the report form therefore
        /// costs eight calls, one per method here.
        /// </summary>
        public IList<ActividadFisicaDto> GetAllActividadesFisicas()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllActividadesFisicas());
        }

        public IList<AgenteMaterialDto> GetAllAgentesMateriales()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllAgentesMateriales());
        }

        public IList<ComoSeHaLesionadoDto> GetAllComoSeHaLesionado()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllComoSeHaLesionado());
        }

        public IList<DesviacionDto> GetAllDesviaciones()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllDesviaciones());
        }

        public IList<LesionDto> GetAllLesiones()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllLesiones());
        }

        public IList<LugarAccidenteDto> GetAllLugarAccidente()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllLugarAccidente());
        }

        public IList<ParteDelCuerpoDto> GetAllPartesDelCuerpo()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllPartesDelCuerpo());
        }

        public IList<TipoTrabajoDto> GetAllTiposTrabajo()
        {
            return Invoke((IDatosParteAccidenteService p) => p.GetAllTiposTrabajo());
        }

        #endregion
    }
}
