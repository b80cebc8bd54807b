/*
 * Provides shared service logic for Tercero aggregates. Parameterless New* methods get a fresh
 * entity from a domain factory and project it to its DTO through TypeAdapter. The copy overloads
 * build a new item from an existing DTO. Lookup methods read catalogs from RepositoryFactory, many
 * of them filtered by the company's Id. The protected Entity*FromDto methods turn an incoming DTO
 * graph back into entities: each item is loaded by Id or created from a factory, its scalar values
 * are copied with DtoEntityPropertyReplicator, and each reference is re-resolved by Id.
 * EntityTerceroFromDto relies on EntityFileFromDto and EntityDomicilioFromDto for nested files and
 * addresses, and account searches go through the injected account service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using File = Ralrolio.Core.Domain.Entities.File;

namespace Ralrolio.Evolution.Application.Services.Implementation.Clientes
{
    /// <summary>
    /// The <see cref="TerceroService{TEnt,TEntDto,TListDto}"/> class provides base services to child <see cref="Entity"/> objects.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <see cref="TerceroService{TEnt,TEntDto,TListDto}"/> class uses <see cref="Ralrolio.Core.Application.DtoEntityPropertyReplicator"/>
    /// to make manipulations of <see cref="TEnt"/> instances.
    /// </para>
    /// </remarks>
    /// <typeparam name="TEnt">The agregate type.</typeparam>
    /// <typeparam name="TEntDto">The agregate Dto type.</typeparam>
    /// <typeparam name="TListDto">The agregate List Dto type.</typeparam>
    public abstract class TerceroService<TEnt, TEntDto, TListDto> :
        BaseService<TEnt, TEntDto, TListDto>, ITerceroService<TEntDto, TListDto>
        where TEnt : Domain.Entities.Maestros.Tercero
        where TEntDto : TerceroDto, new()
        where TListDto : TerceroListDto, new()
    {
        /// <summary>
        /// Account service received in the constructor; BuscarCuentaContable hands its search to
        /// it.
        /// </summary>
        private ICuentaYSubcuentaService _cuentaYSubcuentaService;
        private ICuentaYSubcuentaService CuentaYSubcuentaService
        {
            get { return _cuentaYSubcuentaService; }
            set { _cuentaYSubcuentaService = value; }
        }

        /// <summary>
        /// Company service received in the constructor and held privately like the account service.
        /// </summary>
        private IEmpresaService _empresaDatosContabilidadService;

        private IEmpresaService EmpresaDatosContabilidadService
        {
            get { return _empresaDatosContabilidadService; }
            set { _empresaDatosContabilidadService = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TerceroService{TEnt,TEntDto,TListDto}"/> class.
        /// </summary>
        /// <param name="repositoryFactory">The <see cref="IRepositoryFactory"/> to use for the internal <see cref="IRepository{TEnt}"/>.</param>
        /// <param name="typeAdapter">The <see cref="ITypeAdapter"/> to use for compose queries.</param>
        /// <param name="authorizationManager">The <see cref="IAuthorizationManager"/> to use for authorize the operations.</param>
        /// <param name="duplicateChecker">The <see cref="IEntityDuplicateChecker"/> to determine if the <see cref="BaseObject"/> that is being
        /// inserted or updated is a duplicate or not.</param>
        public TerceroService(
            IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker,IEmpresaService empresaDatosContabilidadService, ICuentaYSubcuentaService cuentaYSubcuentaService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            // Both collaborators sit in private properties, so derived services cannot reach them
            // directly and must use the members of this class.
            EmpresaDatosContabilidadService = empresaDatosContabilidadService;
            CuentaYSubcuentaService = cuentaYSubcuentaService;
        }

        #region Metodos Dtos
        public FicheroAdjuntoDto NewFicheroAdjunto()
        {
            // The factory supplies the entity's defaults, and projecting through TypeAdapter gives
            // the client a DTO that starts from those defaults rather than from a bare new DTO.
            return FicheroAdjuntoFactory.CreateFicheroAdjunto().ProjectedAs<FicheroAdjuntoDto>(TypeAdapter);
        }

        public PersonaContactoTerceroDto NewPersonaContacto()
        {
            return PersonaContactoTerceroFactory.CreatePersonaContactoTercero().ProjectedAs<PersonaContactoTerceroDto>(TypeAdapter);
        }
     
        public PersonaContactoTerceroDto NewPersonaContacto(PersonaContactoTerceroDto original)
        {
            // Builds a copy of a contact from an existing DTO: a fresh factory entity receives the
            // original's scalar values, so the result is a new contact rather than the original.
            var entity = PersonaContactoTerceroFactory.CreatePersonaContactoTercero();

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, original, true);

            
            // The contact type is re-read from the repository instead of taken from the DTO. For
            // example, original.TipoContacto.Id = 7 makes the copy point at the stored
            // TipoContacto 7, and a null type stays null.
            if (original.TipoContacto == null)
                entity.TipoContacto = null;
            else
            {
                entity.TipoContacto = RepositoryFactory.GetById<TipoContacto>(original.TipoContacto.Id);
            }

            // Projecting the new entity produces a DTO for the copy, not a reference to the
            // original DTO.
            return entity.ProjectedAs<PersonaContactoTerceroDto>(TypeAdapter);
        }

        public FileDto NewFile()
        {
            // Unlike the other New* methods, this builds the DTO directly and leaves Guid at its
            // default value. When such a DTO reaches EntityFileFromDto while IsNew, a fresh
            // Guid.NewGuid is assigned there.
            return new FileDto(){Guid = new Guid()};
        }

        public CuentaBancoDto NewBanco()
        {
            return CuentaBancoFactory.CreateCuentaBanco().ProjectedAs<CuentaBancoDto>(TypeAdapter);
        }
    
        public CuentaBancoDto NewBanco(CuentaBancoDto  original)
        {
            // Same copy pattern as the contact overload, but this one passes true to the
            // replicator exactly as that overload does, while the Entity*FromDto conversions pass
            // false.
            var entity = CuentaBancoFactory.CreateCuentaBanco();
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, original, true);

            // The mandate document goes through EntityFileFromDto, so an existing file is loaded
            // by Id and a new one gets its Guid handled there, while a null document stays null.
            entity.DocumentoMandato = EntityFileFromDto(original.DocumentoMandato);

            return entity.ProjectedAs<CuentaBancoDto>(TypeAdapter);
        }

        public FormatoImpresionDto NewFormatoImpresion()
        {
            return FormatoImpresionFactory.CreateFormatoImpresion().ProjectedAs<FormatoImpresionDto>(TypeAdapter);
        }

        public DomicilioDto NewDomicilioBase()
        {
            return DomicilioFactory.CreateDomicilio().ProjectedAs<DomicilioDto>(TypeAdapter);
        }

        public DomicilioTerceroDto NewDomicilio()
        {
            return DomicilioTerceroFactory.CreateDomicilioTercero().ProjectedAs<DomicilioTerceroDto>(TypeAdapter);
        }
      
        public DomicilioTerceroDto NewDomicilio(DomicilioTerceroDto original)
        {
            // Copies field by field onto a fresh factory DTO instead of using the replicator.
            // Properties not assigned here, such as Id, keep the factory's values, so the result
            // is a new address carrying the original's data. A property added to the DTO is only
            // copied if it is also added to this list.
            var d = DomicilioTerceroFactory.CreateDomicilioTercero().ProjectedAs<DomicilioTerceroDto>(TypeAdapter);
            d.Bloque = original.Bloque;
            d.CalificacionNumero = original.CalificacionNumero;
            d.Codigo = original.Codigo;
            d.CodigoPostal = original.CodigoPostal;
            d.TipoDireccion = original.TipoDireccion;
            d.Email = original.Email;
            d.Escalera = original.Escalera;
            d.Fax = original.Fax;
            d.Fecha = original.Fecha;
            d.Movil = original.Movil;
            d.Movil2 = original.Movil2;
            d.NombreVia = original.NombreVia;
            d.Notas = original.Notas;
            d.Numero = original.Numero;
            d.PaisId = original.PaisId;
            d.Piso = original.Piso;
            d.PoblacionId = original.PoblacionId;
            d.Portal = original.Portal;
            d.Provincia = original.Provincia;
            d.Puerta = original.Puerta;
            d.Telefono = original.Telefono;
            d.Telefono2 = original.Telefono2;
            d.TipoDireccion = original.TipoDireccion;
            d.TipoNumero = original.TipoNumero;
            d.TipoVia = original.TipoVia;
            d.Web = original.Web;
            d.RepresentanteComercial = original.RepresentanteComercial;
            
            return d;
        }

        public NotaDto NewNota()
        {
            return NotaFactory.CreateNota().ProjectedAs<NotaDto>(TypeAdapter);
        }

        #endregion

        #region Metodos ILookUp
        public IList<ProvinciaDto> GetProvincia(string Codigo)
        {
            // The parameter is compared with CodigoComunidad, so callers pass a community code and
            // get every province belonging to it.
            return RepositoryFactory.GetAllMatching<Provincia>(new DirectSpecification<Provincia>(x => x.CodigoComunidad.CompareTo(Codigo) == 0)).ProjectedAsCollection<Provincia, ProvinciaDto>();
        }

        public IList<AlmacenDto> GetAlmacenes()
        {
            // Returns every warehouse regardless of company; GetAlmacenesByEmpresa is the filtered
            // variant.
            IQueryable<Almacen> almacenes = RepositoryFactory.GetAll<Almacen>();

            return almacenes.ProjectedAsCollection<Almacen, AlmacenDto>(TypeAdapter);
        }

        public IList<AlmacenDto> GetAlmacenesByEmpresa(EmpresaDto empresa)
        {
            // Because the first clause already requires a company, the filter keeps only
            // warehouses whose company Id equals empresa.Id. Warehouses without a company are
            // never returned, and empresa must not be null.
            var spec = new DirectSpecification<Almacen>(a => a.Empresa != null && (a.Empresa == null || a.Empresa.Id == empresa.Id));

            IQueryable<Almacen> almacenes = RepositoryFactory.GetAllMatching(spec);

            return almacenes.ProjectedAsCollection<Almacen, AlmacenDto>(TypeAdapter);
        }

        public IList<TarifaDto> GetTarifas(EmpresaDto empresa)
        {
            // Same company filter as the warehouses, applied to price lists: a price list with no
            // company is excluded.
            var spec = new DirectSpecification<Tarifa>(t => t.Empresa != null && (t.Empresa == null || t.Empresa.Id == empresa.Id));

            IQueryable<Tarifa> tarifas = RepositoryFactory.GetAllMatching(spec);

            return tarifas.ProjectedAsCollection<Tarifa, TarifaDto>(TypeAdapter);
        }

        public IList<TipoDireccionDto> GetTiposDireccion()
        {
            // Only address types whose Cliente flag is true are offered.
            DirectSpecification<TipoDireccion> spec = new DirectSpecification<TipoDireccion>(x => x.Cliente);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<TipoDireccion, TipoDireccionDto>();
        }

        public IList<EstadoDto> GetEstados()
        {	
            // Unfiltered catalog: every stored Estado is projected, and the same holds for the
            // parameterless lookups that follow.
            return RepositoryFactory.GetAll<Estado>().ProjectedAsCollection<Estado, EstadoDto>();
        }

        public IList<IdentificacionFiscalDto> GetIdentificacionesFiscales()
        {
            return RepositoryFactory.GetAll<IdentificacionFiscal>().ProjectedAsCollection<IdentificacionFiscal, IdentificacionFiscalDto>();
        }

        public IList<TipoVinculacionDto> GetTiposVinculacion()
        {
            return RepositoryFactory.GetAll<TipoVinculacion>().ProjectedAsCollection<TipoVinculacion, TipoVinculacionDto>();
        }

        public IList<TipoOperacionVinculadaDto> GetTiposOperacion()
        {
            return RepositoryFactory.GetAll<TipoOperacionVinculada>().ProjectedAsCollection<TipoOperacionVinculada, TipoOperacionVinculadaDto>();
        }

        public IList<ModeloValoracionDto> GetModelosValoracion()
        {
            return RepositoryFactory.GetAll<ModeloValoracion>().ProjectedAsCollection<ModeloValoracion, ModeloValoracionDto>();
        }

        public IList<CuentaContableEmpresaListDto> GetAllCuentaContableByEmpresa(Application.Dto.Empresas.EmpresaDto empresa)
        {
            // Unlike the other company-scoped lookups, this one checks for a null company and
            // returns null, not an empty list, so callers must handle a null result.
            if (empresa == null) return null;
            
            // Accounts belonging to no company would dereference a null Empresa here; the filter
            // assumes every account has one.
            var spec = new DirectSpecification<CuentaContableEmpresa>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<CuentaContableEmpresa, CuentaContableEmpresaListDto>();
        }

        public IList<TipoFormatoImpresionDto> GetAllTiposFormatoImpresion()
        {
            return RepositoryFactory.GetAll<Domain.Entities.Clientes.TipoFormatoImpresion>().ProjectedAsCollection<Domain.Entities.Clientes.TipoFormatoImpresion, TipoFormatoImpresionDto>();
        }

        public IList<CategoriaFicheroAdjuntoDto> GetAllCategoriasFicheroAdjunto(EmpresaDto empresa)
        {
            // Like the company-scoped lookups below, this filters on Empresa.Id and reads
            // empresa.Id without a null check on the argument.
            var spec = new DirectSpecification<CategoriaFicheroAdjunto>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Domain.Entities.Clientes.CategoriaFicheroAdjunto, CategoriaFicheroAdjuntoDto>();
        }

        public IList<ProveedorDto> GetAllProveedorByEmpresa(Application.Dto.Empresas.EmpresaDto empresa)
        {
            // The company is loaded as an entity first because ProveedorSpecification builds its
            // filter from an Empresa entity rather than from an Id.
            var empresaEntity = RepositoryFactory.GetById<Empresa>(empresa.Id);

            return RepositoryFactory.GetAllMatching(ProveedorSpecification.GetProveedorByEmpresa(empresaEntity)).ProjectedAsCollection<Proveedor, ProveedorDto>(TypeAdapter);
        }

        public IList<PeriodoFacturacionDto> GetPeriodosFacturacion(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<PeriodoFacturacion>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Domain.Entities.Clientes.PeriodoFacturacion, PeriodoFacturacionDto>();
        }

        public IList<TipoNotaDto> GetTiposNota()
        {
            // Only note types with AplicarEnCliente set to true are returned.
            var spec = new DirectSpecification<TipoNota>(x => x.AplicarEnCliente && x.AplicarEnCliente);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<TipoNota, TipoNotaDto>();
        }

        public IList<Application.Dto.DepartamentoDto> GetDepartamentos(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<Domain.Entities.Departamento>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<Domain.Entities.Departamento, Application.Dto.DepartamentoDto>();
        }

        public IList<GrupoClienteDto> GetGruposCliente(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<GrupoCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<GrupoCliente, Application.Dto.Clientes.GrupoClienteDto>();
        }

        public IList<SubgrupoClienteDto> GetSubgruposTercero(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<SubgrupoCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<SubgrupoCliente, Application.Dto.Clientes.SubgrupoClienteDto>();
        }

        public IList<RutaClienteDto> GetRutasTercero(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<RutaCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<RutaCliente, Application.Dto.Clientes.RutaClienteDto>();
        }

        public IList<ZonaClienteDto> GetZonasTercero(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<ZonaCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<ZonaCliente, Application.Dto.Clientes.ZonaClienteDto>();
        }

        public IList<CadenaClienteDto> GetCadenasTercero(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<CadenaCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<CadenaCliente, Application.Dto.Clientes.CadenaClienteDto>();
        }

        public IList<ClasificadorLibreClienteDto> GetClasificadoresLibreTercero(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<ClasificadorLibreCliente>(x=>x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<ClasificadorLibreCliente, ClasificadorLibreClienteDto>();
        }

        public IList<PorteDto> GetPortes()
        {
            return RepositoryFactory.GetAll<Porte>().ProjectedAsCollection<Porte, PorteDto>();
        }

        public IList<AgenciaTransporteDto> GetAgenciasTransporte()
        {
            return RepositoryFactory.GetAll<AgenciaTransporte>().ProjectedAsCollection<AgenciaTransporte, AgenciaTransporteDto>();
        }

        public IList<FormaPagoTerceroDto> GetFormasPago(EmpresaDto empresa)
        {
            // Payment methods are scoped per company, unlike the carriers and freight terms above,
            // which are global catalogs.
            var spec = new DirectSpecification<FormaPagoTercero>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<FormaPagoTercero, FormaPagoTerceroDto>();
        }

        public IList<TipoDocumentoDto> GetTiposDocumento()
        {
            return RepositoryFactory.GetAll<TipoDocumento>().ProjectedAsCollection<TipoDocumento, TipoDocumentoDto>();
        }

        public IList<ActividadClienteDto> GetActividadesTercero(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<ActividadCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<ActividadCliente, ActividadClienteDto>();
        }

        public IList<MonedaDto> GetMonedas()
        {
            return RepositoryFactory.GetAll<Moneda>().ProjectedAsCollection<Moneda, MonedaDto>();
        }

        public IList<TipoContactoDto> GetTiposContacto(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<TipoContacto>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<TipoContacto, TipoContactoDto>();
        }

        public IList<TipoClienteDto> GetTiposCliente(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<TipoCliente>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<TipoCliente, TipoClienteDto>();
        }

        public ClienteDto GetClienteById(int idCliente)
        {
            // Loads a Cliente by its Id independently of the service's own TEnt type, so any
            // derived service can resolve a customer.
            var cliente = RepositoryFactory.GetById<Cliente>(idCliente);
            return cliente.ProjectedAs<ClienteDto>(TypeAdapter);
        }

        public EstadoDto GetEstadoByDefault()
        {
            // The default state is the one whose Codigo equals "01". FirstOrDefault takes the
            // first match if several exist, and when none exists the method returns null instead
            // of throwing.
            Expression<Func<Estado,bool>> predicate = x => x.Codigo.CompareTo("01") == 0;
            var estadoSpecification = new DirectSpecification<Estado>(predicate); 

            var estado = RepositoryFactory.GetAllMatching(estadoSpecification).FirstOrDefault();
            return  estado == null ? null : estado.ProjectedAs<EstadoDto>(TypeAdapter);
        }

        public IList<RepresentanteComercialDto> GetRepresentantes(EmpresaDto empresa)
        {
            // Sales representatives are filtered by company like the other company-scoped lookups,
            // so empresa must not be null.
            DirectSpecification<RepresentanteComercial> spec = new DirectSpecification<RepresentanteComercial>(x => x.Empresa.Id == empresa.Id);
            return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<RepresentanteComercial, RepresentanteComercialDto>();
        }
        #endregion

        #region Dto/Entidades
        /// <summary>
        /// Turns a file DTO into a File entity; a null DTO yields null, so optional attachments can
        /// pass straight through.
        /// </summary>
        protected File EntityFileFromDto(FileDto dto)
        {
            if (dto == null) return null;

            File entity;
            // An existing file is loaded by Id and all four of its values are overwritten from the
            // DTO, including Guid and Data.
            if (!dto.IsNew)
            {
                entity = RepositoryFactory.GetById<File>(dto.Id);
                entity.Nombre = dto.Nombre;
                entity.Guid = dto.Guid;
                entity.Data = dto.Data;
                entity.Ruta = dto.Ruta;
            }
            else
            {
                // A new file whose Guid was never set, as produced by NewFile, gets Guid.NewGuid;
                // a new file that already carries a Guid keeps it.
                if (dto.Guid == new Guid())
                {
                    entity = new File
                    {
                        Nombre = dto.Nombre,
                        Guid = Guid.NewGuid(),
                        Data = dto.Data,
                        Ruta = dto.Ruta
                    };
                }
                else
                {
                    entity = new File
                    {
                        Nombre = dto.Nombre,
                        Guid = dto.Guid,
                        Data = dto.Data,
                        Ruta = dto.Ruta
                    };
                }
            }

            return entity;
        }

        protected Domain.Entities.Empresas.Domicilio EntityDomicilioFromDto(DomicilioDto dto)
        {    
            // Existing addresses are loaded by Id so the changes land on the persisted row, and
            // new ones come from the factory.
            var entity = dto.IsNew ?
                 DomicilioFactory.CreateDomicilio() : RepositoryFactory.GetById<Domain.Entities.Empresas.Domicilio>(dto.Id);

            // The replicator copies scalar values first; the references below are then set from
            // repository lookups, so they replace whatever the copy produced.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
            
            // Poblacion, Provincia and TipoVia are assigned only when present, so a null in the
            // DTO leaves the entity's current value. The three references after them are always
            // assigned, with null clearing them.
            if (dto.PoblacionId != null) entity.WithPoblacion(RepositoryFactory.GetById<Poblacion>(dto.PoblacionId.Value));
            if (dto.Provincia != null) entity.WithProvincia(RepositoryFactory.GetById<Domain.Entities.Maestros.Provincia>(dto.Provincia.Id));
                
            if(dto.TipoVia != null) entity.WithTipoVia(RepositoryFactory.GetById<Domain.Entities.Maestros.TipoVia>(dto.TipoVia.Id));

            entity.CalificacionNumero = dto.CalificacionNumero == null ? null : RepositoryFactory.GetById<CalificacionNumero>(dto.CalificacionNumero.Id);
            entity.TipoNumero = dto.TipoNumero == null ? null : RepositoryFactory.GetById<TipoNumero>(dto.TipoNumero.Id);
            entity.TipoDireccion = dto.TipoDireccion == null ? null : RepositoryFactory.GetById<TipoDireccion>(dto.TipoDireccion.Id);
            
            return entity;
        }

        protected Domain.Entities.Clientes.DomicilioTercero EntityDomicilioFromDto(DomicilioTerceroDto dto)
        {
            // Same conversion as the Domicilio overload for third-party addresses; the overload is
            // chosen at compile time by the DTO type passed in.
            var entity = dto.IsNew ?
                 DomicilioTerceroFactory.CreateDomicilioTercero() : RepositoryFactory.GetById<DomicilioTercero>(dto.Id);

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);

            // As in the base overload, these three are only set when present, while the four
            // references below are always assigned, null included.
            if (dto.PoblacionId != null) entity.WithPoblacion(RepositoryFactory.GetById<Poblacion>(dto.PoblacionId.Value));
            if (dto.Provincia != null) entity.WithProvincia(RepositoryFactory.GetById<Domain.Entities.Maestros.Provincia>(dto.Provincia.Id));
            if (dto.TipoVia != null) entity.WithTipoVia(RepositoryFactory.GetById<Domain.Entities.Maestros.TipoVia>(dto.TipoVia.Id));

            entity.CalificacionNumero = dto.CalificacionNumero == null ? null : RepositoryFactory.GetById<CalificacionNumero>(dto.CalificacionNumero.Id);
            entity.TipoNumero = dto.TipoNumero == null ? null : RepositoryFactory.GetById<TipoNumero>(dto.TipoNumero.Id);
            entity.TipoDireccion = dto.TipoDireccion == null ? null : RepositoryFactory.GetById<TipoDireccion>(dto.TipoDireccion.Id);
            // RepresentanteComercial exists only on the third-party address and is resolved by Id
            // like the other references.
            entity.RepresentanteComercial = dto.RepresentanteComercial == null ? null : RepositoryFactory.GetById<RepresentanteComercial>(dto.RepresentanteComercial.Id);

            return entity;
        }    

        /// <summary>
        /// Applies the DTO's Porte references and child collections onto the entity passed in and
        /// returns that same instance. Callers supply an entity that is either new or already
        /// loaded. Scalar values of the Tercero itself are not copied here.
        /// </summary>
        protected Domain.Entities.Maestros.Tercero EntityTerceroFromDto(Domain.Entities.Maestros.Tercero entity, TerceroDto dto)
        {

            // Both freight terms are looked up by Id, and a null in the DTO clears the reference.
            entity.AplicarPortes = dto.AplicarPortes == null ? null : RepositoryFactory.GetById<Porte>(dto.AplicarPortes.Id);
            entity.AplicarPortes2 = dto.AplicarPortes2 == null ? null : RepositoryFactory.GetById<Porte>(dto.AplicarPortes2.Id);

            // Each child collection is cleared and rebuilt from the DTO. Children whose Ids still
            // appear are reloaded and re-added, and children missing from the DTO are left out of
            // the rebuilt collection.
            entity.Bancos.Clear();
            foreach (var d in dto.Bancos)
            {
                // Each child follows the same rule: IsNew gives a factory instance, otherwise the
                // stored row with that Id is loaded and then updated.
                var bEntity = d.IsNew ?
                     CuentaBancoFactory.CreateCuentaBanco() : RepositoryFactory.GetById<CuentaBanco>(d.Id);

                bEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(bEntity, d, false);

                // The mandate file is converted after the replicator runs, so the entity returned
                // by EntityFileFromDto replaces whatever the copy step assigned.
                bEntity.DocumentoMandato = EntityFileFromDto(d.DocumentoMandato);


                entity.Bancos.Add(bEntity);
      
            }

            // Contacts are rebuilt the same way; their type and linked address are re-resolved by
            // Id after copying.
            entity.PersonasContacto.Clear();
            foreach (var d in dto.PersonasContacto)
            {
                var pEntity = d.IsNew ?
                    PersonaContactoTerceroFactory.CreatePersonaContactoTercero() :
                    RepositoryFactory.GetById<PersonaContactoTercero>(d.Id);

                pEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(pEntity, d, false);
                pEntity.TipoContacto = d.TipoContacto == null ? null : RepositoryFactory.GetById<Domain.Entities.Maestros.TipoContacto>(d.TipoContacto.Id);
                // The contact's address is loaded as a Domicilio by the Id found in
                // DomicilioCliente.
                pEntity.DomicilioCliente = d.DomicilioCliente == null ? null : RepositoryFactory.GetById<Domain.Entities.Empresas.Domicilio>(d.DomicilioCliente.Id);

                entity.PersonasContacto.Add(pEntity);

            }
            // Attachments keep their File through EntityFileFromDto and their category through a
            // lookup by Id.
            entity.FicherosAdjuntos.Clear();
            foreach (var d in dto.FicherosAdjuntos)
            {
                var fEntity = d.IsNew ?
                    FicheroAdjuntoFactory.CreateFicheroAdjunto() :
                    RepositoryFactory.GetById<FicheroAdjunto>(d.Id);

                fEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(fEntity, d, false);

                fEntity.Fichero = EntityFileFromDto(d.Fichero);

                fEntity.Categoria = d.Categoria == null ? null : RepositoryFactory.GetById<CategoriaFicheroAdjunto>(d.Categoria.Id);

                entity.FicherosAdjuntos.Add(fEntity);
            }

            // Notes are rebuilt with their note type re-resolved by Id, and a null type is stored
            // as null.
            entity.Notas.Clear();
            foreach (var d in dto.Notas)
            {
                var nEntity = d.IsNew ?
                    NotaFactory.CreateNota() :
                    RepositoryFactory.GetById<Nota>(d.Id);

                nEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(nEntity, d, false);

                nEntity.Tipo = d.Tipo == null ? null : RepositoryFactory.GetById<TipoNota>(d.Tipo.Id);

                entity.Notas.Add(nEntity);
            }
            // Addresses go through the EntityDomicilioFromDto overload that matches the element
            // type of dto.Domicilios.
            entity.Domicilios.Clear();
            foreach (var d in dto.Domicilios)
            {
                var dEntity = EntityDomicilioFromDto(d);
                entity.Domicilios.Add(dEntity);
            }

            // Print formats resolve TipoDocumento as a TipoFormatoImpresion, the same catalog
            // GetAllTiposFormatoImpresion lists.
            entity.FormatosImpresion.Clear();
            foreach (var d in dto.FormatosImpresion)
            {
                var fEntity = d.IsNew ?
                    FormatoImpresionFactory.CreateFormatoImpresion() :
                    RepositoryFactory.GetById<FormatoImpresion>(d.Id);

                fEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(fEntity, d, false);

                fEntity.TipoDocumento = d.TipoDocumento == null ? null : RepositoryFactory.GetById<Domain.Entities.Clientes.TipoFormatoImpresion>(d.TipoDocumento.Id);

                entity.FormatosImpresion.Add(fEntity);
            }

          
            // The returned object is the same entity passed in, now carrying the rebuilt
            // collections.
            return entity;
        }
        #endregion

        #region Metodos Otros

        public IList<CuentaContableEmpresaListDto> BuscarCuentaContable(string codigo, EmpresaDto empresa)
        {
            // The search is delegated with the company's Id, so empresa must not be null.
            var result = CuentaYSubcuentaService.BuscarCuentaContable(codigo, empresa.Id);

            var response = new List<CuentaContableEmpresaListDto>();

            // Projecting to an anonymous type and calling ToList fetches only these four columns
            // and materializes them before the DTOs are built.
            foreach (var cc in result.Select(c => new {c.Id, c.Cuenta, c.Subcuenta, c.Descripcion }).ToList())
            {
                var cuentaDto = new CuentaContableEmpresaListDto();

                cuentaDto.Id = cc.Id;
                cuentaDto.Cuenta = cc.Cuenta;
                cuentaDto.Subcuenta = cc.Subcuenta;
                cuentaDto.Descripcion = cc.Descripcion;
                // Every result is marked as a subaccount, whatever its Subcuenta value, so callers
                // cannot use this flag to tell accounts from subaccounts in this list.
                cuentaDto.EsSubCuenta = true;

                response.Add(cuentaDto);
            }
           

            return response;
        }
        #endregion
    }
}
