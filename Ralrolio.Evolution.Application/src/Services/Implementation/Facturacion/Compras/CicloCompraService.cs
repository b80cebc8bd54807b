/*
 * Serves as the shared base for purchase-cycle document services, and concrete subclasses supply
 * the company-specific lookups left abstract here. It reads reference lists and defaults through
 * the repository factory and projects entities to DTOs with the type adapter. CalculatePie turns a
 * document's lines into footer totals grouped by IVA rate and by retention rate.
 * EntityCicloCompraFromDto copies an edited DTO onto an entity, rebuilds its notes and lines, and
 * then recalculates the footer from those DTO lines, so the stored totals follow the lines.
 * DeleteReferencias detaches references and deletes child rows before a document is removed.
 * CopiarCicloCompra clones a document so that the copy shares references but owns new notes and
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Compras;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Compras
{
    /// <summary>
    /// Generic over the concrete purchase entity and its detail and list DTOs; the new()
    /// constraints let the base service create those DTOs itself.
    /// </summary>
    public abstract class CicloCompraService<tEntity, tDto, tListDto> : BaseService<tEntity, tDto, tListDto>, ICicloCompraService<tDto, tListDto>
        where tEntity : CicloCompra
        where tDto : CicloCompraDto, new()
        where tListDto : CicloCompraListDto, new()
    {
        /// <summary>
        /// Set once by the constructor and exposed through the CalculoStockService property, whose
        /// setter lets the stock calculator be swapped after construction.
        /// </summary>
        private ICalculoStockService calculoStockService;

        /////////////
        #region Constructor
        /////////////////////////

        public CicloCompraService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, ICalculoStockService calculoStockService)

#pragma warning disable CS0168
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
#pragma warning restore CS0168
        {
            // Assigned through the property setter, so any behaviour added to that setter also
            // runs at construction.
            CalculoStockService = calculoStockService;
        }

        /////////////////////////
        #endregion
        /////////////

        public ICalculoStockService CalculoStockService
        {
            get { return calculoStockService; }
            set { calculoStockService = value; }
        }

        /////////////
        #region IMPLEMENTACIÓN ICicloCompraService
        /////////////////////////

        #region Creacion de instancias

        /// <summary>
        /// Here is the magic to get an initialized <see cref="NotaDto"/> object.
        /// The reason for this magic is to use the factory methods to initialize
        /// <see cref="NotaDto"/>.
        /// There is an alternative where the logic is only applied in the DTO classes.
        /// </summary>
        /// <returns></returns>
        public NotaDto NewNota()
        {
            // Projecting a factory-built entity means the defaults the factory sets also appear in
            // the returned DTO.
            return NotaFactory.CreateNota().ProjectedAs<NotaDto>(TypeAdapter);

        }

        /// <summary>
        /// Here is the magic to get an initialized <see cref="LineaCicloCompraDto"/> object.
        /// The reason for this magic is to use the factory methods to initialize
        /// <see cref="LineaCicloCompraDto"/>.
        /// There is an alternative where the logic is only applied in the DTO classes.
        /// </summary>
        /// <returns></returns>
        public LineaCicloCompraDto NewLineaCicloCompra()
        {
            // The line is never saved here; it only seeds a DTO with the defaults set by
            // LineaCicloCompraFactory.
            LineaCicloCompra LineaCicloCompra = LineaCicloCompraFactory.CreateLineaCicloCompra();
            return LineaCicloCompra.ProjectedAs<LineaCicloCompraDto>(TypeAdapter);
        }


        #endregion

        #region Maestros

        /// <summary>
        /// Each concrete purchase service decides the default currency for a company.
        /// </summary>
        public abstract MonedaDto GetMonedaPorDefecto(EmpresaDto empresa);

        /// <summary>
        /// Subclasses compute the next document code within the given company and serie.
        /// </summary>
        public abstract int GetNextCodigo(EmpresaDto empresa, SerieComercialDto serie);

        /// <summary>
        /// Subclasses supply the status values that apply to their document type.
        /// </summary>
        public abstract IList<EstadoCicloCompraDto> GetEstados();

        public ProveedorDatosDto GetDatosProveedor(ProveedorDto proveedor)
        {
            // Only the Datos of the provider matching the Id is selected, and the result is null
            // when no provider row matches or its Datos is null.
            ProveedorDatos ProveedorDatos = RepositoryFactory.GetAllMatching<Domain.Entities.Maestros.Proveedor>(new DirectSpecification<Domain.Entities.Maestros.Proveedor>(x => x.Id == proveedor.Id))
                .Select(c => c.Datos).FirstOrDefault();
            return ProveedorDatos == null ? null : ProveedorDatos.ProjectedAs<ProveedorDatosDto>(TypeAdapter);
        }

        public IList<DomicilioTerceroDto> GetDireccionesProveedor(ProveedorDto proveedor)
        {
            // A null provider gives an empty list rather than null, and so does a provider with no
            // Domicilios, so callers can bind the result directly.
            if (proveedor == null) return new List<DomicilioTerceroDto>();
            var Domicilios =
                RepositoryFactory.GetAllMatching<Domain.Entities.Maestros.Proveedor>(new DirectSpecification<Domain.Entities.Maestros.Proveedor>(x => x.Id == proveedor.Id)).Select(x => x.Domicilios).FirstOrDefault();
            return Domicilios == null
                             ? new List<DomicilioTerceroDto>()
                             : Domicilios.ProjectedAsCollection<Domain.Entities.Clientes.DomicilioTercero, DomicilioTerceroDto>(TypeAdapter);
        }
        /// <summary>
        /// Se retornará la Serie Comercial a definir por Defecto en el Ciclo de Compra en orden de preferencia: 
        /// 1º La precedente para el Proveedor pasado como parámetro
        /// 2º La única de la Empresa indicada o, si hubiera más de una, la Predeterminada
        /// 3º La precedente para la Empresa indicada en parámetros
        /// </summary>
        /// <param name="proveedor"></param>
        /// <param name="empresa"></param>
        /// <returns></returns>
        public SerieComercialDto GetSerieComercialByDefault(ProveedorDto proveedor, EmpresaDto empresa)
        {
            SerieComercialDto SerieDefault = null;
            //Si el proveedor no es nulo se recupera la precedente, siempre que lo hubiera
            if (proveedor != null)
            {
                // The ordering by descending Id makes the first row the most recently created
                // purchase document of this provider that has a serie.
                var Ventas = RepositoryFactory.GetAllMatching<CicloCompra>(
                    new DirectSpecification<CicloCompra>(x => x.Proveedor.Id == proveedor.Id
                                                              && x.SerieComercial != null)).OrderByDescending(x => x.Id);
                // Count() enumerates the ordered sequence once to detect the empty case, and then
                // the first row's serie is projected; with no prior documents the result stays
                // null and the next step runs.
                SerieDefault = Ventas.Count() == 0
                                    ? null
                                    : Ventas.Select(x => x.SerieComercial).
                                          FirstOrDefault().ProjectedAs<SerieComercialDto>(TypeAdapter);
            }

            // This step runs only when the provider lookup gave nothing. For example, a company
            // with three series where one is Predeterminada gets that one, while with three series
            // and none marked it stays null and falls through to the last step.
            if (SerieDefault == null && empresa != null)
            {
                var Series = GetSeriesComerciales(empresa);
                // A single serie is taken whatever its Predeterminada flag says, and a null or
                // empty list leaves SerieDefault null.
                if (Series != null && Series.Count == 1)
                    SerieDefault = Series.FirstOrDefault();
                else if (Series != null && Series.Count > 0)
                    SerieDefault = Series.Where(x => x.Predeterminada).FirstOrDefault();
            }

            // The last fallback is the newest purchase document of the company that has a serie,
            // and null is returned when even this finds none.
            if (SerieDefault == null && empresa != null)
            {
                var Ventas = RepositoryFactory.GetAllMatching<CicloCompra>(
                    new DirectSpecification<CicloCompra>(x => x.Empresa.Id == empresa.Id
                                                              && x.SerieComercial != null)).OrderByDescending(x => x.Id);
                SerieDefault = Ventas.Count() == 0
                                    ? null
                                    : Ventas.Select(x => x.SerieComercial).
                                          FirstOrDefault().ProjectedAs<SerieComercialDto>(TypeAdapter);
            }

            return SerieDefault;
        }

        /// <summary>
        /// Its result drives the second step of GetSerieComercialByDefault, where null or empty
        /// lists are tolerated.
        /// </summary>
        public abstract IList<SerieComercialDto> GetSeriesComerciales(EmpresaDto empresa);

        /// <summary>
        /// Subclasses list the note types available to the company.
        /// </summary>
        public abstract IList<TipoNotaDto> GetTiposNota(EmpresaDto empresa);

        public double UltimoPrecioArticuloEnAlbaran(ArticuloDto articulo)
        {
            // Matches every AlbaranComercial that has at least one line for the article, ordered
            // so the most recently modified one comes first.
            var Albaranes =
                RepositoryFactory.GetAllMatching<AlbaranComercial>(
                    new DirectSpecification<AlbaranComercial>(
                        c => c.Lineas.Count(l => l.Articulo.Id == articulo.Id) > 0)).OrderByDescending(
                            c => c.FechaUltimaModificacion);
            // With no delivery note containing the article, the article's own price in the company
            // currency is the fallback.
            if (Albaranes.Count() == 0) return articulo.PrecioEnMonedaPropia;
            else
            {
                // Only the first line for the article in the newest note counts; if that note
                // repeats the article on several lines, the price of the first of them is
                // returned.
                return
                    Albaranes.FirstOrDefault().Lineas.Where(l => l.Articulo.Id == articulo.Id).FirstOrDefault().Precio;

            }
        }




        public string GetNombrePoblacion(int? poblacionId)
        {
            // A missing id gives an empty string; otherwise the town is loaded by primary key and
            // its Nombre returned.
            return poblacionId.HasValue ? RepositoryFactory.GetById<Poblacion>(poblacionId.Value).Nombre : string.Empty;
        }

        public IList<ArticuloDto> GetArticulos(EmpresaDto empresa)
        {
            // Limits the articles to those owned by the given company; the same company filter is
            // used for providers, warehouses and representatives below.
            var Articulos = RepositoryFactory.GetAllMatching<Articulo>(
                new DirectSpecification<Articulo>(x => x.Empresa.Id == empresa.Id));
            return Articulos.ProjectedAsCollection<Articulo, ArticuloDto>();
        }

        public IList<ProveedorDto> GetProveedores(EmpresaDto empresa)
        {
            var Proveedor = RepositoryFactory.GetAllMatching<Domain.Entities.Maestros.Proveedor>(
                new DirectSpecification<Domain.Entities.Maestros.Proveedor>(x => x.Empresa.Id == empresa.Id));
            return Proveedor.ProjectedAsCollection<Domain.Entities.Maestros.Proveedor, ProveedorDto>();
        }

        public IList<AlmacenDto> GetAlmacenes(EmpresaDto empresa)
        {
            var almacenes = RepositoryFactory.GetAllMatching<Almacen>(
                new DirectSpecification<Almacen>(x => x.Empresa.Id == empresa.Id));
            return almacenes.ProjectedAsCollection<Almacen, AlmacenDto>();
        }

        public IList<RepresentanteComercialDto> GetRepresentantes(EmpresaDto empresa)
        {
            var representantescomerciales =
                RepositoryFactory.GetAllMatching<RepresentanteComercial>(
                    new DirectSpecification<RepresentanteComercial>(x => x.Empresa.Id == empresa.Id));
            return representantescomerciales.ProjectedAsCollection<RepresentanteComercial, RepresentanteComercialDto>();
        }

        public IList<MonedaDto> GetMonedas()
        {
            // Currencies, payment methods, document types, carriers, portes and shipping routes
            // are global lists with no company filter.
            return RepositoryFactory.GetAll<Moneda>().ProjectedAsCollection<Moneda, MonedaDto>();
        }

        

        

        public IList<FormaPagoTerceroDto> GetFormasPago()
        {
            return
                RepositoryFactory.GetAll<FormaPagoTercero>().ProjectedAsCollection<FormaPagoTercero, FormaPagoTerceroDto>();
        }

        public IList<TipoDocumentoDto> GetTiposDocumento()
        {
            return
                RepositoryFactory.GetAll<TipoDocumento>().ProjectedAsCollection<TipoDocumento, TipoDocumentoDto>();
        }



        public IList<AgenciaTransporteDto> GetAgenciasTransporte()
        {
            return
                RepositoryFactory.GetAll<AgenciaTransporte>().
                    ProjectedAsCollection<AgenciaTransporte, AgenciaTransporteDto>();
        }



        public IList<PorteDto> GetPortes()
        {
            return RepositoryFactory.GetAll<Porte>().ProjectedAsCollection<Porte, PorteDto>();
        }

        public IList<ViaEnvioDto> GetViasEnvio()
        {
            return RepositoryFactory.GetAll<ViaEnvio>().ProjectedAsCollection<ViaEnvio, ViaEnvioDto>();
        }

        #endregion

        #region Otros

        /// <summary>
        /// Obtener los tipos de operación de IVA vigentes.
        /// </summary>
        /// <returns>Listado de tipos de operación IVA para las compras</returns>
        public IList<TipoOperacionCompraIVADto> GetTiposOperacionIVA()
        {
            // The whole table is loaded into a list before projection, so every row of
            // TipoOperacionCompraIVA is returned to the caller.
            IList<TipoOperacionCompraIVA> ListFiltered = RepositoryFactory.GetAll<TipoOperacionCompraIVA>().ToList();

            return ListFiltered.ProjectedAsCollection<TipoOperacionCompraIVA, TipoOperacionCompraIVADto>();
        }


        /// <summary>
        /// Permite obtener el PieCicloOPF a partir de las líneas de la compra
        /// </summary>
        /// <param name="Dto">CicloCompraDto con la compra y las líneas de la misma.</param>
        /// <returns></returns>
        public PieCicloOPFDto CalculatePie(CicloCompraDto Dto)
        {
            // Builds the footer only from the DTO's lines and percentages; nothing is read from
            // the repository.
            PieCicloOPFDto PieCicloOPFDto = PieCicloOPFFactory.CreatePieCicloOPF().ProjectedAs<PieCicloOPFDto>(TypeAdapter);
            // Groups by exact double equality of IVAUsado, so each distinct rate yields one footer
            // line; for example lines at 21, 21 and 10 give two footer lines.
            IList<double> TiposIVAUsados = Dto.Lineas.Select(c => c.IVAUsado).Distinct().ToList();
            foreach (double currentIVA in TiposIVAUsados)
            {
                PieLineaImporteDto Pie = PieLineaImporteFactory.CreatePieLineaImporte().ProjectedAs<PieLineaImporteDto>();
                Pie.IVA = currentIVA;
                // The prompt-payment percentage is copied onto every IVA footer line.
                Pie.DtoProntoPago = (double)Dto.PorcDescPPago;
                // Compounds the two commercial discounts, the article discount and the rappel into
                // one equivalent percentage. With 10 and 5 and the others at 0 it gives 100 - 0.90
                // * 0.95 * 100 = 14.5, not 15.
                Pie.DtosComerciales =
                         100 -
                         (((100 - ((double)Dto.PorcDescCial1)) / 100) *
                          (100 - ((double)Dto.PorcDescCial2)) / 100) * ((100 - ((double)Dto.PorcDescArticulo)) / 100) * ((100 - ((double)Dto.PorcRappel)) / 100) * 100;
                // Picks the lines of this rate again with the same exact comparison used to build
                // the distinct list.
                List<LineaCicloCompraDto> ListLineas =
                    Dto.Lineas.Where(c => c.IVAUsado == currentIVA).ToList();
                // Importe and RecargoEquivalencia accumulate onto whatever values the
                // factory-created footer line starts with.
                Pie.Importe = Pie.Importe + ListLineas.Sum(c => c.Importe);
                Pie.RecargoEquivalencia = Pie.RecargoEquivalencia + ListLineas.Sum(c => c.RecargoEquivalencia);
                foreach (LineaCicloCompraDto currentLinea in ListLineas)
                {
                    // Prompt payment is added to the compounded commercial percentage rather than
                    // compounded with it. A line of 200 with 2 and 14.5 adds 200 * 16.5 / 100 = 33
                    // to the discount.
                    Pie.Descuento = Pie.Descuento + ((currentLinea.Importe * Pie.DtoProntoPago + currentLinea.Importe * Pie.DtosComerciales) / 100);
                    Pie.CuotaRecargoEquivalencia = Pie.CuotaRecargoEquivalencia + (currentLinea.Importe * currentLinea.RecargoEquivalencia) / 100;
                }
                // Rounds only after subtracting the whole group's discount. Following the earlier
                // example, an importe of 200 with a discount of 33 gives a base of 167.00.
                Pie.BaseImponible = Math.Round(Pie.Importe - Pie.Descuento, 2);
                // Cuota is calculated from the already rounded base; at 21 percent, 167.00 gives
                // 35.07.
                Pie.CuotaIVA = Math.Round((Pie.BaseImponible * Pie.IVA) / 100, 2);
                // The group total is base plus IVA cuota; CuotaRecargoEquivalencia stays on the
                // footer line and is not part of Total or TotalPie.
                Pie.Total = Pie.Total + Pie.BaseImponible + Pie.CuotaIVA;
                PieCicloOPFDto.TotalPie = PieCicloOPFDto.TotalPie + Pie.Total;
                PieCicloOPFDto.PieImporte.Add(Pie);


            }

            // Only lines flagged TieneRetenciones take part, grouped by the exact retention rate.
            IList<double> RetencionesUsadas =
                Dto.Lineas.Where(c => c.TieneRetenciones).Select(c => c.Retenciones).Distinct().ToList();
            foreach (double currentRetencion in RetencionesUsadas)
            {
                PieLineaRetencionDto PieRetencion = PieLineaRetencionFactory.CreatePieLineaRetencion().ProjectedAs<PieLineaRetencionDto>();
                PieRetencion.Retencion = currentRetencion;
                var ListLineas = Dto.Lineas.Where(c => c.TieneRetenciones && c.Retenciones == currentRetencion).ToList();
                // The retention base is the sum of the line amounts before any footer discount.
                // For example, lines of 100 and 50 at 15 percent give a base of 150.
                PieRetencion.BaseRetencion = Math.Round(ListLineas.Sum(c => c.Importe), 2);
                // Continuing the example, 150 * 15 / 100 = 22.5; this amount is not rounded here.
                PieRetencion.ImporteRetencion = PieRetencion.ImporteRetencion + (PieRetencion.BaseRetencion * PieRetencion.Retencion) / 100;
                // Retentions are subtracted from the running total after all IVA groups have been
                // added.
                PieCicloOPFDto.TotalPie = PieCicloOPFDto.TotalPie - PieRetencion.ImporteRetencion;
                PieCicloOPFDto.PieRetencion.Add(PieRetencion);
            }

            // TotalPie is rounded once at the end, so the unrounded retentions only affect the
            // final two decimals.
            PieCicloOPFDto.TotalPie = Math.Round(PieCicloOPFDto.TotalPie, 2);
            return PieCicloOPFDto;
        }
        #endregion

        #endregion

        #region Conversiones dto-entity y otros

        /// <summary>
        /// Converts a decimal through its string form.
        /// </summary>
        private double ToDouble(decimal d)
        {
            return Double.Parse(d.ToString());
        }

        /// <summary>
        /// Replicate values from data transfer object to entity for a specific Ciclo
        /// The replication consider also relations with entities that are not aggregates
        /// This method will not take care to insert new entities for not aggregates things
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dto"></param>
        /// <returns></returns>
        protected CicloCompra EntityCicloCompraFromDto(CicloCompra entity, CicloCompraDto dto)
        {
            // Scalar values are copied first; the references that follow are then resolved by
            // property name through CopyReference.
            entity = entity.CopyPropertyValuesFromDto(dto, false);
            entity.Empresa = CopyReference<CicloCompra, CicloCompraDto, Empresa>(entity, dto, "Empresa");
            entity.SerieComercial = CopyReference<CicloCompra, CicloCompraDto, SerieComercial>(entity, dto, "SerieComercial");
            entity.Proveedor = CopyReference<CicloCompra, CicloCompraDto, Domain.Entities.Maestros.Proveedor>(entity, dto, "Proveedor");
            entity.AgenciaTransporte = CopyReference<CicloCompra, CicloCompraDto, AgenciaTransporte>(entity, dto, "AgenciaTransporte");
            entity.Porte = CopyReference<CicloCompra, CicloCompraDto, Porte>(entity, dto, "Porte");
            entity.ViaEnvio = CopyReference<CicloCompra, CicloCompraDto, ViaEnvio>(entity, dto, "ViaEnvio");
            // PorcIVA is a reference to a TipoOperacionCompraIVA entity, not a numeric percentage.
            entity.PorcIVA = CopyReference<CicloCompra, CicloCompraDto, TipoOperacionCompraIVA>(entity, dto, "PorcIVA");
            entity.Moneda = CopyReference<CicloCompra, CicloCompraDto, Moneda>(entity, dto, "Moneda");
            entity.FormaPago = CopyReference<CicloCompra, CicloCompraDto, FormaPagoTercero>(entity, dto, "FormaPago");
            entity.Idioma = CopyReference<CicloCompra, CicloCompraDto, Idioma>(entity, dto, "Idioma");
            entity.TipoEfecto = CopyReference<CicloCompra, CicloCompraDto, TipoDocumento>(entity, dto, "TipoEfecto");
            entity.ViaEnvio = CopyReference<CicloCompra, CicloCompraDto, ViaEnvio>(entity, dto, "ViaEnvio");
            entity.DomicilioOrigen = CopyReference<CicloCompra, CicloCompraDto, DomicilioTercero>(entity, dto, "DomicilioOrigen");
            entity.AlmacenDestino = CopyReference<CicloCompra, CicloCompraDto, Almacen>(entity, dto, "AlmacenDestino");

            #region Notas
            // Clearing and rebuilding the collection makes the entity's notes match the DTO
            // exactly, so notes missing from the DTO are dropped from the collection.
            entity.Notas.Clear();
            foreach (var notaDto in dto.Notas)
            {
                var NotaDto = notaDto;
                // New notes come from the factory, while existing ones are reloaded by Id so the
                // edited content is written onto the persisted row.
                var Nota = NotaDto.IsNew ? NotaFactory.CreateNota() : RepositoryFactory.GetById<Nota>(NotaDto.Id);
                Nota.Tipo = CopyReference<Nota, NotaDto, TipoNota>(Nota, NotaDto, "Tipo");
                Nota.Contenido = NotaDto.Contenido;
                entity.Notas.Add(Nota);
            }
            #endregion

            #region Lineas
            // Lines are rebuilt the same way as notes, and each existing line is reloaded by Id
            // before its DTO values are copied over it.
            entity.Lineas.Clear();
            foreach (var LineaCicloCompraDto in dto.Lineas)
            {
                var LineaCicloCompra = LineaCicloCompraDto.IsNew ? LineaCicloCompraFactory.CreateLineaCicloCompra() : RepositoryFactory.GetById<LineaCicloCompra>(LineaCicloCompraDto.Id);
                LineaCicloCompra = LineaCicloCompra.CopyPropertyValuesFromDto(LineaCicloCompraDto, false);
                LineaCicloCompra.Articulo = CopyReference<LineaCicloCompra, LineaCicloCompraDto, Articulo>(LineaCicloCompra, LineaCicloCompraDto, "Articulo");
                LineaCicloCompra.IVA = CopyReference<LineaCicloCompra, LineaCicloCompraDto, IVA>(LineaCicloCompra, LineaCicloCompraDto, "IVA");
                LineaCicloCompra.IGIC = CopyReference<LineaCicloCompra, LineaCicloCompraDto, IGIC>(LineaCicloCompra, LineaCicloCompraDto, "IGIC");
                LineaCicloCompra.Almacen = CopyReference<LineaCicloCompra, LineaCicloCompraDto, Almacen>(LineaCicloCompra, LineaCicloCompraDto, "Almacen");
                LineaCicloCompra.Representante1 = CopyReference<LineaCicloCompra, LineaCicloCompraDto, RepresentanteComercial>(LineaCicloCompra, LineaCicloCompraDto, "Representante1");
                LineaCicloCompra.Representante2 = CopyReference<LineaCicloCompra, LineaCicloCompraDto, RepresentanteComercial>(LineaCicloCompra, LineaCicloCompraDto, "Representante2");
                LineaCicloCompra.Representante3 = CopyReference<LineaCicloCompra, LineaCicloCompraDto, RepresentanteComercial>(LineaCicloCompra, LineaCicloCompraDto, "Representante3");
                // CopyReference resolves the specific IVA or IGIC operation type, which is then
                // cast to TipoOperacionVenta for the assignment.
                LineaCicloCompra.TipoOperacionVentaIVA = (TipoOperacionVenta)CopyReference<LineaCicloCompra, LineaCicloCompraDto, TipoOperacionVentaIVA>(LineaCicloCompra, LineaCicloCompraDto, "TipoOperacionVentaIVA");
                LineaCicloCompra.TipoOperacionVentaIGIC = (TipoOperacionVenta)CopyReference<LineaCicloCompra, LineaCicloCompraDto, TipoOperacionVentaIGIC>(LineaCicloCompra, LineaCicloCompraDto, "TipoOperacionVentaIGIC");
                #region Notas
                LineaCicloCompra.Notas.Clear();
                foreach (var notaDto in LineaCicloCompraDto.Notas)
                {
                    var NotaDto = notaDto;
                    var Nota = NotaDto.IsNew ? NotaFactory.CreateNota() : RepositoryFactory.GetById<Nota>(NotaDto.Id);
                    Nota.Tipo = CopyReference<Nota, NotaDto, TipoNota>(Nota, NotaDto, "Tipo");
                    Nota.Contenido = NotaDto.Contenido;
                    LineaCicloCompra.Notas.Add(Nota);
                }
                #endregion
                entity.Lineas.Add(LineaCicloCompra);
            }
            #endregion
            // The DTO's footer is overwritten by a fresh calculation from its own lines, so any
            // footer values sent by the caller are ignored and the caller's DTO is changed too.
            dto.Pie = CalculatePie(dto);
            // Each save replaces the entity's footer with a new one built from the recalculated
            // DTO footer, and the previous footer object is not reused.
            entity.Pie = PieCicloOPFFactory.CreatePieCicloOPF();
            #region Pie
            foreach (var PieLineaImporteDto in dto.Pie.PieImporte)
            {
                PieLineaImporte PieLineaImporte = PieLineaImporteFactory.CreatePieLineaImporte();
                PieLineaImporte = PieLineaImporte.CopyPropertyValuesFromDto(PieLineaImporteDto, false);
                // The two discount rates are assigned explicitly after the general copy, so they
                // always carry the values CalculatePie produced.
                PieLineaImporte.DtosComerciales = PieLineaImporteDto.DtosComerciales;
                PieLineaImporte.DtoProntoPago = PieLineaImporteDto.DtoProntoPago;
                entity.Pie.PieImporte.Add(PieLineaImporte);
            }

            foreach (var PieLineaRetencionDto in dto.Pie.PieRetencion)
            {
                PieLineaRetencion PieLineaRetencion = PieLineaRetencionFactory.CreatePieLineaRetencion();
                PieLineaRetencion = PieLineaRetencion.CopyPropertyValuesFromDto(PieLineaRetencionDto, false);
                entity.Pie.PieRetencion.Add(PieLineaRetencion);
            }

            // The rounded total is taken as calculated, with retentions already subtracted.
            entity.Pie.TotalPie = dto.Pie.TotalPie;
            #endregion

            return entity;
        }

        /// <summary>
        /// Delete all not aggregate entity references from specific Ciclo
        /// </summary>
        /// <param name="entityId"></param>
        public void DeleteReferencias(int entityId)
        {
            // Loads the document by primary key and, when it does not exist, returns without
            // saving anything.
            var Raiz = RepositoryFactory.GetById<CicloCompra>(entityId);
            // Everything below changes the loaded entity, and the changes are persisted only by
            // the final SaveOrUpdate.
            if (Raiz == null) return;
            Raiz.Idioma = null;
            Raiz.Moneda = null;
            Raiz.Porte = null;
            Raiz.Proveedor = null;
            Raiz.SerieComercial = null;
            Raiz.TipoEfecto = null;
            Raiz.ViaEnvio = null;
            // The notes are copied to a list first so they can be removed from the live collection
            // while iterating.
            var ListNotas = Raiz.Notas.ToList();
            foreach (Domain.Entities.Maestros.Nota Nota in ListNotas)
            {
                Raiz.Notas.Remove(Nota);
                RepositoryFactory.Delete<Domain.Entities.Maestros.Nota>(Nota.Id);
            }
            // The emptied collections are set to null, so code that reads Notas or Lines on this
            // instance afterwards must expect null.
            Raiz.Notas = null;
            var ListLineas = Raiz.Lineas.ToList();
            foreach (LineaCicloCompra LineaCicloCompra in ListLineas)
            {

                LineaCicloCompra.Almacen = null;
                LineaCicloCompra.Articulo = null;
                LineaCicloCompra.IGIC = null;
                LineaCicloCompra.IVA = null;
                LineaCicloCompra.Representante1 = null;
                LineaCicloCompra.Representante2 = null;
                LineaCicloCompra.Representante3 = null;
                LineaCicloCompra.TipoOperacionVentaIGIC = null;
                LineaCicloCompra.TipoOperacionVentaIVA = null;
                // Each line's own notes are removed and deleted before the line itself is deleted.
                ListNotas = LineaCicloCompra.Notas.ToList();

                foreach (Domain.Entities.Maestros.Nota Nota in ListNotas)
                {
                    LineaCicloCompra.Notas.Remove(Nota);
                    RepositoryFactory.Delete<Domain.Entities.Maestros.Nota>(Nota.Id);
                }
                LineaCicloCompra.Notas = null;


                // The line is detached from the document before its row is deleted.
                Raiz.Lineas.Remove(LineaCicloCompra);
                RepositoryFactory.Delete<LineaCicloCompra>(LineaCicloCompra.Id);
            }
            Raiz.Lineas = null;
            // Saves the document with its references cleared and its child collections set to
            // null.
            RepositoryFactory.SaveOrUpdate(Raiz);
        }

        #endregion

        /// <summary>
        /// Copia todos los datos de un presupuesto base a otro nuevo.
        /// Elimina las referencias que no sean necesarias.
        /// </summary>
        /// <param name="clonedEntity"></param>
        /// <param name="baseEntity"></param>
        /// <returns></returns>
        protected CicloCompra CopiarCicloCompra(CicloCompra clonedEntity, CicloCompra baseEntity)
        {
            // Copies scalar values from the base entity onto the clone, using
            // CopyPropertyValuesFromDto with its flag set to true.
            clonedEntity = clonedEntity.CopyPropertyValuesFromDto(baseEntity, true);
            // References are assigned as the same instances, so the clone points to the same
            // company, provider, serie and other master rows as the base.
            clonedEntity.Empresa = baseEntity.Empresa;
            clonedEntity.SerieComercial = baseEntity.SerieComercial;
            clonedEntity.Proveedor = baseEntity.Proveedor;
            clonedEntity.Idioma = baseEntity.Idioma;
            clonedEntity.Moneda = baseEntity.Moneda;
            clonedEntity.FormaPago = baseEntity.FormaPago;
            clonedEntity.TipoEfecto = baseEntity.TipoEfecto;
            clonedEntity.ViaEnvio = baseEntity.ViaEnvio;
            clonedEntity.AgenciaTransporte = baseEntity.AgenciaTransporte;
            clonedEntity.Porte = baseEntity.Porte;
            clonedEntity.DomicilioOrigen = baseEntity.DomicilioOrigen;
            clonedEntity.AlmacenDestino = baseEntity.AlmacenDestino;
            clonedEntity.PorcIVA = baseEntity.PorcIVA;
            // Each note is recreated so the clone owns new note rows instead of sharing the base
            // document's notes.
            foreach (Domain.Entities.Maestros.Nota Nota in baseEntity.Notas)
            {
                Domain.Entities.Maestros.Nota New = NotaFactory.CreateNota();
                // The note type is reloaded by Id, or left null when the source note has none.
                New.Tipo = Nota.Tipo == null ? null : RepositoryFactory.GetById<TipoNota>(Nota.Tipo.Id);
                New.Contenido = Nota.Contenido;
                clonedEntity.Notas.Add(New);
            }

            // Lines are rebuilt field by field into new factory lines, so the clone gets new line
            // rows with the same article, taxes, quantities, dates and amounts.
            foreach (LineaCicloCompra LineaCicloCompra in baseEntity.Lineas)
            {
                LineaCicloCompra New = LineaCicloCompraFactory.CreateLineaCicloCompra();
                New.Articulo = LineaCicloCompra.Articulo;
                New.IVA = LineaCicloCompra.IVA;
                New.IGIC = LineaCicloCompra.IGIC;
                New.Almacen = LineaCicloCompra.Almacen;
                New.Representante1 = LineaCicloCompra.Representante1;
                New.Representante2 = LineaCicloCompra.Representante2;
                New.Representante3 = LineaCicloCompra.Representante3;
                New.TipoOperacionVentaIVA = LineaCicloCompra.TipoOperacionVentaIVA;
                New.TipoOperacionVentaIGIC = LineaCicloCompra.TipoOperacionVentaIGIC;
                New.Cantidad = LineaCicloCompra.Cantidad;
                New.CantidadPendienteFacturar = LineaCicloCompra.CantidadPendienteFacturar;
                New.DescripcionArticulo = LineaCicloCompra.DescripcionArticulo;
                New.Descuento1 = LineaCicloCompra.Descuento1;
                New.Descuento2 = LineaCicloCompra.Descuento2;
                New.Descuento3 = LineaCicloCompra.Descuento3;
                New.Descuento4 = LineaCicloCompra.Descuento4;
                New.Descuento5 = LineaCicloCompra.Descuento5;
                New.FactorConversionUnidades = LineaCicloCompra.FactorConversionUnidades;
                New.FechaAlta = LineaCicloCompra.FechaAlta;
                New.FechaPedidoConfirmada = LineaCicloCompra.FechaPedidoConfirmada;
                New.FechaPedidoSolicitada = LineaCicloCompra.FechaPedidoSolicitada;
                New.FechaRecibidoConfirmada = LineaCicloCompra.FechaRecibidoConfirmada;
                New.FechaRecibidoSolicitada = LineaCicloCompra.FechaRecibidoSolicitada;
                New.Garantia = LineaCicloCompra.Garantia;
                New.Importe = LineaCicloCompra.Importe;
                New.ImporteSinDto = LineaCicloCompra.ImporteSinDto;
                New.ImporteTrasDto1 = LineaCicloCompra.ImporteTrasDto1;
                New.ImporteTrasDto2 = LineaCicloCompra.ImporteTrasDto2;
                New.ImporteTrasDto3 = LineaCicloCompra.ImporteTrasDto3;
                New.ImporteTrasDto4 = LineaCicloCompra.ImporteTrasDto4;
                New.IVAUsado = LineaCicloCompra.IVAUsado;
                New.NaturalezaTransaccionA = LineaCicloCompra.NaturalezaTransaccionA;
                New.NaturalezaTransaccionB = LineaCicloCompra.NaturalezaTransaccionB;
                New.NumeroOrdenLinea = LineaCicloCompra.NumeroOrdenLinea;
                New.Precio = LineaCicloCompra.Precio;
                New.PresentacionPedida = LineaCicloCompra.PresentacionPedida;
                New.RecargoEquivalencia = LineaCicloCompra.RecargoEquivalencia;
                New.RegimenEstadistico = LineaCicloCompra.RegimenEstadistico;
                New.UnidadMedidaAlmacen = LineaCicloCompra.UnidadMedidaAlmacen;
                New.ValorEstadistico = LineaCicloCompra.ValorEstadistico;
                // Clears the notes the factory-created line may start with, so only copies of the
                // source line's notes are added.
                New.Notas.Clear();
                foreach (Domain.Entities.Maestros.Nota Nota in LineaCicloCompra.Notas)
                {
                    Domain.Entities.Maestros.Nota New2 = NotaFactory.CreateNota();
                    New2.Tipo = Nota.Tipo == null ? null : RepositoryFactory.GetById<TipoNota>(Nota.Tipo.Id);
                    New2.Contenido = Nota.Contenido;
                    New.Notas.Add(New2);
                }
                // The clone receives the copied line; its footer is not copied in this method.
                clonedEntity.Lineas.Add(New);
            }
            return clonedEntity;
        }

    }
}
