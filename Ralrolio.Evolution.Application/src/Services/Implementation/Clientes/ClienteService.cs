/*
 * Maps clients between entities and DTOs for the shared third-party base service. Reads load a
 * Cliente through the repository factory and project it with the type adapter. EntityFromDto
 * rebuilds an entity from a DTO: it copies plain values first, then resolves each reference by id,
 * or by matching fields when an accounting account is new. Clone builds a new Cliente that points
 * at the source's references but holds new child objects with id 0. The list and search methods
 * project only the columns they need, materialize them, and build ClienteListDto rows with string
 * summaries, while Delete detaches references and children, saves, then removes the row.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.Clientes
{
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Specification;
    using Ralrolio.Evolution.Application.Dto.Clientes;
    using Ralrolio.Evolution.Application.Dto.Empresas;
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
    using Ralrolio.Evolution.Domain.Factories.Maestros;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Client-specific service on top of the generic third-party base, which receives every
    /// dependency through the constructor and exposes them as RepositoryFactory and TypeAdapter.
    /// </summary>
    public class ClienteService : TerceroService<Cliente, ClienteDto, ClienteListDto>,
        IClienteService
    {
        public ClienteService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker,
            IEmpresaService empresaService,
            ICuentaYSubcuentaService cuentaYSubcuentaService)
            : base(
                repositoryFactory,
                typeAdapter,
                authorizationManager,
                duplicateChecker,
                empresaService,
                cuentaYSubcuentaService)
        {
        }

        /// <summary>
        /// An id with no stored row does not yield null: the caller gets the projection of a fresh
        /// factory-built Cliente instead, so callers cannot use a null result to detect a missing
        /// client.
        /// </summary>
        public override ClienteDto GetById(int entityId)
        {
            Cliente exist = this.RepositoryFactory.GetById<Cliente>(entityId);
            if (exist == null)
            {
                exist = ClienteFactory.CreateCliente();
            }

            return exist.ProjectedAs<ClienteDto>(this.TypeAdapter);
        }

        /// <summary>
        /// entityId must name an existing Cliente, because the clone step reads baseEntity's
        /// members without a null check. The clone is only projected to a DTO here and is not saved
        /// by this method.
        /// </summary>
        public override ClienteDto Clone(int entityId)
        {
            Cliente baseEntity = this.RepositoryFactory.GetById<Cliente>(entityId);
            Cliente clonado = CloneClienteEntity(baseEntity);
            return clonado.ProjectedAs<ClienteDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Builds the copy in three layers: a generic value copy, then explicit reference
        /// assignments, then a rebuild of every child collection. References such as Empresa,
        /// accounts, tariffs and warehouses are shared with the source object, while each child is
        /// a new instance whose id is reset to 0, so the source's children are never moved over to
        /// the clone.
        /// </summary>
        private Cliente CloneClienteEntity(Cliente baseEntity)
        {
            // The factory receives the source's fiscal identification and country, and the two are
            // assigned again further down, after the generic copy has run.
            Cliente entity = ClienteFactory.CreateCliente(baseEntity.IdentificacionFiscal, baseEntity.Pais);

            // This overload is called with two arguments, while the Datos and child copies below
            // pass false as a third argument.
            entity = CopyPropertyValuesFromDto(entity, baseEntity);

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

            entity.TipoCliente = baseEntity.TipoCliente;

            entity.Almacen = baseEntity.Almacen;

            entity.AlmacenDeposito = baseEntity.AlmacenDeposito;
            entity.TarifaPrecios = baseEntity.TarifaPrecios;
            entity.TarifaDescuentos = baseEntity.TarifaDescuentos;
            entity.Representante = baseEntity.Representante;
            entity.Idioma = baseEntity.Idioma;

            // Datos comes from the new entity's own instance, filled from the source's Datos, so
            // baseEntity.Datos must not be null here.
            entity.Datos = CopyPropertyValuesFromDto(entity.Datos, baseEntity.Datos, false);

            entity.Datos.PeriodoFacturacion = baseEntity.Datos.PeriodoFacturacion;

            entity.Datos.Departamento = baseEntity.Datos.Departamento;
            entity.Datos.Grupo = baseEntity.Datos.Grupo;
            entity.Datos.Subgrupo = baseEntity.Datos.Subgrupo;
            entity.Datos.Ruta = baseEntity.Datos.Ruta;
            entity.Datos.Actividad = baseEntity.Datos.Actividad;
            entity.Datos.Zona = baseEntity.Datos.Zona;
            entity.Datos.Cadena = baseEntity.Datos.Cadena;
            entity.Datos.ClasificadorLibre = baseEntity.Datos.ClasificadorLibre;
            entity.Datos.AgenciaTransporte = baseEntity.Datos.AgenciaTransporte;
            entity.Datos.FormaPago = baseEntity.Datos.FormaPago;
            entity.Datos.Moneda = baseEntity.Datos.Moneda;
            entity.Datos.TipoEfecto = baseEntity.Datos.TipoEfecto;

            // Each collection is cleared before being refilled, so anything the factory or the
            // generic copy placed in it does not survive alongside the copied children.
            entity.Notas.Clear();
            Nota newNota;
            foreach (Nota nota in baseEntity.Notas)
            {
                newNota = NotaFactory.CreateNota();
                newNota = CopyPropertyValuesFromDto(newNota, nota, false);
                // SetId(0) runs after the generic copy, so any id the copy carried over from the
                // source note is overwritten.
                newNota.SetId(0);
                newNota.Tipo = nota.Tipo;
                newNota.Contenido = nota.Contenido;
                entity.Notas.Add(newNota);
            }
            entity.Domicilios.Clear();
            DomicilioTercero newDomicilio;
            foreach (DomicilioTercero domicilio in baseEntity.Domicilios)
            {
                newDomicilio = DomicilioTerceroFactory.CreateDomicilioTercero();
                newDomicilio = CopyPropertyValuesFromDto(newDomicilio, domicilio, false);
                newDomicilio.SetId(0);
                newDomicilio.CalificacionNumero = domicilio.CalificacionNumero;
                // Domicile references are set through the entity's own Assign and With methods
                // rather than by property assignment; TipoDireccion, TipoNumero and
                // RepresentanteComercial are plain assignments.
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
            entity.FormatosImpresion.Clear();
            FormatoImpresion newFormatoImpresion;
            foreach (FormatoImpresion formatoImpresion in baseEntity.FormatosImpresion)
            {
                newFormatoImpresion = FormatoImpresionFactory.CreateFormatoImpresion();
                newFormatoImpresion = CopyPropertyValuesFromDto(newFormatoImpresion, formatoImpresion, false);
                newFormatoImpresion.SetId(0);
                newFormatoImpresion.TipoDocumento = formatoImpresion.TipoDocumento;
                entity.FormatosImpresion.Add(newFormatoImpresion);
            }
            entity.Bancos.Clear();
            CuentaBanco newCuentaBanco;
            foreach (CuentaBanco cuentaBanco in baseEntity.Bancos)
            {
                // Bank accounts follow the same pattern: factory instance, generic copy, id reset
                // to 0, then the mandate document reference copied across.
                newCuentaBanco = CuentaBancoFactory.CreateCuentaBanco();
                newCuentaBanco = CopyPropertyValuesFromDto(newCuentaBanco, cuentaBanco, false);
                newCuentaBanco.SetId(0);
                newCuentaBanco.DocumentoMandato = cuentaBanco.DocumentoMandato;
                entity.Bancos.Add(newCuentaBanco);
            }
            entity.PersonasContacto.Clear();
            PersonaContactoTercero newPersonaContacto;
            foreach (PersonaContactoTercero personaContacto in baseEntity.PersonasContacto)
            {
                newPersonaContacto = PersonaContactoTerceroFactory.CreatePersonaContactoTercero();
                newPersonaContacto = CopyPropertyValuesFromDto(newPersonaContacto, personaContacto, false);
                newPersonaContacto.SetId(0);
                newPersonaContacto.TipoContacto = personaContacto.TipoContacto;
                // The contact's DomicilioCliente still points at the source client's address
                // object, not at the matching new address built in the loop above.
                newPersonaContacto.DomicilioCliente = personaContacto.DomicilioCliente;
                entity.PersonasContacto.Add(newPersonaContacto);
            }
            entity.FicherosAdjuntos.Clear();
            FicheroAdjunto newFicheroAdjunto;
            foreach (FicheroAdjunto ficheroAdjunto in baseEntity.FicherosAdjuntos)
            {
                newFicheroAdjunto = FicheroAdjuntoFactory.CreateFicheroAdjunto();
                newFicheroAdjunto = CopyPropertyValuesFromDto(newFicheroAdjunto, ficheroAdjunto, false);
                newFicheroAdjunto.SetId(0);
                // The new attachment points at the same Fichero object as the source attachment;
                // the file itself is not duplicated.
                newFicheroAdjunto.Fichero = ficheroAdjunto.Fichero;
                newFicheroAdjunto.Categoria = ficheroAdjunto.Categoria;
                entity.FicherosAdjuntos.Add(newFicheroAdjunto);
            }

            return entity;
        }

        /// <summary>
        /// The order matters: plain values are copied onto the entity first, and then each
        /// reference is resolved, overwriting whatever the value copy left in it. A DTO without
        /// Empresa throws only after the earlier steps have already changed the loaded entity.
        /// </summary>
        public override Cliente EntityFromDto(ClienteDto dto)
        {
            Cliente entity;

            // A new DTO starts from a factory-built Cliente; otherwise the stored entity is loaded
            // by dto.Id and then updated in place.
            if (dto.IsNew)
                entity = ClienteFactory.CreateCliente();
            else
                entity = this.RepositoryFactory.GetById<Cliente>(dto.Id);

            entity = CopyPropertyValuesFromDto(entity, dto, false);

            // Copy References
            entity = (Cliente)EntityTerceroFromDto(entity, dto);

            // The main Domicilio is rebuilt from dto.Domicilio by a base-class helper before the
            // remaining references are resolved.
            entity.Domicilio = EntityDomicilioFromDto(dto.Domicilio);

            // Empresa is required; the check also guarantees that the account filters below can
            // read dto.Empresa.Id safely.
            if (dto.Empresa != null)
                entity.Empresa = this.RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);
            else
                throw new NullReferenceException("Empresa can't be null");

            entity.TipoCliente = CopyReference<Cliente, ClienteDto, TipoCliente>(entity, dto, "TipoCliente");

            entity.Estado = CopyReference<Cliente, ClienteDto, Estado>(entity, dto, "Estado");

            entity.IdentificacionFiscal = CopyReference<Cliente, ClienteDto, IdentificacionFiscal>(entity, dto, "IdentificacionFiscal");

            entity.Pais = CopyReference<Cliente, ClienteDto, Pais>(entity, dto, "Pais");

            /* CUENTA CLIENTES */

            if (dto.CuentaCliente != null)
            {
                // An existing account is loaded by id. A new one is looked up instead among the
                // company's stored accounts by its Cuenta, Subcuenta and Descripcion, and is never
                // created here.
                if (!dto.CuentaCliente.IsNew)
                {
                    entity.CuentaCliente = this.RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaCliente.Id);
                }
                else
                {
                    // Cuenta and Subcuenta match when both sides are null or empty, or when
                    // CompareTo returns 0. Descripcion must compare equal in every case. Example:
                    // a DTO with Cuenta "430" and empty Subcuenta matches a stored row with Cuenta
                    // "430" and a null Subcuenta, provided Descripcion is the same.
                    DirectSpecification<CuentaContableEmpresa> filtroCuentaCliente = new DirectSpecification<CuentaContableEmpresa>(x => (x.Empresa.Id == dto.Empresa.Id)
                                                                                                    && ((String.IsNullOrEmpty(x.Subcuenta) && String.IsNullOrEmpty(dto.CuentaCliente.Subcuenta)) || (x.Subcuenta.CompareTo(dto.CuentaCliente.Subcuenta) == 0))
                                                                                                    && ((String.IsNullOrEmpty(x.Cuenta) && String.IsNullOrEmpty(dto.CuentaCliente.Cuenta)) || (x.Cuenta.CompareTo(dto.CuentaCliente.Cuenta) == 0))
                                                                                                    && (x.Descripcion.CompareTo(dto.CuentaCliente.Descripcion) == 0));
                    List<CuentaContableEmpresa> cuentaCliente = new List<CuentaContableEmpresa>(this.RepositoryFactory.GetAllMatching(filtroCuentaCliente));
                    // With no match the reference becomes null; with several, the last row in
                    // repository order wins. For three matches, index 2 is taken.
                    entity.CuentaCliente = (cuentaCliente.Count == 0) ? null : cuentaCliente[cuentaCliente.Count - 1];
                }
            }

            /* CUENTA DEUDORES */

            if (dto.CuentaDeudor != null)
            {
                // Same lookup as for CuentaCliente but for the debtor account. If dto.CuentaDeudor
                // is null, this block leaves the entity's property unchanged.
                if (!dto.CuentaDeudor.IsNew)
                {
                    entity.CuentaDeudor = this.RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaDeudor.Id);
                }
                else
                {
                    DirectSpecification<CuentaContableEmpresa> filtroCuentaCliente = new DirectSpecification<CuentaContableEmpresa>(x => (x.Empresa.Id == dto.Empresa.Id)
                                                                                                    && ((String.IsNullOrEmpty(x.Subcuenta) && String.IsNullOrEmpty(dto.CuentaDeudor.Subcuenta)) || (x.Subcuenta.CompareTo(dto.CuentaDeudor.Subcuenta) == 0))
                                                                                                    && ((String.IsNullOrEmpty(x.Cuenta) && String.IsNullOrEmpty(dto.CuentaDeudor.Cuenta)) || (x.Cuenta.CompareTo(dto.CuentaDeudor.Cuenta) == 0))
                                                                                                    && (x.Descripcion.CompareTo(dto.CuentaDeudor.Descripcion) == 0));
                    List<CuentaContableEmpresa> cuentaCliente = new List<CuentaContableEmpresa>(this.RepositoryFactory.GetAllMatching(filtroCuentaCliente));
                    entity.CuentaDeudor = (cuentaCliente.Count == 0) ? null : cuentaCliente[cuentaCliente.Count - 1];
                }
            }

            entity.TipoVinculacion = CopyReference<Cliente, ClienteDto, TipoVinculacion>(entity, dto, "TipoVinculacion");

            entity.TipoOperacion = CopyReference<Cliente, ClienteDto, TipoOperacionVinculada>(entity, dto, "TipoOperacion");

            entity.ModeloValoracion = CopyReference<Cliente, ClienteDto, ModeloValoracion>(entity, dto, "ModeloValoracion");

            entity.Almacen = CopyReference<Cliente, ClienteDto, Almacen>(entity, dto, "Almacen");

            entity.AlmacenDeposito = CopyReference<Cliente, ClienteDto, Almacen>(entity, dto, "AlmacenDeposito");

            entity.Representante = CopyReference<Cliente, ClienteDto, RepresentanteComercial>(entity, dto, "Representante");

            entity.Idioma = CopyReference<Cliente, ClienteDto, Idioma>(entity, dto, "Idioma");

            entity.TarifaDescuentos = CopyReference<Cliente, ClienteDto, Tarifa>(entity, dto, "TarifaDescuentos");

            entity.TarifaPrecios = CopyReference<Cliente, ClienteDto, Tarifa>(entity, dto, "TarifaPrecios");

            entity.TipoCliente = CopyReference<Cliente, ClienteDto, TipoCliente>(entity, dto, "TipoCliente");

            // Datos is always replaced with the result built from dto.Datos, so the DTO must carry
            // a non-null Datos.
            entity.Datos = EntityClienteDatosFromDto(dto.Datos);

            return entity;
        }

        /// <summary>
        /// Mirrors EntityFromDto for the client data part: a factory instance or the stored row by
        /// id, then a value copy, then each reference resolved through CopyReference by its
        /// property name.
        /// </summary>
        private ClienteDatos EntityClienteDatosFromDto(ClienteDatosDto dto)
        {
            ClienteDatos entity;

            if (dto.IsNew)
                entity = ClienteFactory.CreateClienteDatos();
            else
                entity = this.RepositoryFactory.GetById<ClienteDatos>(dto.Id);

            entity = CopyPropertyValuesFromDto(entity, dto, false);

            entity.PeriodoFacturacion = CopyReference<ClienteDatos, ClienteDatosDto, PeriodoFacturacion>(entity, dto, "PeriodoFacturacion");

            entity.Departamento = CopyReference<ClienteDatos, ClienteDatosDto, Domain.Entities.Departamento>(entity, dto, "Departamento");

            entity.Grupo = CopyReference<ClienteDatos, ClienteDatosDto, GrupoCliente>(entity, dto, "Grupo");

            entity.Subgrupo = CopyReference<ClienteDatos, ClienteDatosDto, SubgrupoCliente>(entity, dto, "Subgrupo");

            entity.Ruta = CopyReference<ClienteDatos, ClienteDatosDto, RutaCliente>(entity, dto, "Ruta");

            entity.Actividad = CopyReference<ClienteDatos, ClienteDatosDto, ActividadCliente>(entity, dto, "Actividad");

            entity.Zona = CopyReference<ClienteDatos, ClienteDatosDto, ZonaCliente>(entity, dto, "Zona");

            entity.Cadena = CopyReference<ClienteDatos, ClienteDatosDto, CadenaCliente>(entity, dto, "Cadena");

            entity.ClasificadorLibre = CopyReference<ClienteDatos, ClienteDatosDto, ClasificadorLibreCliente>(entity, dto, "ClasificadorLibre");

            entity.AgenciaTransporte = CopyReference<ClienteDatos, ClienteDatosDto, AgenciaTransporte>(entity, dto, "AgenciaTransporte");

            entity.FormaPago = CopyReference<ClienteDatos, ClienteDatosDto, FormaPagoTercero>(entity, dto, "FormaPago");

            entity.Moneda = CopyReference<ClienteDatos, ClienteDatosDto, Moneda>(entity, dto, "Moneda");

            entity.TipoEfecto = CopyReference<ClienteDatos, ClienteDatosDto, TipoDocumento>(entity, dto, "TipoEfecto");

            return entity;
        }

        /// <summary>
        /// The new client gets fixed reference ids 1 for fiscal identification and 61 for country;
        /// these are assigned after construction. If either id is absent, GetById's result is what
        /// ends up assigned.
        /// </summary>
        public override ClienteDto NewDto()
        {
            Cliente entity = ClienteFactory.CreateCliente();

            entity.IdentificacionFiscal = this.RepositoryFactory.GetById<IdentificacionFiscal>(1);
            entity.Pais = this.RepositoryFactory.GetById<Pais>(61);

            ClienteDto dto = entity.ProjectedAs<ClienteDto>(this.TypeAdapter);
            return dto;
        }

        /// <summary>
        /// Every entity passes this check.
        /// </summary>
        protected override bool Validate(Cliente entity)
        {
            return true;
        }

        /// <summary>
        /// Filters by company id in the specification, then sorts by Codigo and materializes the
        /// list.
        /// </summary>
        private IList<Cliente> GetAllClienteByEmpresa(EmpresaDto empresa)
        {
            var filtro = new DirectSpecification<Cliente>(x => (x.Empresa.Id == empresa.Id));
            IList<Cliente> entities = this.RepositoryFactory.GetAllMatching(filtro).OrderBy(c => c.Codigo).ToList<Cliente>();
            return entities;
        }

        /// <summary>
        /// Only ten columns are selected, and ToList runs the query before the DTOs are built, so
        /// all string conversions happen in memory.
        /// </summary>
        public IList<ClienteListDto> GetAllClienteListByEmpresa(EmpresaDto empresa)
        {
            var vista = this.RepositoryFactory
                .GetAll<Cliente>()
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
                }).ToList();
            IList<ClienteListDto> entities = new List<ClienteListDto>();
            ClienteListDto client;
            foreach (var cliente in vista)
            {
                client = new ClienteListDto()
                {
                    Id = cliente.Id,
                    NifCif = cliente.NifCif,
                    Codigo = cliente.Codigo,
                    Nombre = cliente.Nombre,
                    NombreComercial = cliente.NombreComercial,
                    Cuenta = cliente.CuentaCliente == null ? (cliente.CuentaDeudor == null ? String.Empty : cliente.CuentaDeudor.ToString()) : cliente.CuentaCliente.ToString(),
                    Estado = cliente.Estado == null ? String.Empty : cliente.Estado.ToString(),
                    IdentificacionFiscal = cliente.IdentificacionFiscal == null ? String.Empty : cliente.IdentificacionFiscal.ToString(),
                    Pais = cliente.Pais == null ? String.Empty : cliente.Pais.ToString()
                };
                entities.Add(client);
            }
            // Sorting happens after projection, on the DTO Codigo strings, so it follows in-memory
            // string ordering rather than the database's ordering.
            return entities.OrderBy(c => c.Codigo).ToList();
        }

        /// <summary>
        /// A client matches when Busqueda is a substring of Codigo, NifCif, Nombre, NombreComercial
        /// or NombrePersona within the given company. NombrePersona is searched but not returned,
        /// and unlike the full list these results are not sorted.
        /// </summary>
        public IList<ClienteListDto> BuscarClientesListDto(string Busqueda, EmpresaDto empresa)
        {
            var vista = this.RepositoryFactory.GetAll<Cliente>().Where(x => x.Empresa.Id == empresa.Id &&
                                                                                (x.Codigo.Contains(Busqueda) ||
                                                                                x.NifCif.Contains(Busqueda) ||
                                                                                x.Nombre.Contains(Busqueda) ||
                                                                                x.NombreComercial.Contains(Busqueda) ||
                                                                                x.NombrePersona.Contains(Busqueda))).Select(c => new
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
                                                                                }).ToList();
            IList<ClienteListDto> entities = new List<ClienteListDto>();
            ClienteListDto client;
            foreach (var cliente in vista)
            {
                client = new ClienteListDto()
                {
                    Id = cliente.Id,
                    NifCif = cliente.NifCif,
                    Codigo = cliente.Codigo,
                    Nombre = cliente.Nombre,
                    NombreComercial = cliente.NombreComercial,
                    Cuenta = cliente.CuentaCliente == null ? (cliente.CuentaDeudor == null ? String.Empty : cliente.CuentaDeudor.ToString()) : cliente.CuentaCliente.ToString(),
                    Estado = cliente.Estado == null ? String.Empty : cliente.Estado.ToString(),
                    IdentificacionFiscal = cliente.IdentificacionFiscal == null ? String.Empty : cliente.IdentificacionFiscal.ToString(),
                    Pais = cliente.Pais == null ? String.Empty : cliente.Pais.ToString()
                };
                entities.Add(client);
            }
            return entities;
        }

        /// <summary>
        /// Same filter as BuscarClientesListDto, but only Id, NifCif, Codigo and Nombre are
        /// selected and filled. The other ClienteListDto fields stay at their defaults.
        /// </summary>
        public IList<ClienteListDto> BuscarClientesListDtoReducido(string Busqueda, EmpresaDto empresa)
        {
            var vista = this.RepositoryFactory.GetAll<Cliente>().Where(x => x.Empresa.Id == empresa.Id &&
                                                                                (x.Codigo.Contains(Busqueda) ||
                                                                                x.NifCif.Contains(Busqueda) ||
                                                                                x.Nombre.Contains(Busqueda) ||
                                                                                x.NombreComercial.Contains(Busqueda) ||
                                                                                x.NombrePersona.Contains(Busqueda))).Select(c => new
                                                                                {
                                                                                    c.Id,
                                                                                    c.NifCif,
                                                                                    c.Codigo,
                                                                                    c.Nombre
                                                                                }).ToList();
            IList<ClienteListDto> entities = new List<ClienteListDto>();
            ClienteListDto client;
            foreach (var cliente in vista)
            {
                client = new ClienteListDto()
                {
                    Id = cliente.Id,
                    NifCif = cliente.NifCif,
                    Codigo = cliente.Codigo,
                    Nombre = cliente.Nombre
                };
                entities.Add(client);
            }
            return entities;
        }

        /// <summary>
        /// Accepts any TerceroDto. Unlike the list queries, Cuenta uses the account's Descripcion
        /// and Estado uses Nombre rather than ToString, and IdentificacionFiscal and Pais are left
        /// unset. A null input gives null.
        /// </summary>
        public ClienteListDto DtoToListDto(TerceroDto clienteDto)
        {
            if (clienteDto == null)
                return null;

            ClienteListDto dto = new ClienteListDto()
            {
                Id = clienteDto.Id,
                Codigo = clienteDto.Codigo,
                NifCif = clienteDto.NifCif,
                Nombre = clienteDto.Nombre,
                NombreComercial = clienteDto.NombreComercial,
                Cuenta = (clienteDto.CuentaCliente == null) ? (clienteDto.CuentaDeudor == null ? string.Empty : clienteDto.CuentaDeudor.Descripcion) : clienteDto.CuentaCliente.Descripcion,
                Estado = (clienteDto.Estado == null) ? string.Empty : clienteDto.Estado.Nombre
            };

            return dto;
        }

        /// <summary>
        /// Uses the same fixed ids 1 and 61 as NewDto, but passes them to the factory instead of
        /// assigning them after construction.
        /// </summary>
        public ClienteDto NewClienteDto()
        {
            IdentificacionFiscal identification = this.RepositoryFactory.GetById<IdentificacionFiscal>(1);
            Pais pais = this.RepositoryFactory.GetById<Pais>(61);
            ClienteDto dto = ClienteFactory.CreateCliente(identification, pais).ProjectedAs<ClienteDto>(this.TypeAdapter);
            return dto;
        }

        /// <summary>
        /// Returns a projection of a bare factory-built ClienteDatos without any references filled.
        /// </summary>
        public ClienteDatosDto NewDatosCliente()
        {
            return ClienteFactory.CreateClienteDatos().ProjectedAs<ClienteDatosDto>(this.TypeAdapter);
        }

        /// <summary>
        /// A missing id is ignored. Otherwise references are set to null and child collections
        /// cleared, the detached entity is saved, and only then is the row deleted by id.
        /// TipoCliente, almacenes, tariffs, Representante and Idioma are not cleared here.
        /// </summary>
        public override void Delete(int entityId)
        {
            Cliente entity = this.RepositoryFactory.GetById<Cliente>(entityId);
            if (entity == null)
                return;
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
            // SaveOrUpdate persists the detached state first, so the following Delete acts on an
            // entity that no longer holds these references or children.
            this.RepositoryFactory.SaveOrUpdate(entity);
            this.RepositoryFactory.Delete<Cliente>(entityId);
        }
    }
}
