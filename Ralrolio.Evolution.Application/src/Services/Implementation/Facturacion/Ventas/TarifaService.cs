using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Validation;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Application.Dto;

using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;



namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Ventas
{
	public class TarifaService : BaseService<Tarifa, TarifaDto>, ITarifaService 
	{
		public TarifaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
			: base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
		{
            RepositoryFactoryString = repositoryFactoryString; 
		}

		public bool TieneReferenciasAsociadas(TarifaDto dto)
		{
            return false;
		}

        private IRepositoryFactoryWithTypeId<string> repositoryFactoryString;
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return repositoryFactoryString; }
            set { repositoryFactoryString = value; }
        }
        public IList<ArticuloDto> GetArticulosByEmpresa(EmpresaDto Empresa)  
        {
            var specEmpresa = new DirectSpecification<Articulo>(x => x.Empresa.Id == Empresa.Id);
            return RepositoryFactory.GetAllMatching(specEmpresa).ProjectedAsCollection<Articulo, ArticuloDto>();
        }

        public IList<TarifaDto> GetAllTarifasByEmpresa(EmpresaDto empresa)
        {
            // Price lists with no company are shared, so they are listed for every company along
            // with that company's own ones.
            var spec = new DirectSpecification<Tarifa>(x => x.Empresa == null 
                     || x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Tarifa, TarifaDto>(TypeAdapter);
        }

		public LineaTarifaPrecioDto NewLineaTarifaPrecio()
		{
			return LineaTarifaPrecioFactory.CreateLineaTarifaPrecio().ProjectedAs<LineaTarifaPrecioDto>(TypeAdapter);
		}

		public LineaTarifaDescuentoDto NewLineaTarifaDescuento()
		{
			return LineaTarifaDescuentoFactory.CreateLineaTarifaDescuento().ProjectedAs<LineaTarifaDescuentoDto>(TypeAdapter);
		}

		/// <summary>
		/// Builds an unsaved copy of the stored price list from a fresh factory instance; it is
		/// projected to a DTO, not persisted here.
		/// </summary>
		public override TarifaDto Clone(int entityId)
		{
            Tarifa entity = RepositoryFactory.GetById<Tarifa>(entityId);

            Tarifa newTarifa = TarifaFactory.CreateTarifa();
			newTarifa = newTarifa.CopyPropertyValuesFromDto<Tarifa, Tarifa>(entity, true);

            return newTarifa.ProjectedAs<TarifaDto>(TypeAdapter);
		}

		public override Tarifa EntityFromDto(TarifaDto dto)
		{
			Tarifa tarifa;
			
			// New DTOs start from the factory; existing ones are loaded first so the DTO's values
			// are written over the persistent entity.
			if(dto.IsNew)
				tarifa = TarifaFactory.CreateTarifa();
			else
				tarifa = RepositoryFactory.GetById<Tarifa>(dto.Id);

			// The company is always reloaded from the repository by id; a shared price list has
			// no company.
			if (dto.Empresa != null)
				tarifa.Empresa = RepositoryFactory.GetById<Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
			else
				tarifa.Empresa = null;

			tarifa = tarifa.CopyPropertyValuesFromDto(dto);

			FillLineasTarifaPrecio(tarifa, dto);
			FillLineasTarifaDescuento(tarifa, dto);

			return tarifa;
		}

		public override TarifaDto NewDto()
		{
			return TarifaFactory.CreateTarifa().ProjectedAs<TarifaDto>(TypeAdapter);
		}

		protected override bool Validate(Tarifa entity)
		{
			InternalAbstractValidator<Tarifa> Validator = new TarifaValidator();
			var valResult = Validator.Validate(entity);
			// A null result from the validator counts as invalid.
			return (valResult != null) && valResult.IsValid;
		}


		//por cuestiones, no se cargan las líneas desde el dto, sino directamente
		//desde los objetos persistentes de las líneas. Es el caso del artículo
		// Como dato de memoria, se entiende por líneas de tarifa 
		//a las agrupaciones de precios tarifa, sus rangos de precio 
		//y de sus líneas de descuento y sus rangos asociados
		private void FillLineasTarifaPrecio(Tarifa entity, TarifaDto dto)
		{
			if(entity.LineasPrecio != null)
				entity.LineasPrecio.Clear();

			LineaTarifaPrecio lineaTPrecio = null;
			Domain.Entities.Facturacion.Ventas.EscaladoLineaTarifaPrecio escalaTarifaPrecio = null;

			// Lines are rebuilt from the DTO: new ones come from the factory, existing ones are
			// reloaded by id, and any line missing from the DTO is dropped because the collection
			// was cleared above.
			foreach (LineaTarifaPrecioDto lineaT in dto.LineasPrecio)
			{
				lineaTPrecio = null;
				if(lineaT.IsNew)
					lineaTPrecio = LineaTarifaPrecioFactory.CreateLineaTarifaPrecio();
				else
					lineaTPrecio = RepositoryFactory.GetById<LineaTarifaPrecio>(lineaT.Id);

				// The article is set after the property copy, so it is always reloaded from the
				// repository by id rather than taken from the DTO.
				lineaTPrecio = lineaTPrecio.CopyPropertyValuesFromDto(lineaT);
				
				if (lineaT.Articulo != null)
					lineaTPrecio.Articulo = RepositoryFactory.GetById<Articulo>(lineaT.Articulo.Id);
				else
					lineaTPrecio.Articulo = null;

				// Tiers are cleared and re-added the same way as the lines, so the DTO's tier list
				// decides which tiers the line keeps.
				if(lineaTPrecio.Escalado != null)
					lineaTPrecio.Escalado.Clear();

				if (lineaT.Escalado != null)
				{
					foreach (EscaladoLineaTarifaPrecioDto rng in lineaT.Escalado)
					{
						escalaTarifaPrecio = null;

						// A new tier comes from the factory, an existing one is reloaded by id;
						// the tier DTO's values are then copied onto it.
						if (rng.IsNew)
							escalaTarifaPrecio = EscaladoLineaTarifaPrecioFactory.CreateEscaladoLineaTarifaPrecio();
						else
							escalaTarifaPrecio = RepositoryFactory.GetById<Domain.Entities.Facturacion.Ventas.EscaladoLineaTarifaPrecio>(rng.Id);

						escalaTarifaPrecio = escalaTarifaPrecio.CopyPropertyValuesFromDto(rng);
						lineaTPrecio.Escalado.Add(escalaTarifaPrecio);
					}
				}

				// Each line is added even when it was loaded by id, because the clear above has
				// already removed it from the collection.
				entity.LineasPrecio.Add(lineaTPrecio);
			}
		}

		//por cuestiones, no se cargan las líneas desde el dto, sino directamente
		//desde los objetos persistentes de las líneas. Es el caso del artículo
		// Como dato de memoria, se entiende por líneas de tarifa 
		//a las agrupaciones de precios tarifa, sus rangos de precio 
		//y de sus líneas de descuento y sus rangos asociados
		private void FillLineasTarifaDescuento(Tarifa entity, TarifaDto dto)
		{
			if(entity.LineasDescuento != null)
				entity.LineasDescuento.Clear();

			LineaTarifaDescuento lineaTDescuento = null;
			Domain.Entities.Facturacion.Ventas.EscaladoLineaTarifaDescuento escalaTarifaDescuento = null;

			// Same rebuild as the price lines: the DTO's discount lines replace the entity's, and
			// anything not in the DTO is dropped.
			foreach (LineaTarifaDescuentoDto lineaT in dto.LineasDescuento)
			{
				lineaTDescuento = null;
				if (lineaT.IsNew)
					lineaTDescuento = LineaTarifaDescuentoFactory.CreateLineaTarifaDescuento();
				else
					lineaTDescuento = RepositoryFactory.GetById<LineaTarifaDescuento>(lineaT.Id);

				// The article is set after this copy, so it always comes from the repository and
				// the DTO's article object is not kept.
				lineaTDescuento = lineaTDescuento.CopyPropertyValuesFromDto(lineaT);

				if (lineaT.Articulo != null)
					lineaTDescuento.Articulo = RepositoryFactory.GetById<Articulo>(lineaT.Articulo.Id);
				else
					lineaTDescuento.Articulo = null;

				if(lineaTDescuento.Escalado != null)
					lineaTDescuento.Escalado.Clear();

				if (lineaT.Escalado != null)
				{
					foreach (EscaladoLineaTarifaDescuentoDto rng in lineaT.Escalado)
					{
						escalaTarifaDescuento = null;

						// As with price tiers, new discount tiers come from the factory and
						// existing ones are reloaded by id, then the DTO's values are copied onto them.
						if (rng.IsNew)
							escalaTarifaDescuento = EscaladoLineaTarifaDescuentoFactory.CreateEscaladoLineaTarifaDescuento();
						else
							escalaTarifaDescuento = RepositoryFactory.GetById<Domain.Entities.Facturacion.Ventas.EscaladoLineaTarifaDescuento>(rng.Id);

						escalaTarifaDescuento = escalaTarifaDescuento.CopyPropertyValuesFromDto(rng);
						lineaTDescuento.Escalado.Add(escalaTarifaDescuento);
					}
				}

				entity.LineasDescuento.Add(lineaTDescuento);
			}
		}    
    }
}
