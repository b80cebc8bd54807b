/*
 * Application service that turns EmpresaDto graphs into Empresa entities and lists the companies
 * the current user may access. EntityFromDto is the main path: it creates or loads the Empresa,
 * copies its scalar values, and then each Fill method rebuilds one related part. Those parts are
 * the fiscal address, logo, signature, fiscal years with their tax models, and the AsesorDesk
 * parametrization. Existing related rows are reloaded by Id through RepositoryFactory, and new
 * ones come from factories. The three listing methods load every company, ask AuthorizationManager
 * which ids are without access, and drop those. Delete clears a company's references through
 * EmpresaCrossedService before the base deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.AsesorDesk;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.DomainCrossed.Services.Implementation;

namespace Ralrolio.Evolution.Application.Services.Implementation.Empresas
{
	public class EmpresaService
		: BaseService<Empresa, EmpresaDto, EmpresaListDto>, IEmpresaService
	{
		#region Propiedades

		/// <summary>
		/// Second repository factory, keyed by string ids; in this class it is used only to load
		/// TipoDomicilio in FillDomicilio.
		/// </summary>
		private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }

		#endregion

		#region Constructor

		public EmpresaService(IRepositoryFactory repositoryFactory,
		                      ITypeAdapter typeAdapter,
		                      IAuthorizationManager authorizationManager, 
		                      IEntityDuplicateChecker duplicateChecker,
							  IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
			: base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
		{
			RepositoryFactoryString = repositoryFactoryString;
		}

		#endregion

		#region Overrides Entity Service 

		/// <summary>
		/// Projects the copy built by CloneEmpresa; nothing here saves that copy, so the returned
		/// DTO describes an unsaved Empresa.
		/// </summary>
		public override EmpresaDto Clone(int entityId)
		{
			return CloneEmpresa(entityId).ProjectedAs<EmpresaDto>(TypeAdapter);
		}

		public override Empresa EntityFromDto(EmpresaDto dto)
		{
			// A new DTO gets a factory-built Empresa, otherwise the stored one is loaded by
			// dto.Id. Scalar values are copied first, then each related part is resolved from the
			// DTO.
			var entity = dto.IsNew ? EmpresaFactory.CreateEmpresa() : RepositoryFactory.GetById<Empresa>(dto.Id);
			entity = entity.CopyPropertyValuesFromDto(dto, false);
			FillDomicilioFiscal(entity, dto);
			FillLogo(entity, dto);
			FillFirma(entity, dto);
			FillEjerciciosFiscales(entity, dto);
			entity.TipoEntidad = CopyReference<Empresa, EmpresaDto, TipoEntidad>(entity, dto, "TipoEntidad");
			entity.ERAR = CopyReference<Empresa, EmpresaDto, ERAR>(entity, dto, "ERAR");
			FillParametrizacionAsesorDesk(entity, dto);

			return entity;
		}

		public IList<EjercicioFiscalDto> GetEjerciciosFiscales(EmpresaDto empresa)
		{
			// Only empresa.Id is read from the DTO; every fiscal year whose Empresa has that Id is
			// returned.
			var specification = new DirectSpecification<EjercicioFiscal>(x => x.Empresa.Id == empresa.Id);

			return RepositoryFactory.GetAllMatching(specification).ProjectedAsCollection<EjercicioFiscal, EjercicioFiscalDto>();
		}

		public void CheckDuplicateEntity(Empresa entity)
		{
			// Delegates to the base duplicate check unchanged.
			base.CheckDuplicateEntity(entity);
		}
		#endregion
		#region Metodos Publicos
		public IList<EmpresaSelectableDto> GetAllEmpresas()
        {
			var empresas = new List<EmpresaSelectableDto>();
			// Keeps only the four fields the selectable DTO needs before materializing the list.
			var entityEmpresas = RepositoryFactory.GetAll<Empresa>().Select(e => new
			{
				Id = e.Id,
				Codigo = e.Codigo,
				NombreEmpresa = e.NombreEmpresa,
				NifCif = e.NifCif
			}).ToList();
			// One authorization call covers all loaded ids; the result holds the ids to hide.
			var empresasSinAcceso = AuthorizationManager.EmpresasWithoutAccess(entityEmpresas.Select(x => x.Id).ToList());
			foreach(var entityEmpresa in entityEmpresas)
            {
				// Linear scan of the excluded ids for each company, so cost grows with companies
				// times excluded ids.
				if (empresasSinAcceso.Any(x => x == entityEmpresa.Id))
					continue;
				else
					empresas.Add( new EmpresaSelectableDto
					{
						Id = entityEmpresa.Id,
						Codigo = entityEmpresa.Codigo,
						NombreEmpresa = entityEmpresa.NombreEmpresa,
						NifCif = entityEmpresa.NifCif
					});
            }
			return empresas.OrderBy(x => x.Codigo, new Core.Infraestructure.Utils.CustomSort()).ToList();

		}
		/// <summary>
		/// Same filtering and ordering as GetAllEmpresas, producing EmpresaListDto instead.
		/// </summary>
		public IList<EmpresaListDto> GetAllEmpresasList()
        {
			var empresas = new List<EmpresaListDto>();
			var entityEmpresas = RepositoryFactory.GetAll<Empresa>().Select(e => new
			{
				Id = e.Id,
				Codigo = e.Codigo,
				NombreEmpresa = e.NombreEmpresa,
				NifCif = e.NifCif
			}).ToList();
			var empresasSinAcceso = AuthorizationManager.EmpresasWithoutAccess(entityEmpresas.Select(x => x.Id).ToList());
			foreach (var entityEmpresa in entityEmpresas)
			{
				if (empresasSinAcceso.Any(x => x == entityEmpresa.Id))
					continue;
				else
					empresas.Add(new EmpresaListDto
					{
						Id = entityEmpresa.Id,
						Codigo = entityEmpresa.Codigo,
						NombreEmpresa = entityEmpresa.NombreEmpresa,
						NifCif = entityEmpresa.NifCif
					});
			}
			return empresas.OrderBy(x => x.Codigo, new Core.Infraestructure.Utils.CustomSort()).ToList();

		}
		public IList<Empresa> Get()
		{
			var entityEmpresas = RepositoryFactory.GetAll<Empresa>().ToList();
			var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(entityEmpresas.Select(x => x.Id).ToList());
			// Keeps full entities whose Id is not in the excluded set; All returns true when that
			// set is empty, so every company is kept.
			return entityEmpresas.Where(x => empresasWithoutAccess.All(y => y != x.Id)).ToList();
		}
		#endregion


		#region Metodos Privados 

		private void FillEjerciciosFiscales(Empresa entity, EmpresaDto dto)
		{
			// A null or empty fiscal-year list leaves the entity's existing years untouched, so
			// this path cannot remove all of them.
			if (dto == null || dto.EjerciciosFiscales == null|| dto.EjerciciosFiscales.Count <= 0)
				return;
			// Existing years are cleared and rebuilt from the DTO list. Years that already exist
			// are reloaded by Id and re-added.
			if (entity.EjerciciosFiscales != null)
				entity.EjerciciosFiscales.Clear();

			foreach (var ejercicioFiscal in dto.EjerciciosFiscales)
			{
				entity.AddEjercicioFiscal(GetEjercicioFiscalFromEjercicioFiscalDto(ejercicioFiscal));
			}
		}

		private EjercicioFiscal GetEjercicioFiscalFromEjercicioFiscalDto(EjercicioFiscalDto ejercicioContableDto)
		{
			var entity = ejercicioContableDto.IsNew
				             ? EjercicioFiscalFactory.CreateEjercicioFiscal()
				             : RepositoryFactory.GetById<EjercicioFiscal>(ejercicioContableDto.Id);
			entity = entity.CopyPropertyValuesFromDto(ejercicioContableDto, false);
            // A null CuentaBanco leaves the bank reference as the property copy left it; otherwise
            // it is reloaded by Id.
            if (ejercicioContableDto.CuentaBanco != null)
				entity.CuentaBanco = RepositoryFactory.GetById<CuentaBanco>(ejercicioContableDto.CuentaBanco.Id);
			FillModelosAPresentar(entity, ejercicioContableDto);

			return entity;
		}

		private void FillModelosAPresentar(EjercicioFiscal entity, EjercicioFiscalDto dto)
		{
			// Each tax model is rebuilt from its DTO. EntityModeloAPresentarFromDto reads
			// modeloDto.IsNew, so every model DTO must be non-null.
			entity.Modelo111 = EntityModeloAPresentarFromDto(dto.Modelo111);
			entity.Modelo115 = EntityModeloAPresentarFromDto(dto.Modelo115);
			entity.Modelo123 = EntityModeloAPresentarFromDto(dto.Modelo123);
			entity.Modelo130 = EntityModeloAPresentarFromDto(dto.Modelo130);
			entity.Modelo131 = EntityModeloAPresentarFromDto(dto.Modelo131);
			entity.Modelo140 = EntityModeloAPresentarFromDto(dto.Modelo140);
			entity.Modelo180 = EntityModeloAPresentarFromDto(dto.Modelo180);
			entity.Modelo184 = EntityModeloAPresentarFromDto(dto.Modelo184);
			entity.Modelo190 = EntityModeloAPresentarFromDto(dto.Modelo190);
			entity.Modelo193 = EntityModeloAPresentarFromDto(dto.Modelo193);
			entity.Modelo202 = EntityModeloAPresentarFromDto(dto.Modelo202);
			entity.Modelo216 = EntityModeloAPresentarFromDto(dto.Modelo216);
			entity.Modelo296 = EntityModeloAPresentarFromDto(dto.Modelo296);
			entity.Modelo303 = EntityModeloAPresentarFromDto(dto.Modelo303);
			entity.Modelo322 = EntityModeloAPresentarFromDto(dto.Modelo322);
			entity.Modelo340 = EntityModeloAPresentarFromDto(dto.Modelo340);
			entity.Modelo347 = EntityModeloAPresentarFromDto(dto.Modelo347);
			entity.Modelo349 = EntityModeloAPresentarFromDto(dto.Modelo349);
			entity.Modelo353 = EntityModeloAPresentarFromDto(dto.Modelo353);
			entity.Modelo390 = EntityModeloAPresentarFromDto(dto.Modelo390);
			entity.Modelo410 = EntityModeloAPresentarFromDto(dto.Modelo410);
			entity.Modelo411 = EntityModeloAPresentarFromDto(dto.Modelo411);
			entity.Modelo415 = EntityModeloAPresentarFromDto(dto.Modelo415);
            entity.Modelo420 = EntityModeloAPresentarFromDto(dto.Modelo420);
            entity.Modelo421 = EntityModeloAPresentarFromDto(dto.Modelo421);
            entity.Modelo425 = EntityModeloAPresentarFromDto(dto.Modelo425);
        }

		private ModeloAPresentar EntityModeloAPresentarFromDto(ModeloAPresentarDto modeloDto)
		{
			// New models are built with the plain constructor, not a factory; existing ones are
			// reloaded by Id before values are copied onto them.
			var modelo = modeloDto.IsNew? new ModeloAPresentar() : RepositoryFactory.GetById<ModeloAPresentar>(modeloDto.Id);
			
			return modelo.CopyPropertyValuesFromDto(modeloDto, false);
		}

		private void FillDomicilioFiscal(Empresa entity, EmpresaDto dto)
		{
			// Unlike the logo and signature, a null DomicilioFiscal keeps the current address
			// instead of unassigning it.
			if (dto == null || dto.DomicilioFiscal == null)
				return;
			entity.AssignDomicilioFiscal(GetDomicilioFiscalFromDomicilioDto(dto.DomicilioFiscal));
			}

		private Domicilio GetDomicilioFiscalFromDomicilioDto(DomicilioDto dto)
		{
			// For an existing address, the related properties are passed to GetById along with the
			// id.
			var entity = dto.IsNew
				             ? EmpresaFactory.CreateDomicilioFiscal()
				             : RepositoryFactory.GetById<Domicilio>(
					             dto.Id, 
					             x => x.DomicilioSocial, 
					             x => x.TipoVia,
				                 x => x.Provincia, 
								 x => x.Poblacion, 
								 x => x.TipoNumero,
				                 x => x.Pais);

			FillDomicilio(entity, dto);

			return entity;
		}
		/// <summary>
		/// Each reference on the address is either set or cleared, so stale links never survive an
		/// edit.
		/// </summary>
		public void FillDomicilio(Domicilio entity, DomicilioDto dto)
		{
			if (dto == null) return;

			// A null DomicilioSocial clears the address type; otherwise TipoDomicilio is loaded by
			// its id through the string-keyed factory.
			if (dto.DomicilioSocial == null)
				entity.AssignTipoDomicilio(null);
			else
				entity.AssignTipoDomicilio(RepositoryFactoryString.GetById<TipoDomicilio>(dto.DomicilioSocial.Id));

			entity.WithTipoVia(CopyReference<Domicilio, DomicilioDto, TipoVia>(entity, dto, "TipoVia"));

			// A province that is null or still new is treated as absent and unassigned.
			if (dto.Provincia != null && !dto.Provincia.IsNew)
			{
				entity.WithProvincia(CopyReference<Domicilio, DomicilioDto, Provincia>(entity, dto, "Provincia"));
			}
			else
			{
				entity.UnassignProvincia();
			}

			// A PoblacionId of null or 0 clears the town; otherwise the town is loaded by that id.
			if (dto.PoblacionId != null && dto.PoblacionId != 0)
			{
				entity.WithPoblacion(GetEntityFromDto<Poblacion>(dto.PoblacionId.Value));
			}
			else
			{
				entity.WithPoblacion(null);
			}

			// GetValueOrDefault maps a null PaisId to 0, so null and 0 both unassign the country.
			if (dto.PaisId.GetValueOrDefault() != 0)
			{
				entity.AssignPais(GetEntityFromDto<Pais>(dto.PaisId.GetValueOrDefault()));
			}
			else
			{
				entity.UnassignPais();
			}

			entity.TipoNumero = CopyReference<Domicilio, DomicilioDto, TipoNumero>(entity, dto, "TipoNumero");
			entity.CalificacionNumero = CopyReference<Domicilio, DomicilioDto, CalificacionNumero>(entity,
																							 dto,
																							 "CalificacionNumero");
			// Scalar values are copied after all references are resolved.
			entity = entity.CopyPropertyValuesFromDto(dto, false);
		}
		private void FillLogo(Empresa entity, EmpresaDto dto)
		{
			if (dto == null)
				return;

			// A null logo in the DTO removes the company's logo.
			if (dto.Logo == null)
			{
				entity.UnassignLogo();
				return;
			}
			// A logo whose Guid equals new Guid() is treated as not yet stored. A File is built
			// from its data and name with a fresh Guid; otherwise the stored File is loaded by
			// Logo.Id.
			var logo = dto.Logo.Guid == new Guid() ? new File
			{
				Data = dto.Logo.Data,
				Guid = Guid.NewGuid(),
				Nombre = dto.Logo.Nombre,
			} : RepositoryFactory.GetById<File>(dto.Logo.Id);
			
			entity.AssignLogo(logo);
		}

		private void FillFirma(Empresa entity, EmpresaDto dto)
		{
			if (dto == null)
				return;

			// Mirrors FillLogo for the signature: null unassigns it, and an unset Guid creates a
			// new File.
			if (dto.Firma == null)
			{
				entity.UnassignFirma();
				return;
			}
			var firma = dto.Firma.Guid == new Guid() ? new File
			{
				Data = dto.Firma.Data,
				Guid = Guid.NewGuid(),
				Nombre = dto.Firma.Nombre,
			} : RepositoryFactory.GetById<File>(dto.Firma.Id);

			entity.AssignFirma(firma);
		}

		public void FillParametrizacionAsesorDesk(Empresa entity, EmpresaDto dto)
        {
			// A null DTO parametrization clears the link. A new one is built by the factory with
			// false, and an existing one is reloaded by Id.
			entity.ParametrizacionAsesorDesk = dto.ParametrizacionAsesorDesk != null ? dto.ParametrizacionAsesorDesk.IsNew
																						? ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(false)
																						: RepositoryFactory.GetById<Domain.Entities.AsesorDesk.ParametrizacionAsesorDesk>(dto.ParametrizacionAsesorDesk.Id)
																						: null;
			
			// Values are copied only for a non-generic parametrization whose DTO reports
			// HasChanges. A generic parametrization is linked but its values are left as stored.
			if (entity.ParametrizacionAsesorDesk != null && !entity.ParametrizacionAsesorDesk.IsGenerica && dto.ParametrizacionAsesorDesk.HasChanges)
            {
				entity.ParametrizacionAsesorDesk = entity.ParametrizacionAsesorDesk.CopyPropertyValuesFromDto(dto.ParametrizacionAsesorDesk, false);
			}
            
        }
		public override EmpresaDto NewDto()
		{
			// Projects a fresh factory Empresa, so new DTOs start from the same defaults as
			// EntityFromDto's new-entity branch.
			return EmpresaFactory.CreateEmpresa().ProjectedAs<EmpresaDto>(TypeAdapter);
		}

		protected override bool Validate(Empresa entity)
		{
			// Only the IsValid flag is returned; the validation details are discarded.
			return entity.Validate().IsValid;
		}
		#endregion

		public override void Delete(int entityId)
		{
			// Reference cleanup runs before base.Delete. Reversing the order would attempt the
			// deletion while those references still exist.
			var empresaCrossedService = new EmpresaCrossedService(RepositoryFactory, TypeAdapter);
			empresaCrossedService.BorrarReferenciasDeEmpresa(entityId);
			base.Delete(entityId);
		}

		public Empresa CloneEmpresa(int id)
		{ 
			// Copies from the loaded entity onto a new factory Empresa, passing true rather than
			// the false used for DTO copies; the result is returned unsaved.
			var entity = GetEntityById(id);
			var entityToSave = EmpresaFactory.CreateEmpresa();
			entityToSave = entityToSave.CopyPropertyValuesFromDto(entity, true);
			return entityToSave;
		}


		/// <summary>
		/// Navigation properties handed to the base class as the related properties of an Empresa.
		/// </summary>
		protected override IList<System.Linq.Expressions.Expression<Func<Empresa, object>>> RelatedProperties
		{
			get { return new List<System.Linq.Expressions.Expression<Func<Empresa, object>>>
							{ 
							  x => x.TiposDiario, 
							  x => x.CentrosDeCoste,
							  x => x.EjerciciosFiscales,
							}; }
		}

		public IList<ActividadDto> GetActividades(int empresaId) 
		{
			// The count query guards the fetch; with no matching row, an empty list is returned
			// instead of projecting a null result.
			var existe = RepositoryFactory.GetAll<EmpresaConEjercicioFiscalYActividad>().Where(c => c.Empresa.Id == empresaId).Count();

			if (existe == 0) return new List<ActividadDto>();

			var entityActividades = RepositoryFactory.GetAll<EmpresaConEjercicioFiscalYActividad>()
				.Where(c => c.Empresa.Id == empresaId)
				.Select(c => c.Actividades)
				.FirstOrDefault();  
			return entityActividades.ProjectedAsCollection<Actividad, ActividadDto>(TypeAdapter);
		} 


		public IList<EmpresaDto> GetEmpresasByNifCif(string nifcif, int? idToExclude = null)
		{
			// Filtering by NIF/CIF, and optional exclusion of idToExclude, are done by the domain
			// specification; matches are projected to full EmpresaDto.
			return RepositoryFactory.GetAllMatching(Domain.Specifications.EmpresaSpecification.GetEmpresasByNifCif(nifcif, idToExclude)).ProjectedAsCollection<Empresa, EmpresaDto>(TypeAdapter);
		}

		public bool ExisteEmpresaConCodigo(string codigo)
		{
			// Exact string match on Codigo through Equals; returns true as soon as any company has
			// that code.
			return RepositoryFactory.GetAll<Empresa>().Any(e => e.Codigo.Equals(codigo));
		}

	}
}
