/*
 * Serves the article screens of the billing module. It reads articles and the lookup lists an
 * article form needs, searches articles and suppliers, turns article DTOs back into entities,
 * clones articles and builds a filtered article report. Most reads build a DirectSpecification
 * that limits rows to one Empresa id, fetch the matching entities through RepositoryFactory and
 * project them to DTOs. Saving support comes from overriding EntityFromDto, NewDto, Clone and
 * Validate of the base service. EntityFromDto resolves every reference by id and rebuilds child
 * collections from the DTO. One search is handed to the injected ICalculoStockService, while the
 * reduced search and the report query the repository directly and map rows by hand.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Facturacion;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Validation.Facturacion;
using Ralrolio.Evolution.Facturacion.Application.Dto.Articulos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion
{
    /// <summary>
    /// Specialises the generic base service for Articulo, with ArticuloDto as the edit model and
    /// ArticuloListDto as the grid row. The overrides below replace the base behaviour for
    /// creating, cloning, mapping and validating articles.
    /// </summary>
    public class ArticuloService : BaseService<Articulo, ArticuloDto, ArticuloListDto>, IArticuloService
    {

        /// <summary>
        /// Backing field for CalculoStockService. BuscarArticulosListDto reads it directly, so a
        /// value assigned through the property is the one that search uses.
        /// </summary>
        private ICalculoStockService calculoStockService;


        /// <summary>
        /// Hands the repository, adapter, authorization and duplicate-check dependencies to the
        /// base service and keeps only the stock service for itself.
        /// </summary>
        public ArticuloService(Ralrolio.Core.Domain.IRepositoryFactory repositoryFactory,
            Ralrolio.Core.Domain.ITypeAdapter typeAdapter,
            Ralrolio.Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager,
            Ralrolio.Core.Domain.IEntityDuplicateChecker duplicateChecker, ICalculoStockService calculoStockService)
            :
            base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.CalculoStockService = calculoStockService;
        }
        /// <summary>
        /// The public setter lets the stock service be replaced after construction.
        /// BuscarArticulosListDto needs it to be set before it is called.
        /// </summary>
        public ICalculoStockService CalculoStockService { get => calculoStockService; set => calculoStockService = value; }

        /// <summary>
        /// Builds grid rows for one company. The query selects only the columns the grid shows and
        /// flattens Estado, ABC, Familia, Familia2 and ClaseArticulo to their Descripcion, so whole
        /// entities are not loaded. The loop then copies each anonymous row into an
        /// ArticuloListDto, with Clase landing in ClaseArticulo.
        /// </summary>
        public IList<ArticuloListDto> GetAllArticuloListByEmpresa(EmpresaDto Empresa)
        {
            DirectSpecification<Articulo> especificacion =
                new DirectSpecification<Articulo>(x => x.Empresa.Id == Empresa.Id);
            List<ArticuloListDto> listado = new List<ArticuloListDto>();

            // ToList runs the query once here, and the loop below works only on the loaded rows.
            var items = RepositoryFactory.GetAllMatching(especificacion).Select(
                        c => new
                        {
                            c.Id,
                            c.Codigo,
                            c.Codigo2,
                            c.Codigo3,
                            c.Descripcion,
                            c.EAN,
                            Estado = c.Estado.Descripcion,
                            ABC = c.ABC.Descripcion,
                            Familia = c.Familia.Descripcion,
                            Familia2 = c.Familia2.Descripcion,
                            Clase = c.ClaseArticulo.Descripcion
                        }).ToList();

            foreach (var item in items)
            {
                ArticuloListDto articulo = new ArticuloListDto();
                articulo.Id = item.Id;
                articulo.Codigo = item.Codigo;
                articulo.Codigo2 = item.Codigo2;
                articulo.Codigo3 = item.Codigo3;
                articulo.Descripcion = item.Descripcion;
                articulo.EAN = item.EAN;
                articulo.Estado = item.Estado;
                articulo.ABC = item.ABC;
                articulo.Familia = item.Familia;
                articulo.Familia2 = item.Familia2;
                articulo.ClaseArticulo = item.Clase;
                listado.Add(articulo);
            }

            return listado;
        }

        /// <summary>
        /// Unlike GetAllArticuloListByEmpresa, this loads whole entities and projects them to full
        /// ArticuloDto objects, so it is the heavier of the two.
        /// </summary>
        public IList<ArticuloDto> GetAllArticuloByEmpresa(EmpresaDto Empresa)
        {
            DirectSpecification<Articulo> especificacion =
                new DirectSpecification<Articulo>(x => x.Empresa.Id == Empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacion).ProjectedAsCollection<ArticuloDto>();
        }



        /// <summary>
        /// Article states are shared by all companies, so no company filter is applied.
        /// </summary>
        public IList<EstadoArticuloDto> GetEstados()
        {
            return RepositoryFactory.GetAll<EstadoArticulo>().ProjectedAsCollection<EstadoArticuloDto>();
        }

        /// <summary>
        /// Types, families, second families, classes and containers are filtered by company id. The
        /// nomenclatures, statistical regimes, additional codes and transaction natures further
        /// down are read whole.
        /// </summary>
        public IList<TipoArticuloDto> GetTipos(EmpresaDto empresa)
        {
            DirectSpecification<TipoArticulo> especificacion =
                new DirectSpecification<TipoArticulo>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacion).ProjectedAsCollection<TipoArticuloDto>();
        }

        public IList<FamiliaDto> GetFamilias(EmpresaDto empresa)
        {
            DirectSpecification<Familia> especificacion =
                new DirectSpecification<Familia>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacion).ProjectedAsCollection<FamiliaDto>();
        }

        public IList<Familia2Dto> GetFamilias2(EmpresaDto empresa)
        {
            DirectSpecification<Familia2> especificacion =
                new DirectSpecification<Familia2>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacion).ProjectedAsCollection<Familia2Dto>();
        }

        /// <summary>
        /// Read in full with no company filter, like the other fiscal lookups that follow.
        /// </summary>
        public IList<NomenclaturaCombinadaDto> GetNomenclaturasCombinadas()
        {
            return RepositoryFactory.GetAll<NomenclaturaCombinada>().ProjectedAsCollection<NomenclaturaCombinadaDto>();
        }

        public IList<RegimenEstadisticoDto> GetRegimenesEstadisticos()
        {
            return RepositoryFactory.GetAll<RegimenEstadistico>().ProjectedAsCollection<RegimenEstadisticoDto>();
        }

        public IList<CodigoAdicionalDto> GetCodigosAdicionales()
        {
            return RepositoryFactory.GetAll<CodigoAdicional>().ProjectedAsCollection<CodigoAdicionalDto>();
        }

        public IList<NaturalezaTransaccionDto> GetNaturalezasTransaccion()
        {
            return RepositoryFactory.GetAll<NaturalezaTransaccion>().ProjectedAsCollection<NaturalezaTransaccionDto>();
        }

        /// <summary>
        /// Units of measure without an Empresa are treated as shared. The specification keeps them
        /// alongside the company's own units, so a company with no units of its own still gets the
        /// shared ones.
        /// </summary>
        public IList<UnidadDeMedidaDto> GetUnidadesDeMedida(EmpresaDto empresa)
        {
            var especificacionUnidadMedida = new DirectSpecification<UnidadDeMedida>(
                x => x.Empresa == null || x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacionUnidadMedida).ProjectedAsCollection<UnidadDeMedidaDto>();
        }

        /// <summary>
        /// Assignment types are returned for all companies, unfiltered.
        /// </summary>
        public IList<TipoAsignacionDto> GetTiposAsignacion()
        {
            IQueryable<TipoAsignacion> listado = RepositoryFactory.GetAll<TipoAsignacion>();
            IList<TipoAsignacionDto> listadoDto = listado.ProjectedAsCollection<TipoAsignacionDto>();
            return listadoDto;
        }

        /// <summary>
        /// Only subaccounts (EsSubcuenta) of the given company qualify. The Empresa null test drops
        /// accounts tied to no company before the id comparison.
        /// </summary>
        public IList<CuentaContableEmpresaDto> GetCuentasContables(EmpresaDto Empresa)
        {
            DirectSpecification<CuentaContableEmpresa> espec =
                new DirectSpecification<CuentaContableEmpresa>(x => x.Empresa != null && x.EsSubcuenta && x.Empresa.Id == Empresa.Id);

            IList<CuentaContableEmpresaDto> listado = RepositoryFactory.GetAllMatching(espec)
                .ProjectedAsCollection<CuentaContableEmpresaDto>();

            return listado;
        }

        public IList<EnvaseArticuloDto> GetEnvases(EmpresaDto empresa)
        {
            DirectSpecification<EnvaseArticulo> especificacion =
                new DirectSpecification<EnvaseArticulo>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacion).ProjectedAsCollection<EnvaseArticuloDto>();
        }

        /// <summary>
        /// Suppliers and customers are filtered by company id only. BuscarProveedores adds a text
        /// filter on top of the same company rule.
        /// </summary>
        public IList<ProveedorDto> GetProveedores(EmpresaDto Empresa)
        {
            DirectSpecification<Proveedor> espec =
                new DirectSpecification<Proveedor>(x => x.Empresa.Id == Empresa.Id);

            IList<ProveedorDto> listado = RepositoryFactory.GetAllMatching(espec)
                .ProjectedAsCollection<ProveedorDto>();

            return listado;
        }

        public IList<ClienteDto> GetClientes(EmpresaDto Empresa)
        {
            DirectSpecification<Cliente> espec =
                new DirectSpecification<Cliente>(x => x.Empresa.Id == Empresa.Id);

            IList<ClienteDto> listado = RepositoryFactory.GetAllMatching(espec)
                .ProjectedAsCollection<ClienteDto>();

            return listado;
        }

        /// <summary>
        /// Warehouses, ABC classes and currencies are returned for all companies.
        /// </summary>
        public IList<AlmacenDto> GetAlmacenes()
        {
            return RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Facturacion.Almacen>().ProjectedAsCollection<AlmacenDto>();
        }

        public IList<ABCDto> GetABCs()
        {
            return RepositoryFactory.GetAll<ABC>().ProjectedAsCollection<ABCDto>();
        }

        /// <summary>
        /// Keeps VAT rates whose validity window contains the current moment, with both ends
        /// inclusive. For example, a rate valid from 1 Jan to 31 Dec is returned on 15 Jun, but not
        /// on the following 1 Jan once its FechaHasta has passed.
        /// </summary>
        public IList<IVADto> GetIVA()
        {
            var espec = new DirectSpecification<IVA>(x => x.FechaDesde <= DateTime.Now && x.FechaHasta >= DateTime.Now);

            return RepositoryFactory.GetAllMatching(espec).ProjectedAsCollection<IVADto>();
        }

        /// <summary>
        /// Applies the same current-validity rule as GetIVA, this time to IGIC rates.
        /// </summary>
        public IList<IGICDto> GetIGIC()
        {
            var espec = new DirectSpecification<IGIC>(x => x.FechaDesde <= DateTime.Now && x.FechaHasta >= DateTime.Now);

            return RepositoryFactory.GetAllMatching(espec).ProjectedAsCollection<IGICDto>();
        }

        public IList<ClaseArticuloDto> GetClasesArticulo(EmpresaDto empresa)
        {
            DirectSpecification<ClaseArticulo> especificacion =
                new DirectSpecification<ClaseArticulo>(x => x.Empresa.Id == empresa.Id);

            return RepositoryFactory.GetAllMatching(especificacion).ProjectedAsCollection<ClaseArticuloDto>();
        }

        public IList<MonedaDto> GetMonedas()
        {
            return RepositoryFactory.GetAll<Moneda>().ProjectedAsCollection<MonedaDto>().ToList();
        }

        /// <summary>
        /// The New methods create an empty child entity through its factory and project it to a
        /// DTO, so a client can add a row to a collection. Nothing is persisted here.
        /// </summary>
        public PaqueteArticuloDto NewPaqueteArticulo()
        {
            return PaqueteArticuloFactory.CreatePaqueteArticulo().ProjectedAs<PaqueteArticuloDto>(this.TypeAdapter);
        }

        public NotaDto NewNota()
        {
            return NotaFactory.CreateNota().ProjectedAs<NotaDto>(this.TypeAdapter);
        }

        public TraduccionDto NewTraduccion()
        {
            return TraduccionFactory.CreateTraduccion().ProjectedAs<TraduccionDto>(this.TypeAdapter);
        }

        public PaqueteEnvaseArticuloDto NewPaqueteEnvaseArticulo()
        {
            return PaqueteEnvaseArticuloFactory.CreatePaqueteEnvaseArticulo().ProjectedAs<PaqueteEnvaseArticuloDto>();
        }

        /// <summary>
        /// Free-text article search within one company. When tieneMovimientoStockSalida is false,
        /// every article passes the stock test; when it is true, an article passes only if it
        /// allows negative stock or has Stock above zero. For example, with the flag true, an
        /// article with Stock 0 and PermiteStockNegativo false is excluded, and the same article
        /// with Stock 3 is included. The text must appear in Codigo, Codigo2, Codigo3, Descripcion
        /// or DescripcionAmpliada.
        /// </summary>
        public IList<ArticuloDto> BuscarArticulos(string Busqueda, int empresaId, bool tieneMovimientoStockSalida)
        {
            DirectSpecification<Articulo> espec =
                new DirectSpecification<Articulo>(x => x.Empresa.Id == empresaId && (tieneMovimientoStockSalida == false || x.PermiteStockNegativo == true || x.Stock > 0)
                    && (x.Codigo.Contains(Busqueda) || x.Codigo2.Contains(Busqueda) || x.Codigo3.Contains(Busqueda) || x.Descripcion.Contains(Busqueda) || x.DescripcionAmpliada.Contains(Busqueda)));

            // ToList loads the matches before they are projected with the injected TypeAdapter.
            var articuloesList = RepositoryFactory.GetAllMatching(espec).ToList();
            var listaArticulos = articuloesList ?? new List<Articulo>();

            return listaArticulos.ProjectedAsCollection<ArticuloDto>(TypeAdapter);
        }

        /// <summary>
        /// Hands the search to the stock service and only projects the entities it returns. The
        /// filtering rules for this search live in that service.
        /// </summary>
        public IList<ArticuloListDto> BuscarArticulosListDto(string Busqueda, int empresaId, bool tieneMovimientoStockSalida)
        {
            IList<Articulo> lista = calculoStockService.BuscarArticulosInventariables(Busqueda, empresaId, tieneMovimientoStockSalida);
            return lista.ProjectedAsCollection<ArticuloListDto>(TypeAdapter);
        }

        /// <summary>
        /// Thin wrapper over BuscarArticulosInventariablesReducido that returns its rows unchanged.
        /// </summary>
        public IList<ArticuloListDto> BuscarArticulosListDtoReducido(string Busqueda, int empresaId, bool tieneMovimientoStockSalida)
        {
            IList<ArticuloListDto> lista = BuscarArticulosInventariablesReducido(Busqueda, empresaId, tieneMovimientoStockSalida);
            return lista;
        }

        /// <summary>
        /// Supplier search within one company, where the text may appear in NifCif, Nombre,
        /// NombreComercial or NombrePersona. Results are loaded before they are projected with
        /// TypeAdapter.
        /// </summary>
        public IList<ProveedorDto> BuscarProveedores(string Busqueda, EmpresaDto empresa)
        {
            var espec = new DirectSpecification<Proveedor>(x => x.Empresa.Id == empresa.Id && (x.NifCif.Contains(Busqueda) || x.Nombre.Contains(Busqueda) || x.NombreComercial.Contains(Busqueda) || x.NombrePersona.Contains(Busqueda)));

            IList<ProveedorDto> listado = RepositoryFactory
                .GetAllMatching(espec).ToList()
                .ProjectedAsCollection<ProveedorDto>(TypeAdapter);

            return listado;
        }

        /// <summary>
        /// Uses the same company, stock and text rules as BuscarArticulos and also requires
        /// Inventariable to be true; the two Where calls combine with AND. Only Id, Codigo,
        /// Descripcion and Estado are selected, so other ArticuloListDto fields stay at their
        /// defaults.
        /// </summary>
        public IList<ArticuloListDto> BuscarArticulosInventariablesReducido(string Busqueda, int empresaId, bool tieneMovimientoStockSalida)
        {

            var especiticacion =
                RepositoryFactory.GetAll<Articulo>()
                    .Where(x => x.Empresa.Id == empresaId && (tieneMovimientoStockSalida == false || x.PermiteStockNegativo == true || x.Stock > 0) && x.Inventariable == true)
                    .Where(x => x.Codigo.Contains(Busqueda) || x.Codigo2.Contains(Busqueda) || x.Codigo3.Contains(Busqueda) || x.Descripcion.Contains(Busqueda) || x.DescripcionAmpliada.Contains(Busqueda));

            // Estado is selected as the entity so the loop can test it for null. A missing state
            // becomes an empty string rather than null.
            var items = especiticacion
                             .Select(p => new
                             {
                                 p.Id,
                                 p.Codigo,
                                 p.Descripcion,
                                 p.Estado
                             }).ToList();

            var articulosDtosList = new List<ArticuloListDto>();

            foreach (var articulo in items)
            {
                ArticuloListDto articuloDtoBase = new ArticuloListDto() { Id = articulo.Id, Codigo = articulo.Codigo, Descripcion = articulo.Descripcion, Estado = articulo.Estado == null ? string.Empty : articulo.Estado.Descripcion };

                articulosDtosList.Add(articuloDtoBase);
            }



            return articulosDtosList;
        }

        /// <summary>
        /// Produces an unsaved copy of an article. The source is loaded and projected, a fresh
        /// article is created by the factory for the source's Empresa, and the listed general and
        /// other properties are copied onto it. Anything not listed, such as the Id and the child
        /// collections, keeps the value the new article came with, so the clone is a separate new
        /// article rather than a second reference to the source.
        /// </summary>
        public override ArticuloDto Clone(int entityId)
        {
            var sourceEntity = RepositoryFactory.GetById<Articulo>(entityId);
            var articuloSource = sourceEntity.ProjectedAs<ArticuloDto>(TypeAdapter);
            // Empresa is reloaded from its id because the factory takes an entity, not the DTO.
            var entity = ArticuloFactory.CreateArticulo(RepositoryFactory.GetById<Empresa>(articuloSource.Empresa.Id)).ProjectedAs<ArticuloDto>(TypeAdapter);


            //Propiedades Generales
            entity.Codigo = articuloSource.Codigo;
            entity.Codigo2 = articuloSource.Codigo2;
            entity.Codigo3 = articuloSource.Codigo3;
            entity.Descripcion = articuloSource.Descripcion;
            entity.DescripcionAmpliada = articuloSource.DescripcionAmpliada;
            entity.ABC = articuloSource.ABC;
            entity.ClaseArticulo = articuloSource.ClaseArticulo;
            entity.EAN = articuloSource.EAN;
            entity.Estado = articuloSource.Estado;
            entity.Familia = articuloSource.Familia;
            entity.Familia2 = articuloSource.Familia2;
            // Dates and the last modifying user are copied as they are, so the clone carries the
            // source's audit values until they are overwritten.
            entity.FechaCreacion = articuloSource.FechaCreacion;
            entity.FechaModificacion = articuloSource.FechaModificacion;
            entity.FechaUltimaSalida = articuloSource.FechaUltimaSalida;
            entity.IGIC = articuloSource.IGIC;
            entity.Inventariable = articuloSource.Inventariable;
            entity.IVA = articuloSource.IVA;
            entity.Tipo = articuloSource.Tipo;
            entity.UsuarioModificacion = articuloSource.UsuarioModificacion;


            //Otros
            entity.AlmacenHabitual = articuloSource.AlmacenHabitual;
            entity.Alto = articuloSource.Alto;
            entity.Ancho = articuloSource.Ancho;
            entity.CaducidadDias = articuloSource.CaducidadDias;
            entity.CaducidadInternaDias = articuloSource.CaducidadInternaDias;

            return entity;
        }


        /// <summary>
        /// Turns an edited DTO back into an entity ready for saving. New DTOs get a factory-built
        /// article for their Empresa, while existing ones are reloaded by Id so the changes apply
        /// to the stored article. Scalar values come from CopyPropertyValuesFromDto, and then each
        /// reference is resolved by id. Child collections are cleared and refilled in DTO order, so
        /// any child missing from the DTO is dropped from the article.
        /// </summary>
        public override Articulo EntityFromDto(ArticuloDto dto)
        {
            Articulo entity;


            if (dto.IsNew)
                entity = ArticuloFactory.CreateArticulo(RepositoryFactory.GetById<Empresa>(dto.Empresa.Id));
            else
                entity = RepositoryFactory.GetById<Articulo>(dto.Id);

            //General
            entity = entity.CopyPropertyValuesFromDto(dto, false);

            // References are looked up by Id instead of being taken from the DTO, so the entity
            // points at stored rows. For example, dto.IVA with Id 4 becomes IVA entity 4, while a
            // null dto.IVA sets entity.IVA to null.
            entity.IVA = dto.IVA == null ? null : RepositoryFactory.GetById<IVA>(dto.IVA.Id);
            entity.IGIC = dto.IGIC == null ? null : RepositoryFactory.GetById<IGIC>(dto.IGIC.Id);
            entity.ClaseArticulo = dto.ClaseArticulo == null ? null : RepositoryFactory.GetById<ClaseArticulo>(dto.ClaseArticulo.Id);
            entity.ABC = dto.ABC == null ? null : RepositoryFactory.GetById<ABC>(dto.ABC.Id);
            entity.Tipo = dto.Tipo == null ? null : RepositoryFactory.GetById<TipoArticulo>(dto.Tipo.Id);
            entity.Familia = dto.Familia == null ? null : RepositoryFactory.GetById<Familia>(dto.Familia.Id);
            entity.Familia2 = dto.Familia2 == null ? null : RepositoryFactory.GetById<Familia2>(dto.Familia2.Id);
            entity.Estado = dto.Estado == null ? null : RepositoryFactory.GetById<EstadoArticulo>(dto.Estado.Id);


            //Notas
            entity.Notas.Clear();
            // Each note DTO becomes either a new Nota from the factory or the stored one reloaded
            // by Id. It then takes the DTO's values and resolves its TipoNota. Because of the
            // Clear above, removed notes are simply not added back.
            foreach (var item in dto.Notas)
            {
                var nota = item.IsNew ? NotaFactory.CreateNota() : RepositoryFactory.GetById<Nota>(item.Id);
                nota = nota.CopyPropertyValuesFromDto(item, false);

                nota.Tipo = item.Tipo == null ? null : RepositoryFactory.GetById<TipoNota>(item.Tipo.Id);

                entity.Notas.Add(nota);
            }


            //Traducciones
            entity.Traducciones.Clear();
            // Translations follow the same rebuild pattern as notes, resolving Idioma by id.
            foreach (var item in dto.Traducciones)
            {
                var traducciones = item.IsNew ? TraduccionFactory.CreateTraduccion() : RepositoryFactory.GetById<Traduccion>(item.Id);
                traducciones = traducciones.CopyPropertyValuesFromDto(item, false);

                traducciones.Idioma = item.Idioma == null ? null : RepositoryFactory.GetById<Idioma>(item.Idioma.Id);

                entity.Traducciones.Add(traducciones);
            }


            //Stock
            entity.AlmacenHabitual = dto.AlmacenHabitual == null ? null : RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Facturacion.Almacen>(dto.AlmacenHabitual.Id);
            entity.UnidadDeMedidaAlmacen = dto.UnidadDeMedidaAlmacen == null ? null : RepositoryFactory.GetById<UnidadDeMedida>(dto.UnidadDeMedidaAlmacen.Id);


            entity.ClientePrincipal = dto.ClientePrincipal == null ? null : RepositoryFactory.GetById<Cliente>(dto.ClientePrincipal.Id);
            entity.ClienteExclusivo = dto.ClienteExclusivo == null ? null : RepositoryFactory.GetById<Cliente>(dto.ClienteExclusivo.Id);
            entity.UnidadDeVenta = dto.UnidadDeVenta == null ? null : RepositoryFactory.GetById<UnidadDeMedida>(dto.UnidadDeVenta.Id);


            //Articulos que Sustituye
            entity.SustituyeA.Clear();
            // Both the articles this one replaces and those replacing it are PaqueteArticulo rows.
            // Each row's Articulo is resolved by id, and a null Articulo leaves the row without
            // one.
            foreach (var item in dto.SustituyeA)
            {
                var paquete = item.IsNew ? PaqueteArticuloFactory.CreatePaqueteArticulo() : RepositoryFactory.GetById<PaqueteArticulo>(item.Id);
                paquete = paquete.CopyPropertyValuesFromDto(item, false);

                paquete.Articulo = item.Articulo == null ? null : RepositoryFactory.GetById<Articulo>(item.Articulo.Id);

                entity.SustituyeA.Add(paquete);
            }

            //Articulos que le Sustituyen
            entity.SustituidoPor.Clear();
            // Same rebuild as SustituyeA, applied to the articles that replace this one.
            foreach (var item in dto.SustituidoPor)
            {
                var paquete = item.IsNew ? PaqueteArticuloFactory.CreatePaqueteArticulo() : RepositoryFactory.GetById<PaqueteArticulo>(item.Id);
                paquete = paquete.CopyPropertyValuesFromDto(item, false);

                paquete.Articulo = item.Articulo == null ? null : RepositoryFactory.GetById<Articulo>(item.Articulo.Id);

                entity.SustituidoPor.Add(paquete);
            }


            //Compras
            entity.ProveedorHabitual = dto.ProveedorHabitual == null ? null : RepositoryFactory.GetById<Proveedor>(dto.ProveedorHabitual.Id);
            entity.Divisa = dto.Divisa == null ? null : RepositoryFactory.GetById<Moneda>(dto.Divisa.Id);
            entity.UnidadDeCompra = dto.UnidadDeCompra == null ? null : RepositoryFactory.GetById<UnidadDeMedida>(dto.UnidadDeCompra.Id);


            //Cuentas Contables
            entity.CuentaVentas = dto.CuentaVentas == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaVentas.Id);
            entity.CuentaCompras = dto.CuentaCompras == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaCompras.Id);
            entity.CuentaStock = dto.CuentaStock == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaStock.Id);
            entity.CuentaRappel = dto.CuentaRappel == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaRappel.Id);
            entity.CuentaDevolucion = dto.CuentaDevolucion == null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.CuentaDevolucion.Id);


            //Stock Datos Fiscales
            entity.NomenclaturaCombinada = dto.NomenclaturaCombinada == null ? null : RepositoryFactory.GetById<NomenclaturaCombinada>(dto.NomenclaturaCombinada.Id);
            entity.RegimenEstadistico = dto.RegimenEstadistico == null ? null : RepositoryFactory.GetById<RegimenEstadistico>(dto.RegimenEstadistico.Id);
            entity.NaturalezaTransaccion = dto.NaturalezaTransaccion == null ? null : RepositoryFactory.GetById<NaturalezaTransaccion>(dto.NaturalezaTransaccion.Id);
            entity.CodigoAdicional = dto.CodigoAdicional == null ? null : RepositoryFactory.GetById<CodigoAdicional>(dto.CodigoAdicional.Id);
            entity.TipoAsignacion = dto.TipoAsignacion == null ? null : RepositoryFactory.GetById<TipoAsignacion>(dto.TipoAsignacion.Id);

            //Envases
            entity.Envase = dto.Envase == null ? null : RepositoryFactory.GetById<EnvaseArticulo>(dto.Envase.Id);
            entity.UnidadVolumen = dto.UnidadVolumen == null ? null : RepositoryFactory.GetById<UnidadDeMedida>(dto.UnidadVolumen.Id);
            entity.UnidadesDimensiones = dto.UnidadesDimensiones == null ? null : RepositoryFactory.GetById<UnidadDeMedida>(dto.UnidadesDimensiones.Id);

            entity.Envases.Clear();
            // Container rows take only Envase and Cantidad from the DTO. Envase is dereferenced
            // without a null test, so every container row must carry an Envase.
            foreach (var item in dto.Envases)
            {
                var paquete = item.IsNew ? PaqueteEnvaseArticuloFactory.CreatePaqueteEnvaseArticulo() : RepositoryFactory.GetById<PaqueteEnvaseArticulo>(item.Id);
                paquete.Envase = RepositoryFactory.GetById<EnvaseArticulo>(item.Envase.Id);
                paquete.Cantidad = item.Cantidad;
                entity.Envases.Add(paquete);
            }

            //Kits
            entity.Kits.Clear();
            // Kit rows reuse PaqueteArticulo. As with containers, only the component Articulo and
            // Cantidad come from the DTO, and a kit row with no Articulo keeps a null component.
            foreach (var item in dto.Kits)
            {
                var kit = item.IsNew ? PaqueteArticuloFactory.CreatePaqueteArticulo() : RepositoryFactory.GetById<PaqueteArticulo>(item.Id);

                kit.Articulo = item.Articulo == null ? null : RepositoryFactory.GetById<Articulo>(item.Articulo.Id);
                kit.Cantidad = item.Cantidad;

                entity.Kits.Add(kit);
            }


            // The entity is returned unsaved; nothing in this method persists it.
            return entity;
        }

        /// <summary>
        /// A new article DTO starts from the factory, with the EstadoArticulo whose id is 1 as its
        /// state.
        /// </summary>
        public override ArticuloDto NewDto()
        {
            EstadoArticulo estado = RepositoryFactory.GetById<EstadoArticulo>(1);
            return ArticuloFactory.CreateArticulo(estado).ProjectedAs<ArticuloDto>(TypeAdapter);
        }

        /// <summary>
        /// Runs ArticuloValidation on the entity. A null result counts as invalid, so true is
        /// returned only when the result exists and IsValid is true.
        /// </summary>
        protected override bool Validate(Articulo entity)
        {
            var validation = new ArticuloValidation().Validate(entity);
            return validation != null && validation.IsValid;
        }

        /// <summary>
        /// Converts a full DTO into a grid row without a repository call. A null DTO gives null,
        /// and each missing reference (Estado, ABC, Familia, Familia2, ClaseArticulo) becomes an
        /// empty string, so the row never holds null descriptions.
        /// </summary>
        public ArticuloListDto DtoToListDto(ArticuloDto articuloDto)
        {
            if (articuloDto == null) return null;

            return new ArticuloListDto()
            {
                Id = articuloDto.Id,
                Codigo = articuloDto.Codigo,
                Codigo2 = articuloDto.Codigo2,
                Codigo3 = articuloDto.Codigo3,
                Descripcion = articuloDto.Descripcion,
                EAN = articuloDto.EAN,
                Estado = articuloDto.Estado == null ? string.Empty : articuloDto.Estado.Descripcion,
                ABC = articuloDto.ABC == null ? string.Empty : articuloDto.ABC.Descripcion,
                Familia = articuloDto.Familia == null ? string.Empty : articuloDto.Familia.Descripcion,
                Familia2 = articuloDto.Familia2 == null ? string.Empty : articuloDto.Familia2.Descripcion,
                ClaseArticulo = articuloDto.ClaseArticulo == null ? string.Empty : articuloDto.ClaseArticulo.Descripcion

            };
        }

        /// <summary>
        /// Builds the article report for one company by collecting candidate sets and then
        /// filtering the company's articles in memory. The optional filters for type, family,
        /// class, warehouse, article and supplier are ignored when null, but the date range is
        /// always applied through stock movements. Each article that survives becomes one
        /// ArticuloListadoDto, with related entities formatted as code and description.
        /// </summary>
        public IList<ArticuloListadoDto> GetListadoArticulos(EmpresaDto empresa, TipoArticuloDto tipoArticulo, FamiliaDto familia, ClaseArticuloDto claseArticulo, AlmacenDto almacen,
            ArticuloDto articulo, ProveedorDto proveedor, DateTime fechaUltimoMovimientoDesde, DateTime fechaUltimoMovimientoHasta)
        {
            // Holds the articles found in the chosen warehouse through its PaquetesArticulos. It
            // stays empty and unused when almacen is null.
            IList<Articulo> articulosSegunAlmacen = new List<Articulo>();
            if (almacen != null)
            {
                var especificacionAlmacen = new DirectSpecification<Ralrolio.Evolution.Domain.Entities.Facturacion.Almacen>(x => x.Id == almacen.Id);
                // The Select yields one article sequence per matched warehouse, and the nested
                // loops flatten those sequences into one list.
                var arAlmacenes = RepositoryFactory.GetAllMatching(especificacionAlmacen).ToList().Select(a => a.PaquetesArticulos.Select(x => x.Articulo));
                foreach (var arAlmacen in arAlmacenes)
                {
                    foreach (var item in arAlmacen)
                    {
                        articulosSegunAlmacen.Add(item);
                    }

                }
            }

            // Selects the company's stock movements dated within the range, with both ends
            // inclusive and undated movements skipped. For example, a range from 1 Mar to 31 Mar
            // 00:00 includes a movement at 31 Mar 00:00 but not a later one that day.
            var especificacionMovimientoStock = new DirectSpecification<MovimientoStock>(
                                m => m.Empresa.Id == empresa.Id && m.Fecha.HasValue && fechaUltimoMovimientoDesde <= m.Fecha && fechaUltimoMovimientoHasta >= m.Fecha);

            // The list can hold the same article many times, once per movement, and Contains below
            // only asks whether it appears. ToList never returns null, so an article with no
            // movement in the range is left out of the report.
            var articulosSegunMovimientoStock = RepositoryFactory.GetAllMatching(especificacionMovimientoStock).Select(m => m.Articulo).ToList();


            // Holds the articles on purchase-order lines of the chosen supplier, and is filled
            // only when proveedor is given.
            IList<Articulo> articulosSegunProveedor = new List<Articulo>();
            if (proveedor != null)
            {
                var especificacionPedido = new DirectSpecification<PedidoCompra>(x => x.Empresa.Id == empresa.Id);
                var pedidos = RepositoryFactory.GetAllMatching(especificacionPedido).ToList();

                // Orders without a supplier map to -1, so they match only a supplier whose Id is
                // -1.
                var ar = pedidos.Where(p => proveedor == null || proveedor.Id == (p.Proveedor == null ? -1 : p.Proveedor.Id)).Select(p => p.Lineas.Select(l => l.Articulo));
                foreach (var item in ar)
                {
                    foreach (var item2 in item)
                    {
                        articulosSegunProveedor.Add(item2);
                    }
                }
            }


            // All company articles are loaded first and the Where runs in memory, so the Contains
            // checks compare loaded Articulo objects by their equality. Each null filter argument
            // turns its clause off. A filter that is set compares ids, and a missing reference on
            // the article maps to -1 so it does not match.
            var especificacionArticulo = new DirectSpecification<Articulo>(a => a.Empresa.Id == empresa.Id);
            var articulos = RepositoryFactory.GetAllMatching(especificacionArticulo).ToList().Where(a => (articulo == null || articulo.Id == a.Id)
                                                                     && (tipoArticulo == null || tipoArticulo.Id == (a.Tipo == null ? -1 : a.Tipo.Id))
                                                                     && (claseArticulo == null || claseArticulo.Id == (a.ClaseArticulo == null ? -1 : a.ClaseArticulo.Id))
                                                                     && (familia == null || familia.Id == (a.Familia == null ? -1 : a.Familia.Id))
                                                                     && (almacen == null || articulosSegunAlmacen.Contains(a))
                                                                     && (articulosSegunMovimientoStock == null || articulosSegunMovimientoStock.Contains(a))
                                                                     && (proveedor == null || articulosSegunProveedor.Contains(a)));

            // Flattens each article for the report. Null text fields become empty strings, and
            // related entities become code and description joined by " - ". For example, a Familia
            // with Codigo F1 and Descripcion Bebidas gives "F1 - Bebidas", while a missing
            // relation gives an empty string.
            var articulosDto = articulos.Select(c => new
            {
                Codigo = c.Codigo != null ? c.Codigo : String.Empty,
                Descripcion = c.Descripcion != null ? c.Descripcion : String.Empty,
                EAN = c.EAN != null ? c.EAN : String.Empty,
                TipoArticulo = c.Tipo != null ? String.Format("{0} - {1}", c.Tipo.Codigo, c.Tipo.Descripcion) : String.Empty,
                EstadoArticulo = c.Estado != null ? String.Format("{0} - {1}", c.Estado.Codigo, c.Estado.Descripcion) : String.Empty,
                Familia = c.Familia != null ? String.Format("{0} - {1}", c.Familia.Codigo, c.Familia.Descripcion) : String.Empty,
                Familia2 = c.Familia2 != null ? String.Format("{0} - {1}", c.Familia2.Codigo, c.Familia2.Descripcion) : String.Empty,
                ClaseArticulo = c.ClaseArticulo != null ? String.Format("{0} - {1}", c.ClaseArticulo.Codigo, c.ClaseArticulo.Descripcion) : String.Empty,
                c.PermiteStockNegativo,
                c.Stock,
                c.PrecioMedioPonderado
            }).ToList();

            // Copies the anonymous rows into ArticuloListadoDto objects, keeping the order in
            // which the filtered articles were loaded.
            var resultado = new List<ArticuloListadoDto>();
            if (articulosDto != null)
            {
                foreach (var articuloDto in articulosDto)
                {
                    if (articuloDto != null)
                    {
                        var articuloListadoDto = new ArticuloListadoDto();
                        articuloListadoDto.Codigo = articuloDto.Codigo;
                        articuloListadoDto.Descripcion = articuloDto.Descripcion;
                        articuloListadoDto.EAN = articuloDto.EAN;
                        articuloListadoDto.TipoArticulo = articuloDto.TipoArticulo;
                        articuloListadoDto.EstadoArticulo = articuloDto.EstadoArticulo;
                        articuloListadoDto.Familia = articuloDto.Familia;
                        articuloListadoDto.Familia2 = articuloDto.Familia2;
                        articuloListadoDto.ClaseArticulo = articuloDto.ClaseArticulo;
                        articuloListadoDto.PermiteStockNegativo = articuloDto.PermiteStockNegativo;
                        articuloListadoDto.Stock = articuloDto.Stock;
                        articuloListadoDto.PrecioMedioPonderado = articuloDto.PrecioMedioPonderado;

                        resultado.Add(articuloListadoDto);
                    }
                }
            }

            return resultado;
        }


    }
}
