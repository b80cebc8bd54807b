/*
 * Fetches the lookup lists behind accident report data, such as physical activities, injuries,
 * body parts and accident locations, by sending each interface method through the inherited Invoke
 * helper with a lambda that calls the same-named method on IDatosParteAccidenteService. No method
 * takes arguments or shares state, and the only setup is the configuration provider passed to the
 * base constructor.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DatosParte;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    public class RemoteDatosParteAccidenteService : InvokationService, IDatosParteAccidenteService
    {
        /// <summary>
        /// The configuration provider goes straight to the base class, and this class keeps no
        /// fields of its own.
        /// </summary>
        public RemoteDatosParteAccidenteService(IConfigurationProvider configurationProvider) 
            : base(configurationProvider){}

        #region IDatosParteAccidenteService Members

        public IEnumerable<ActividadFisicaDto> GetAllActividadesFisicas()
        {
            // Invoke's first type argument names the interface to call through and the second the
            // returned sequence type; every method below follows this pattern, changing only the
            // DTO type and the method called.
            return Invoke<IDatosParteAccidenteService, IEnumerable<ActividadFisicaDto>>(p => p.GetAllActividadesFisicas());
        }

        public IEnumerable<AgenteMaterialDto> GetAllAgentesMateriales()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<AgenteMaterialDto>>(p => p.GetAllAgentesMateriales());
        }

        public IEnumerable<ComoSeHaLesionadoDto> GetAllComoSeHaLesionado()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<ComoSeHaLesionadoDto>>(p => p.GetAllComoSeHaLesionado());
        }

        public IEnumerable<DesviacionDto> GetAllDesviaciones()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<DesviacionDto>>(p => p.GetAllDesviaciones());
        }

        public IEnumerable<LesionDto> GetAllLesiones()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<LesionDto>>(p => p.GetAllLesiones());
        }

        public IEnumerable<LugarAccidenteDto> GetAllLugarAccidente()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<LugarAccidenteDto>>(p => p.GetAllLugarAccidente());
        }

        public IEnumerable<ParteDelCuerpoDto> GetAllPartesDelCuerpo()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<ParteDelCuerpoDto>>(p => p.GetAllPartesDelCuerpo());
        }

        public IEnumerable<TipoTrabajoDto> GetAllTiposTrabajo()
        {
            return Invoke<IDatosParteAccidenteService, IEnumerable<TipoTrabajoDto>>(p => p.GetAllTiposTrabajo());
        }

        #endregion
    }
}
