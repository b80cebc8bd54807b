/*
 * Implements IEmpresaService for Empresa and its DTOs on the four-argument RemoteBaseService,
 * which also takes EmpresaListDto. Every member except EntityFromDto wraps a lambda around the
 * matching IEmpresaService call and hands it to the inherited Invoke. It passes arguments
 * unchanged and returns Invoke's result. EntityFromDto instead runs the base class conversion
 * directly.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Empresas
{
    #region Usings
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.WCF.Client;
    using System.Collections.Generic;
    #endregion Usings
    public class RemoteEmpresaService : RemoteBaseService<Empresa, EmpresaDto, EmpresaListDto, IEmpresaService>, IEmpresaService, ITransientDependency
	{
		public RemoteEmpresaService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }

		/// <summary>
		/// Returns nothing, so any result from the duplicate check can surface only through Invoke,
		/// for example as an exception.
		/// </summary>
		public void CheckDuplicateEntity(Empresa entity)
		{
			Invoke(t => t.CheckDuplicateEntity(entity)); 
		}
		
		public Empresa CloneEmpresa(int id)
		{
			return Invoke(t => t.CloneEmpresa(id)); 
		}

		public bool ExisteEmpresaConCodigo(string codigo)
		{
			return Invoke(t => t.ExisteEmpresaConCodigo(codigo)); 
		}

		/// <summary>
		/// Both the entity and the DTO are passed inside the lambda as they are. This method does
		/// no copying of its own between them.
		/// </summary>
		public void FillDomicilio(Domicilio entity, DomicilioDto dto)
		{
			Invoke(t => t.FillDomicilio(entity, dto)); 
		}

		public IList<Empresa> Get()
		{
			return Invoke(t => t.Get()); 
		}

		/// <summary>
		/// The optional idToExclude stays null when omitted and is forwarded as is. Any handling of
		/// the null case belongs to the invoked implementation.
		/// </summary>
		public IList<EmpresaDto> GetEmpresasByNifCif(string nifcif, int? idToExclude = default)
		{
			return Invoke(t => t.GetEmpresasByNifCif(nifcif, idToExclude)); 
		}

        /// <summary>
        /// Explicit implementation, reachable only through an IEmpresaService reference. Unlike the
        /// other members, it does not go through Invoke; it reuses the base class EntityFromDto for
        /// the interface method.
        /// </summary>
        Empresa IEmpresaService.EntityFromDto(EmpresaDto dto)
        {
            return base.EntityFromDto(dto);
        }

        public IList<EmpresaSelectableDto> GetAllEmpresas()
        {
            return Invoke(t => t.GetAllEmpresas());
        }

        public IList<EmpresaListDto> GetAllEmpresasList()
        {
            return Invoke(t => t.GetAllEmpresasList());
        }

        public IList<EjercicioFiscalDto> GetEjerciciosFiscales(EmpresaDto empresa)
        {
            return Invoke(t => t.GetEjerciciosFiscales(empresa));
        }

        public IList<ActividadDto> GetActividades(int empresaId)
        {
            return Invoke(t => t.GetActividades(empresaId));
        }
    }
}
