using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Facturacion;
using Ralrolio.Evolution.Domain.Validation.Facturacion;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion
{
    /// <summary>
    /// Servicio de Aplicación para la gestión de Almacenes (implementación).
    /// </summary>
    public class AlmacenService : BaseService<Almacen, AlmacenDto>, IAlmacenService
    {
        private IRepositoryFactoryWithTypeId<string> _repositoryFactoryString;

        // Para realizar el servicio de aplicación AlmacenService nos serán inyectados automáticamente en el constructor ctor:
        //		1. repositoryFactory (tipo: IRepositoryFactory; contenedor de fábricas de repositorio, permite conseguir cualesquiera repositorio) 
        //		2. typeAdapter (tipo: ITypeAdapter; permite conseguir convertir de entidad a DTO o viceversa)
        //		3. authorizationManager (tipo: IAuthorizationManager; permite examinar los datos del usuario que está accediendo a esta funcionalidad)
        //		4. duplicateChecker (tipo: IEntityDuplicateChecker; permite consultar si una entidad es duplicada de otra)
        //
        public AlmacenService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
        }

        /// <summary>
        /// Repository factory for entities keyed by string Ids, kept apart from the base
        /// RepositoryFactory, which works with integer Ids.
        /// </summary>
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return _repositoryFactoryString; }
            set { _repositoryFactoryString = value; }
        }

        /// <summary>
        /// Returns every warehouse whose company Id matches the given company; the result is an
        /// empty list when there are none.
        /// </summary>
        public IList<AlmacenDto> GetAllAlmacenesByEmpresa(EmpresaDto Empresa)
        {
            DirectSpecification<Almacen> spec = new DirectSpecification<Almacen>(x => x.Empresa.Id == Empresa.Id);
            IList<AlmacenDto> projection = RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Almacen, AlmacenDto>();
            return projection;
        }

        /// <summary>
        /// Several towns may share a postal code; only the first match is returned, or null when
        /// none matches.
        /// </summary>
        public PoblacionDto GetPoblacion(string codigoPostal)
        {
            DirectSpecification<Poblacion> spec = new DirectSpecification<Poblacion>(
                poblacion => poblacion.Codigo == codigoPostal);

            PoblacionDto projection = RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Poblacion, PoblacionDto>().FirstOrDefault();
            return projection;
        }

        /// <summary>
        /// Same filter as GetAllAlmacenesByEmpresa, restricted to warehouses flagged as consignment
        /// warehouses.
        /// </summary>
        public IList<AlmacenDto> GetAlmacenesDepositoByEmpresa(EmpresaDto Empresa)
        {
            DirectSpecification<Almacen> spec = new DirectSpecification<Almacen>(
                x => x.Empresa.Id == Empresa.Id &&
                     x.EsAlmacenDeDeposito == true);

            IList<AlmacenDto> projection = RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Almacen, AlmacenDto>();

            return projection;
        }

        /// <summary>
        /// Crea una nueva instancia de entidad copiando los valores de la entidad indicada y la expone como instancia DTO.
        /// </summary>
        /// <param name="entityId">Identificador de registro a clonar/duplicar.</param>
        /// <returns>Instancia DTO de la entidad clonada.</returns>
        public override AlmacenDto Clone(int entityId)
        {
            Almacen originalAlmacen = RepositoryFactory.GetById<Almacen>(entityId);

            Almacen clonedAlmacen = AlmacenFactory.CreateAlmacen();
            // The original's values are copied onto a new entity from the factory, so the returned
            // DTO describes an unsaved copy rather than the original record.
            clonedAlmacen = clonedAlmacen.CopyPropertyValuesFromDto<Almacen, Almacen>(originalAlmacen, true);
            return clonedAlmacen.ProjectedAs<AlmacenDto>(TypeAdapter);
        }

        /// <summary>
        /// Crea y asocia a continuación una nueva instancia de entidad a partir de una instancia DTO proporcionada (preferentemente
        /// instancia DTO obtenida de NewDto).
        /// </summary>
        /// <param name="dto">Instancia Data Transfer Object (DTO) de la que proyectar instancia de entidad.</param>
        /// <returns>Instancia de entidad asociada a contexto NHibernate.</returns>
        public override Almacen EntityFromDto(AlmacenDto dto)
        {
            Almacen almacen;

            // Creamos una nueva entidad o la recuperamos a través de su identificador:
            if (dto.IsNew) almacen = AlmacenFactory.CreateAlmacen();
            else almacen = RepositoryFactory.GetById<Almacen>(dto.Id);

            // Traspasamos campos DTO a la entidad, de forma automática, para campos del tipo: bool, string, int, DateTime
            // (para los otros campos que no sean bool, string, int, DateTime, "manualmente" tendremos que hacer estas cesiones la entidad (ya sea para otros campos de la propia entidad o campos DTOs anidados):
            almacen = almacen.CopyPropertyValuesFromDto<Almacen, AlmacenDto>(dto);

            // Asignamos campos no simples (objetos anidados) de la entidad (incluidas colecciones que pueda haber) a través de las instancias de repositorio que necesitamos:
            almacen.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            // The address fields are copied onto the warehouse's existing Domicilio instance, so
            // this relies on the entity always having an address, including one just built by the
            // factory.
            almacen.Domicilio = almacen.Domicilio.CopyPropertyValuesFromDto<Domicilio, DomicilioDto>(dto.Domicilio);
            // Country, province, town and street type are set only when the DTO carries them; a
            // null value leaves the address's current reference as it is.
            if (dto.Domicilio.PaisId != null) almacen.Domicilio.AssignPais(GetEntityFromDto<Pais>(dto.Domicilio.PaisId.Value));
            if (dto.Domicilio.Provincia != null) almacen.Domicilio.WithProvincia(GetEntityFromDto<Provincia>(dto.Domicilio.Provincia.Id));
            if (dto.Domicilio.PoblacionId != null) almacen.Domicilio.WithPoblacion(GetEntityFromDto<Poblacion>(dto.Domicilio.PoblacionId.Value));
            if (dto.Domicilio.TipoVia != null) almacen.Domicilio.WithTipoVia(GetEntityFromDto<TipoVia>(dto.Domicilio.TipoVia.Id));
            // Number type and number qualifier differ from the fields above: a null in the DTO
            // clears the reference on the address.
            almacen.Domicilio.TipoNumero = dto.Domicilio.TipoNumero == null ? null : RepositoryFactory.GetById<TipoNumero>(dto.Domicilio.TipoNumero.Id);
            almacen.Domicilio.CalificacionNumero = dto.Domicilio.CalificacionNumero == null ? null : RepositoryFactory.GetById<CalificacionNumero>(dto.Domicilio.CalificacionNumero.Id);

            // Existing locations are cleared and rebuilt from the DTO list, so a location missing
            // from dto.Ubicaciones is dropped from the warehouse; an empty list leaves it with
            // none.
            almacen.Ubicaciones.Clear();
            foreach (UbicacionDto ubicacionDto in dto.Ubicaciones)
            {
                Ubicacion ubicacion = null;
                // A location marked new gets a fresh instance from the factory; otherwise it is
                // loaded by its Id, so the values copied below land on the stored record.
                if (ubicacionDto.IsNew) ubicacion = UbicacionFactory.CreateUbicacion();
                else ubicacion = RepositoryFactory.GetById<Ubicacion>(ubicacionDto.Id);

                ubicacion = ubicacion.CopyPropertyValuesFromDto<Ubicacion, UbicacionDto>(ubicacionDto);

                almacen.Ubicaciones.Add(ubicacion);
            }

            return almacen;
        }

        /// <summary>
        /// Crea y expone una nueva instancia DTO de Almacén.
        /// </summary>
        public override AlmacenDto NewDto()
        {
            Almacen newAlmacen = AlmacenFactory.CreateAlmacen();
            return newAlmacen.ProjectedAs<AlmacenDto>(TypeAdapter);
        }

        /// <summary>
        /// Gives the caller a blank location DTO to fill in and add to a warehouse's Ubicaciones
        /// before saving it.
        /// </summary>
        public UbicacionDto NewUbicacion()
        {
            Ubicacion newUbicacion = UbicacionFactory.CreateUbicacion();
            return newUbicacion.ProjectedAs<UbicacionDto>(TypeAdapter);
        }

        protected override bool Validate(Almacen entity)
        {
            InternalValidationResult validationResult = new AlmacenValidator().Validate(entity);
            // A null validation result counts as invalid, so the entity is accepted only when the
            // validator returns a result that says it is valid.
            return validationResult != null && validationResult.IsValid;
        }
    }
}
