/*
 * Loads, clones, maps, lists, searches and deletes supplier records (Proveedor) for a company,
 * converting between domain entities and DTOs through the repository factory and type adapter
 * passed to the TerceroService base. Reads fetch entities through RepositoryFactory and project
 * them with ProjectedAs. Writes go the other way: EntityFromDto rebuilds an entity from a DTO by
 * re-fetching each referenced master record by its Id. Clone returns a DTO of a detached copy
 * whose child rows are new objects with Id 0, and it saves nothing itself. The listing and search
 * methods filter by company Id, fetch only a few columns, and flatten referenced records to
 * strings for display.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Linq;
using System;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;

namespace Ralrolio.Evolution.Application.Services.Implementation.Clientes
{
    /// <summary>
    /// Supplier service built on the shared TerceroService base. The constructor only forwards its
    /// dependencies to the base, so RepositoryFactory and TypeAdapter used below are the instances
    /// supplied here.
    /// </summary>
    public class ProveedorService : TerceroService<Domain.Entities.Maestros.Proveedor, Application.Dto.Maestros.ProveedorDto, Application.Dto.Maestros.ProveedorListDto>, IProveedorService
    {

        public ProveedorService(IRepositoryFactory repositoryFactory, Core.Domain.ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker, IEmpresaService empresaService, ICuentaYSubcuentaService cuentaYSubcuentaService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker, empresaService,
                   cuentaYSubcuentaService)
        {
        }


        /// <summary>
        /// Looks the supplier up first through a specification query on Id. Only when that yields
        /// nothing does it fall back to a direct GetById, and whichever entity results is projected
        /// to a ProveedorDto.
        /// </summary>
        public override ProveedorDto GetById(int entityId)
        {

            DirectSpecification<Proveedor> specById = new DirectSpecification<Proveedor>(x => x.Id == entityId);
            Proveedor res = RepositoryFactory.GetAllMatching(specById).FirstOrDefault();
            if (res == null)
                res = RepositoryFactory.GetById<Proveedor>(entityId);

            return res.ProjectedAs<ProveedorDto>(TypeAdapter);
        }



        /// <summary>
        /// Loads the source supplier, builds an in-memory copy and returns it projected as a DTO.
        /// Nothing is saved here, so the copy exists only in the returned DTO until a caller
        /// persists it.
        /// </summary>
        public override ProveedorDto Clone(int entityId)
        {
            Proveedor entity = RepositoryFactory.GetById<Proveedor>(entityId);

            Proveedor clonedEntity = CloneProveedorEntity(entity);
            return clonedEntity.ProjectedAs<ProveedorDto>(TypeAdapter);
        }
        /// <summary>
        /// Starts from a factory-made supplier that already carries the source's fiscal
        /// identification and country, then copies values from the source. Reference properties are
        /// assigned explicitly afterwards, so the clone points at the same shared master records
        /// (company, accounts, state, warehouse and so on) rather than at copies of them.
        /// </summary>
        private Proveedor CloneProveedorEntity(Proveedor baseEntity)
        {
            Proveedor entity =
                ProveedorFactory.CreateProveedor(baseEntity.IdentificacionFiscal, baseEntity.Pais);

            //Proveedor          
            entity = entity.CopyPropertyValuesFromDto(baseEntity, true);
            entity.Empresa = baseEntity.Empresa;
            entity.Estado = baseEntity.Estado;
            entity.IdentificacionFiscal = baseEntity.IdentificacionFiscal;
            entity.Pais = baseEntity.Pais;
            entity.CuentaCliente = baseEntity.CuentaCliente;
            entity.CuentaDeudor = baseEntity.CuentaDeudor;
            entity.TipoVinculacion = baseEntity.TipoVinculacion;
            entity.TipoOperacion = baseEntity.TipoOperacion;
            entity.ModeloValoracion = baseEntity.ModeloValoracion;
            entity.AplicarPortes = baseEntity.AplicarPortes;
            entity.AplicarPortes2 = baseEntity.AplicarPortes2;

            entity.TipoProveedor = baseEntity.TipoProveedor;
            entity.Almacen = baseEntity.Almacen;



            //Datos Proveedor
            entity.Datos = entity.Datos.CopyPropertyValuesFromDto(baseEntity.Datos);
            // Resetting the Id to 0 makes the copied Datos a new record instead of the source's
            // row. The reference fields that follow are then set by hand to the source's shared
            // master records.
            entity.Datos.SetId(0);
            entity.Datos.Actividad = baseEntity.Datos.Actividad;
            entity.Datos.Zona = baseEntity.Datos.Zona;
            entity.Datos.Cadena = baseEntity.Datos.Cadena;
            entity.Datos.AgenciaTransporte = baseEntity.Datos.AgenciaTransporte;
            entity.Datos.ClasificadorLibre = baseEntity.Datos.ClasificadorLibre;
            entity.Datos.Moneda = baseEntity.Datos.Moneda;
            entity.Datos.FormaPago = baseEntity.Datos.FormaPago;
            //Notas
            entity.Notas.Clear();
            // Each note is rebuilt through the factory with Id 0, so the clone owns separate note
            // objects. For example, a source with three notes yields three new notes, each with Id
            // 0, and the source's own collection is left untouched.
            foreach (Nota nota in baseEntity.Notas)
            {
                Nota newNota = NotaFactory.CreateNota();
                newNota = newNota.CopyPropertyValuesFromDto(nota);
                newNota.SetId(0);
                newNota.Tipo = nota.Tipo;
                newNota.Contenido = nota.Contenido;

                entity.Notas.Add(newNota);
            }

            //Domicilios
            entity.Domicilios.Clear();
            // Addresses are copied the same way. Country, town, province, street type and address
            // type go through the address's Assign and With methods rather than plain setters, so
            // whatever those methods apply still runs on the copy.
            foreach (DomicilioTercero domicilio in baseEntity.Domicilios)
            {
                DomicilioTercero newDomicilio = DomicilioTerceroFactory.CreateDomicilioTercero();
                newDomicilio = newDomicilio.CopyPropertyValuesFromDto(domicilio);
                newDomicilio.SetId(0);

                newDomicilio.CalificacionNumero = domicilio.CalificacionNumero;
                // The address type is derived from the source address's DomicilioSocial value, not
                // copied from a type property.
                newDomicilio.AssignTipoDomicilio(domicilio.DomicilioSocial);
                newDomicilio.AssignPais(domicilio.Pais);
                newDomicilio.WithPoblacion(domicilio.Poblacion);
                newDomicilio.WithProvincia(domicilio.Provincia);
                newDomicilio.TipoDireccion = domicilio.TipoDireccion;
                newDomicilio.TipoNumero = domicilio.TipoNumero;
                newDomicilio.RepresentanteComercial = domicilio.RepresentanteComercial;
                newDomicilio.WithTipoVia(domicilio.TipoVia);

                entity.Domicilios.Add(newDomicilio);
            }

            //FormatosImpresion
            entity.FormatosImpresion.Clear();
            // Print formats are recreated with Id 0 and keep pointing at the source's document
            // type.
            foreach (FormatoImpresion formatoImpresion in baseEntity.FormatosImpresion)
            {
                FormatoImpresion newFormatoImpresion = FormatoImpresionFactory.CreateFormatoImpresion();
                newFormatoImpresion = newFormatoImpresion.CopyPropertyValuesFromDto(formatoImpresion);
                newFormatoImpresion.SetId(0);
                newFormatoImpresion.TipoDocumento = formatoImpresion.TipoDocumento;
                entity.FormatosImpresion.Add(newFormatoImpresion);
            }

            //Bancos
            entity.Bancos.Clear();
            // Bank accounts are recreated with Id 0; the mandate document reference is carried
            // over as the same object.
            foreach (CuentaBanco cuentaBanco in baseEntity.Bancos)
            {
                CuentaBanco newCuentaBanco = CuentaBancoFactory.CreateCuentaBanco();
                newCuentaBanco = newCuentaBanco.CopyPropertyValuesFromDto(cuentaBanco);
                newCuentaBanco.SetId(0);
                newCuentaBanco.DocumentoMandato = cuentaBanco.DocumentoMandato;
                entity.Bancos.Add(newCuentaBanco);
            }

            //PersonasContacto
            entity.PersonasContacto.Clear();
            // Contact persons are recreated with Id 0, keeping the source's contact type and
            // address reference.
            foreach (PersonaContactoTercero personaContacto in baseEntity.PersonasContacto)
            {
                PersonaContactoTercero newPersonaContacto = PersonaContactoTerceroFactory.CreatePersonaContactoTercero();
                newPersonaContacto = newPersonaContacto.CopyPropertyValuesFromDto(personaContacto);
                newPersonaContacto.SetId(0);
                newPersonaContacto.DomicilioCliente = personaContacto.DomicilioCliente;
                newPersonaContacto.TipoContacto = personaContacto.TipoContacto;
                entity.PersonasContacto.Add(newPersonaContacto);
            }

            //Ficheros Adjuntos
            entity.FicherosAdjuntos.Clear();
            // Attached files are recreated with Id 0 but share the source's file and category
            // references.
            foreach (FicheroAdjunto ficheroAdjunto in baseEntity.FicherosAdjuntos)
            {
                FicheroAdjunto newFicheroAdjunto = FicheroAdjuntoFactory.CreateFicheroAdjunto();
                newFicheroAdjunto = newFicheroAdjunto.CopyPropertyValuesFromDto(ficheroAdjunto);
                newFicheroAdjunto.SetId(0);
                newFicheroAdjunto.Fichero = ficheroAdjunto.Fichero;
                newFicheroAdjunto.Categoria = ficheroAdjunto.Categoria;
                entity.FicherosAdjuntos.Add(newFicheroAdjunto);
            }

            return entity;
        }


        /// <summary>
        /// Builds or updates a supplier entity from a DTO. A new DTO gets a factory-created entity,
        /// while an existing one is loaded by dto.Id so the changes land on the stored entity. The
        /// company is required: when dto.Empresa is null, the method throws NullReferenceException
        /// before copying any values.
        /// </summary>
        public override Proveedor EntityFromDto(ProveedorDto dto)
        {
            Proveedor entity;
            if (dto.IsNew)
            {
                Domain.Entities.Empresas.Empresa empresa = RepositoryFactory.GetById<Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
                entity = ProveedorFactory.CreateProveedor();
            }
            else
            {
                entity = RepositoryFactory.GetById<Proveedor>(dto.Id);
            }

            if (dto.Empresa != null)
            {
                entity.Empresa = RepositoryFactory.GetById<Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
            }
            else
            {
                throw new NullReferenceException("Empresa can't be null");
            }

            // Scalar values are copied only after the company has been attached. The entity's
            // Nombre is then taken from the DTO's NombreTercero rather than from a Nombre field.
            entity = entity.CopyPropertyValuesFromDto(dto);

            entity.Nombre = dto.NombreTercero;

            // The base class maps the fields common to every third party, and the result is cast
            // back to Proveedor for the supplier-specific steps that follow.
            entity = (Proveedor)EntityTerceroFromDto(entity, dto);




            // The single main address is rebuilt through the base class's address mapper from
            // dto.Domicilio.
            entity.Domicilio = EntityDomicilioFromDto(dto.Domicilio);

            // Each reference is re-fetched by the Id held in the DTO, so only the Id of a nested
            // DTO matters here. A null nested DTO clears the reference on the entity.
            entity.TipoProveedor = dto.TipoProveedor == null ? null : RepositoryFactory.GetById<TipoProveedor>(dto.TipoProveedor.Id);
            entity.Estado = dto.Estado == null ? null : RepositoryFactory.GetById<Estado>(dto.Estado.Id);
            entity.IdentificacionFiscal = dto.IdentificacionFiscal == null ? null : RepositoryFactory.GetById<IdentificacionFiscal>(dto.IdentificacionFiscal.Id);
            entity.Pais = dto.Pais == null ? null : RepositoryFactory.GetById<Pais>(dto.Pais.Id);
            entity.CuentaCliente = dto.CuentaCliente == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaCliente.Id);
            entity.CuentaDeudor = dto.CuentaDeudor == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaDeudor.Id);
            entity.TipoVinculacion = dto.TipoVinculacion == null ? null : RepositoryFactory.GetById<TipoVinculacion>(dto.TipoVinculacion.Id);
            entity.TipoOperacion = dto.TipoOperacion == null ? null : RepositoryFactory.GetById<TipoOperacionVinculada>(dto.TipoOperacion.Id);
            entity.ModeloValoracion = dto.ModeloValoracion == null ? null : RepositoryFactory.GetById<ModeloValoracion>(dto.ModeloValoracion.Id);
            entity.Almacen = dto.Almacen == null ? null : RepositoryFactory.GetById<Domain.Entities.Facturacion.Almacen>(dto.Almacen.Id);

            // Values from the company DTO are copied onto the company entity loaded above, so
            // edits to company fields sent inside a supplier DTO reach the stored company.
            entity.Empresa = entity.Empresa.CopyPropertyValuesFromDto(dto.Empresa);

            // The supplier data block is mapped separately. It is either a new record or the
            // stored one, depending on dto.Datos.IsNew.
            entity.Datos = EntityProveedorDatosFromDto(dto.Datos);

            return entity;
        }

        /// <summary>
        /// Same pattern as EntityFromDto: a new DTO yields a factory object and an existing one
        /// loads the stored row by Id. Values are copied first, then each reference is re-fetched
        /// by Id, and a null nested DTO becomes null on the entity.
        /// </summary>
        private ProveedorDatos EntityProveedorDatosFromDto(ProveedorDatosDto dto)
        {
            ProveedorDatos entity = dto.IsNew ? ProveedorFactory.CreateProveedorDatos() :
                RepositoryFactory.GetById<ProveedorDatos>(dto.Id);
            entity = entity.CopyPropertyValuesFromDto(dto);

            entity.Actividad = dto.Actividad == null ? null : RepositoryFactory.GetById<ActividadCliente>(dto.Actividad.Id);
            entity.Zona = dto.Zona == null ? null : RepositoryFactory.GetById<ZonaCliente>(dto.Zona.Id);
            entity.Cadena = dto.Cadena == null ? null : RepositoryFactory.GetById<CadenaCliente>(dto.Cadena.Id);
            entity.ClasificadorLibre = dto.ClasificadorLibre == null ? null : RepositoryFactory.GetById<ClasificadorLibreCliente>(dto.ClasificadorLibre.Id);
            entity.AgenciaTransporte = dto.AgenciaTransporte == null ? null : RepositoryFactory.GetById<AgenciaTransporte>(dto.AgenciaTransporte.Id);
            entity.FormaPago = dto.FormaPago == null ? null : RepositoryFactory.GetById<FormaPagoTercero>(dto.FormaPago.Id);
            entity.Moneda = dto.Moneda == null ? null : RepositoryFactory.GetById<Moneda>(dto.Moneda.Id);
            entity.TipoEfecto = dto.TipoEfecto == null ? null : RepositoryFactory.GetById<TipoDocumento>(dto.TipoEfecto.Id);

            return entity;
        }

        /// <summary>
        /// Produces a blank supplier DTO whose fiscal identification and country default to the
        /// records with Ids 1 and 61. Both are loaded from the repository on every call.
        /// </summary>
        public override ProveedorDto NewDto()
        {
            var newEntity = ProveedorFactory.CreateProveedor();

            newEntity.IdentificacionFiscal = RepositoryFactory.GetById<IdentificacionFiscal>(1);
            newEntity.Pais = RepositoryFactory.GetById<Pais>(61);

            return newEntity.ProjectedAs<ProveedorDto>(TypeAdapter);
        }

        /// <summary>
        /// Validation accepts every supplier entity.
        /// </summary>
        protected override bool Validate(Proveedor entity)
        {

            return true;
        }

        #region Listado de Proveedores
        /// <summary>
        /// Returns full supplier entities of one company, sorted by Codigo in the query itself.
        /// </summary>
        private IList<Proveedor> GetAllProveedorEntityByEmpresa(EmpresaDto empresa)
        {
            DirectSpecification<Proveedor> spec = new DirectSpecification<Proveedor>(x => x.Empresa.Id == empresa.Id);
            IQueryable<Proveedor> resQ = RepositoryFactory.GetAllMatching(spec);
            resQ = resQ.OrderBy(c => c.Codigo);
            return resQ.ToList();
        }

        /// <summary>
        /// Fetches only the columns the list needs, filtered by company. ToList runs the query, and
        /// the rows are then turned into list DTOs in memory. Cuenta prefers CuentaCliente, falls
        /// back to CuentaDeudor and otherwise is empty; a supplier with only a debtor account shows
        /// that account's ToString text. Other references become their ToString text, or empty when
        /// null.
        /// </summary>
        public IList<ProveedorListDto> GetAllProveedorListByEmpresa(EmpresaDto empresa)
        {
            var list = RepositoryFactory.GetAll<Proveedor>()
           .Where(x => x.Empresa.Id == empresa.Id)
           .Select(c => new
           {
               c.Id,
               c.NifCif,
               c.Codigo,
               c.Nombre,
               c.NombreComercial,
               c.CuentaCliente,
               c.CuentaDeudor,
               c.Estado,
               c.IdentificacionFiscal,
               c.Pais

           })
           .ToList();

            List<ProveedorListDto> dto = new List<ProveedorListDto>();

            ProveedorListDto proveedorListDto;
            foreach (var a in list)
            {
                proveedorListDto = new ProveedorListDto
                {
                    Id = a.Id,
                    NifCif = a.NifCif,
                    Codigo = a.Codigo,
                    Nombre = a.Nombre,
                    NombreComercial = a.NombreComercial,
                    Cuenta = a.CuentaCliente == null ? (a.CuentaDeudor == null ? string.Empty : a.CuentaDeudor.ToString()) : a.CuentaCliente.ToString(),
                    Estado = a.Estado == null ? string.Empty : a.Estado.ToString(),
                    IdentificacionFiscal = a.IdentificacionFiscal == null ? string.Empty : a.IdentificacionFiscal.ToString(),
                    Pais = a.Pais == null ? string.Empty : a.Pais.ToString(),

                };

                dto.Add(proveedorListDto);

            }

            // Sorting happens in memory on the built DTOs, after the query has already run.
            return dto.OrderBy(c => c.Codigo).ToList();

        }

        /// <summary>
        /// Finds suppliers of the given company whose code, tax number, name, trade name or person
        /// name contains the search text. A row matches if any one of these five fields matches.
        /// Rows are flattened to display strings the same way as in GetAllProveedorListByEmpresa,
        /// but no ordering is applied, so the result keeps the query's order.
        /// </summary>
        public IList<ProveedorListDto> BuscarProveedoresListDto(string Busqueda, EmpresaDto empresa)
        {

            var list = RepositoryFactory.GetAll<Proveedor>()
            .Where(x => x.Empresa.Id == empresa.Id && (x.Codigo.Contains(Busqueda) || x.NifCif.Contains(Busqueda) ||
            x.Nombre.Contains(Busqueda) || x.NombreComercial.Contains(Busqueda) ||
            x.NombrePersona.Contains(Busqueda)))

            .Select(c => new
            {
                c.Id,
                c.NifCif,
                c.Codigo,
                c.Nombre,
                c.NombreComercial,
                c.CuentaCliente,
                c.CuentaDeudor,
                c.Estado,
                c.IdentificacionFiscal,
                c.Pais
            })

            .ToList();

            List<ProveedorListDto> dto = new List<ProveedorListDto>();

            ProveedorListDto proveedorListDto;
            foreach (var a in list)
            {
                proveedorListDto = new ProveedorListDto
                {
                    Id = a.Id,
                    NifCif = a.NifCif,
                    Codigo = a.Codigo,
                    Nombre = a.Nombre,
                    NombreComercial = a.NombreComercial,
                    Cuenta = a.CuentaCliente == null ? (a.CuentaDeudor == null ? string.Empty : a.CuentaDeudor.ToString()) : a.CuentaCliente.ToString(),
                    Estado = a.Estado == null ? string.Empty : a.Estado.ToString(),
                    IdentificacionFiscal = a.IdentificacionFiscal == null ? string.Empty : a.IdentificacionFiscal.ToString(),
                    Pais = a.Pais == null ? string.Empty : a.Pais.ToString(),
                };

                dto.Add(proveedorListDto);

            }

            return dto;
        }

        /// <summary>
        /// Same filter as BuscarProveedoresListDto, but only Id, NifCif, Codigo and Nombre are
        /// fetched and filled. The remaining list fields keep their default values.
        /// </summary>
        public IList<ProveedorListDto> BuscarProveedoresListDtoReducido(string Busqueda, EmpresaDto empresa)
        {

            var list = RepositoryFactory.GetAll<Domain.Entities.Maestros.Proveedor>()
            .Where(x => x.Empresa.Id == empresa.Id && (x.Codigo.Contains(Busqueda) || x.NifCif.Contains(Busqueda) ||
            x.Nombre.Contains(Busqueda) || x.NombreComercial.Contains(Busqueda) ||
            x.NombrePersona.Contains(Busqueda)))

            .Select(c => new
            {
                c.Id,
                c.NifCif,
                c.Codigo,
                c.Nombre

            })

            .ToList();

            List<ProveedorListDto> dto = new List<ProveedorListDto>();

            ProveedorListDto proveedorListDto;
            foreach (var a in list)
            {
                proveedorListDto = new ProveedorListDto
                {
                    Id = a.Id,
                    NifCif = a.NifCif,
                    Codigo = a.Codigo,
                    Nombre = a.Nombre
                };

                dto.Add(proveedorListDto);

            }

            return dto;
        }

        /// <summary>
        /// Converts a full DTO into a list row without touching the repository, and returns null
        /// for a null input. Unlike the query-based lists, it takes the display text from the
        /// nested DTOs' Descripcion and Nombre properties, and it leaves IdentificacionFiscal
        /// unset.
        /// </summary>
        public ProveedorListDto DtoToListDto(ProveedorDto proveedorDto)
        {
            if (proveedorDto == null)
                return null;


            ProveedorListDto proveedorListDto = new ProveedorListDto()
            {
                Id = proveedorDto.Id,
                Codigo = proveedorDto.Codigo,
                NifCif = proveedorDto.NifCif,
                Nombre = proveedorDto.Nombre,
                NombreComercial = proveedorDto.NombreComercial,
                Cuenta = proveedorDto.CuentaCliente == null ? proveedorDto.CuentaDeudor == null ? string.Empty : proveedorDto.CuentaDeudor.Descripcion : proveedorDto.CuentaCliente.Descripcion,
                Estado = proveedorDto.Estado == null ? string.Empty : proveedorDto.Estado.Nombre,
                Pais = proveedorDto.Pais == null ? string.Empty : proveedorDto.Pais.Nombre,
            };

            return proveedorListDto;
        }

        /// <summary>
        /// Same conversion as the ProveedorDto overload, taking the values from a TerceroDto
        /// instead.
        /// </summary>
        public ProveedorListDto DtoToListDto(TerceroDto terceroDto)
        {
            if (terceroDto == null)
                return null;


            ProveedorListDto proveedorListDto = new ProveedorListDto()
            {
                Id = terceroDto.Id,
                Codigo = terceroDto.Codigo,
                NifCif = terceroDto.NifCif,
                Nombre = terceroDto.Nombre,
                NombreComercial = terceroDto.NombreComercial,
                Cuenta = terceroDto.CuentaCliente == null ? terceroDto.CuentaDeudor == null ? string.Empty : terceroDto.CuentaDeudor.Descripcion : terceroDto.CuentaCliente.Descripcion,
                Estado = terceroDto.Estado == null ? string.Empty : terceroDto.Estado.Nombre,
                Pais = terceroDto.Pais == null ? string.Empty : terceroDto.Pais.Nombre,
            };

            return proveedorListDto;
        }

        /// <summary>
        /// Returns a blank supplier data DTO built by the factory, without touching the repository.
        /// </summary>
        public ProveedorDatosDto NewDatosProveedor()
        {
            var newEntity = ProveedorFactory.CreateProveedorDatos();

            return newEntity.ProjectedAs<ProveedorDatosDto>(TypeAdapter);
        }

        #endregion

        /// <summary>
        /// Loads the supplier and returns silently when it does not exist. Otherwise it nulls its
        /// references and empties its child collections, saves that detached state with
        /// SaveOrUpdate, and only then deletes the supplier by the same Id.
        /// </summary>
        public override void Delete(int entityId)
        {
            Proveedor entity = RepositoryFactory.GetById<Proveedor>(entityId);

            if (entity == null)
                return;

            entity.Almacen = null;
            entity.AplicarPortes = null;
            entity.Bancos.Clear();
            entity.CuentaCliente = null;
            entity.CuentaDeudor = null;
            entity.Datos = null;
            entity.Domicilio = null;
            entity.Domicilios.Clear();
            entity.Empresa = null;
            entity.Estado = null;
            entity.FicherosAdjuntos.Clear();
            entity.FormatosImpresion.Clear();
            entity.IdentificacionFiscal = null;
            entity.ModeloValoracion = null;
            entity.Notas.Clear();
            entity.Pais = null;
            entity.PersonasContacto.Clear();
            entity.TipoOperacion = null;
            entity.TipoVinculacion = null;


            RepositoryFactory.SaveOrUpdate<Proveedor>(entity);
            RepositoryFactory.Delete<Proveedor>(entityId);
        }
    }
}
