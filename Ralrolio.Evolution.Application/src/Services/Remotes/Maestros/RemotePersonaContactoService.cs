/*
 * Serves IPersonaContactoService for PersonaContacto on RemoteBaseService. The contact lookup and
 * the catalogue lists each run through the inherited Invoke with the matching interface call, and
 * the list comes back unchanged. The class adds no state, filtering or caching.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    #region Usings
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.WCF.Client;
    using System.Collections.Generic;
    #endregion Usings

    public class RemotePersonaContactoService : RemoteBaseService<PersonaContacto, PersonaContactoDto, IPersonaContactoService>, IPersonaContactoService, ITransientDependency
    {
        public RemotePersonaContactoService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }
        /// <summary>
        /// The EmpresaSelectableDto parameter is forwarded as it is. Any filtering by company and
        /// any handling of null happen in the invoked implementation.
        /// </summary>
        public IList<PersonaContactoDto> GetAllPersonaContactoByEmpresa(EmpresaSelectableDto Empresa)
        {
            return Invoke(p => p.GetAllPersonaContactoByEmpresa(Empresa));
        }

        public IList<CalificacionNumeroDto> GetCalificacionesNumero()
        {
            return Invoke(p => p.GetCalificacionesNumero());
        }

        /// <summary>
        /// Town, province, number type and road type lists are fetched here with no arguments, one
        /// Invoke per call.
        /// </summary>
        public IList<PoblacionDto> GetPoblaciones()
        {
            return Invoke(p => p.GetPoblaciones());
        }

        public IList<ProvinciaDto> GetProvincias()
        {
            return Invoke(p => p.GetProvincias());
        }

        public IList<TipoNumeroDto> GetTiposNumero()
        {
            return Invoke(p => p.GetTiposNumero());
        }

        public IList<TipoViaDto> GetTiposVia()
        {
            return Invoke(p => p.GetTiposVia());
        }
    }
}
