/*
 * Serves as the shared base for services that handle CicloOPF documents: it copies an edited DTO
 * onto the entity, offers lookup lists for the editing screen, picks default values, and computes
 * the document footer. EntityCicloOPFFromDto copies scalar fields and then named references. It
 * rebuilds the notes and the footer from the DTO, then stamps the dates. Lookups either read a
 * whole table or filter by the company's Id. The IVA and IGIC defaults come from the existing
 * OfertaComercial with the highest Id. CalculatePie groups the lines by VAT rate and by retention
 * rate to build the totals that the mapping later copies back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Factories.Facturacion;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Ventas
{
    /// <summary>
    /// Subclasses fix the entity and DTO types. They must supply the note types, the series list,
    /// the default currency, the next code, the default series and the footer calculation that
    /// takes only the DTO.
    /// </summary>
    public abstract class CicloOPFService<tEntity, tDto, tListDto> : BaseService<tEntity, tDto, tListDto>, ICicloOPFService<tDto, tListDto>
            where tEntity : CicloOPF
            where tDto : CicloOPFDto, new()
            where tListDto : CicloOPFListDto, new()
    {        
		#region Constructores
		/// <summary>
		/// The first four dependencies go to BaseService; the stock calculation service is kept on
		/// the public property.
		/// </summary>
		public CicloOPFService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager,
                    IEntityDuplicateChecker duplicateChecker, ICalculoStockService calculoStockService)
           : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.CalculoStockService = calculoStockService;
        }
        #endregion

        #region Services
        /// <summary>
        /// The setter is public, so callers can swap this service after construction.
        /// </summary>
        public ICalculoStockService CalculoStockService
        {
            get;
            set;
        }
        #endregion

        #region DTO -> Entidad
        /// <summary>
        /// Callers should use the returned value. The replicator's result is assigned back to the
        /// parameter, so the returned object need not be the instance passed in.
        /// </summary>
        protected CicloOPF EntityCicloOPFFromDto(CicloOPF entity, CicloOPFDto dto)
        {            
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CicloOPF, CicloOPFDto>(entity, dto, false);

            // These discount and surcharge fields are assigned by hand after the generic copy, so
            // the DTO's values end up on the entity whatever the replicator did with them.
            entity.DtoAdicional1 = dto.DtoAdicional1;
            entity.DtoAdicional2 = dto.DtoAdicional2;
            entity.DtoArticulo = dto.DtoArticulo;
            entity.DtoComercial1 = dto.DtoComercial1;
            entity.DtoComercial2 = dto.DtoComercial2;
            entity.DtoImporteAbono = dto.DtoImporteAbono;
            entity.DtoImporteAnticipo = dto.DtoImporteAnticipo;
            entity.DtoProntoPago = dto.DtoProntoPago;
            entity.Rappel = dto.Rappel;
            entity.RappelAdicional = dto.RappelAdicional;
            entity.RecFinanciacion = dto.RecFinanciacion;
            entity.RecIVA = dto.RecIVA;
            entity.RecPortes = dto.RecPortes;
            entity.RecRecargoEquivalencia = dto.RecRecargoEquivalencia;


            // Each string names the reference property to read. It must stay in step with the
            // property name on both types if either one is renamed.
            entity.Empresa = CopyReference<CicloOPF, CicloOPFDto, Empresa>(entity, dto, "Empresa");
            entity.SerieComercial = CopyReference<CicloOPF, CicloOPFDto, SerieComercial>(entity, dto, "SerieComercial");
            entity.Cliente = CopyReference<CicloOPF, CicloOPFDto, Cliente>(entity, dto, "Cliente");            
            entity.Moneda = CopyReference<CicloOPF, CicloOPFDto, Moneda>(entity, dto, "Moneda");
            entity.FormaPago = CopyReference<CicloOPF, CicloOPFDto, FormaPagoTercero>(entity, dto, "FormaPago");
            entity.TarifaDescuentos = CopyReference<CicloOPF, CicloOPFDto, Tarifa>(entity, dto, "TarifaDescuentos");
            entity.TarifaPrecios = CopyReference<CicloOPF, CicloOPFDto, Tarifa>(entity, dto, "TarifaPrecios");
            entity.Idioma = CopyReference<CicloOPF, CicloOPFDto, Idioma>(entity, dto, "Idioma");
            entity.TipoEfecto = CopyReference<CicloOPF, CicloOPFDto, TipoDocumento>(entity, dto, "TipoEfecto");
            entity.Representante1 = CopyReference<CicloOPF, CicloOPFDto, RepresentanteComercial>(entity, dto, "Representante1");
            entity.Representante2 = CopyReference<CicloOPF, CicloOPFDto, RepresentanteComercial>(entity, dto, "Representante2");
            entity.Representante3 = CopyReference<CicloOPF, CicloOPFDto, RepresentanteComercial>(entity, dto, "Representante3");
            entity.ViaEnvio = CopyReference<CicloOPF, CicloOPFDto, ViaEnvio>(entity, dto, "ViaEnvio");
            entity.AlmacenOrigen = CopyReference<CicloOPF, CicloOPFDto, Evolution.Domain.Entities.Facturacion.Almacen>(entity, dto, "AlmacenOrigen");
            entity.DomicilioDestino = CopyReference<CicloOPF, CicloOPFDto, DomicilioTercero>(entity, dto, "DomicilioDestino");
            entity.TipoOperacionVentaIVA = CopyReference<CicloOPF, CicloOPFDto, TipoOperacionVentaIVA>(entity, dto, "TipoOperacionVentaIVA");
            entity.TipoOperacionVentaIGIC = CopyReference<CicloOPF, CicloOPFDto, TipoOperacionVentaIGIC>(entity, dto, "TipoOperacionVentaIGIC");
            
            // The note list is emptied and rebuilt in DTO order, so any note missing from the DTO
            // drops off the entity. New notes come from the factory, and existing ones are loaded
            // by Id before their type and content are overwritten.
            entity.Notas.Clear();
            Nota destino;
            foreach (NotaDto nota in dto.Notas)
            {
                destino = nota.IsNew ? NotaFactory.CreateNota() : this.RepositoryFactory.GetById<Nota>(nota.Id);
                // A note with no type in the DTO is left with a null Tipo instead of keeping its
                // stored type.
                destino.Tipo = (nota.Tipo == null) ? null : this.RepositoryFactory.GetById<TipoNota>(nota.Tipo.Id);
                destino.Contenido = nota.Contenido;
                entity.Notas.Add(destino);
            }

            // A null DTO footer removes the footer. Otherwise a brand-new footer is built on every
            // save, so earlier footer lines are replaced, not updated.
            if (dto.Pie == null)
                entity.Pie = null;
            else
            {
                entity.Pie = PieCicloOPFFactory.CreatePieCicloOPF();
                PieLineaImporte pieLineaImporte;
                foreach (PieLineaImporteDto pieLineaImporteDto in dto.Pie.PieImporte)
                {
                    pieLineaImporte = PieLineaImporteFactory.CreatePieLineaImporte();
                    pieLineaImporte = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PieLineaImporte, PieLineaImporteDto>(pieLineaImporte, pieLineaImporteDto, false);
                    // These two discount fields are assigned after the generic copy, so they
                    // always take the DTO's values.
                    pieLineaImporte.DtosComerciales = pieLineaImporteDto.DtosComerciales;
                    pieLineaImporte.DtoProntoPago = pieLineaImporteDto.DtoProntoPago;
                    entity.Pie.PieImporte.Add(pieLineaImporte);
                }

                PieLineaRetencion pieLineaRetencion;
                foreach (var item in dto.Pie.PieRetencion)
                {
                    pieLineaRetencion = PieLineaRetencionFactory.CreatePieLineaRetencion();
                    pieLineaRetencion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PieLineaRetencion, PieLineaRetencionDto>(pieLineaRetencion, item, false);
                    entity.Pie.PieRetencion.Add(pieLineaRetencion);
                }

                // The total is taken as sent and is not recomputed here; CalculatePie is what
                // produces it.
                entity.Pie.TotalPie = dto.Pie.TotalPie;
            }
                       
            // The modification time is reset on every call. FechaOferta is set only while it is
            // empty, so the first save stamps it and later saves keep it.
            entity.FechaUltimaModificacion = DateTime.Now;
            if (!entity.FechaOferta.HasValue)
                entity.FechaOferta = DateTime.Now;            

            return entity;
        }
        #endregion

        #region Services
        /// <summary>
        /// Returns every IVA operation type with no company filter; the IGIC, currency, payment
        /// method, rate and document type lists below work the same way.
        /// </summary>
        public IList<TipoOperacionVentaIVADto> GetTiposOperacionIVA()
        {
            return this.RepositoryFactory.GetAll<TipoOperacionVentaIVA>()
                .ProjectedAsCollection<TipoOperacionVentaIVADto>();
        }

        public IList<TipoOperacionVentaIGICDto> GetTiposOperacionIGIC()
        {
            return this.RepositoryFactory.GetAll<TipoOperacionVentaIGIC>()
                .ProjectedAsCollection<TipoOperacionVentaIGICDto>();
        }

        public abstract IList<TipoNotaDto> GetTiposNota();

        /// <summary>
        /// A null client, or an Id that matches no client, gives an empty list instead of null.
        /// Otherwise the addresses of the first matching client are projected.
        /// </summary>
        public IList<DomicilioTerceroDto> GetDomiciliosCliente(ClienteDto cliente)
        {
            if (cliente == null)
                return new List<DomicilioTerceroDto>();

            var specification = new DirectSpecification<Cliente>(x => x.Id == cliente.Id);
            var consulta = this.RepositoryFactory.GetAllMatching<Cliente>(specification)
                .Select(x => x.Domicilios).FirstOrDefault();

            if (consulta == null)
                return new List<DomicilioTerceroDto>();

            return consulta.ProjectedAsCollection<DomicilioTerceroDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Limits the search to the given company and keeps a client when Busqueda appears inside
        /// any of NIF/CIF, name, trade name or person name. The results are materialised with
        /// ToList before projection.
        /// </summary>
        public IList<ClienteDto> BuscarClientes(string Busqueda, EmpresaDto empresa)
        {

            var specification = new DirectSpecification<Cliente>(x => x.Empresa.Id == empresa.Id && (x.NifCif.Contains(Busqueda) ||
                x.Nombre.Contains(Busqueda) || x.NombreComercial.Contains(Busqueda) || x.NombrePersona.Contains(Busqueda)));

            var consulta = this.RepositoryFactory.GetAllMatching<Cliente>(specification).ToList();

            return consulta.ProjectedAsCollection<ClienteDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Returns only the articles whose company Id equals the given company's Id; the client,
        /// warehouse, representative and family lists use the same filter.
        /// </summary>
        public IList<ArticuloDto> GetArticulos(EmpresaDto empresa)
        {

            var specification = new DirectSpecification<Articulo>(x => x.Empresa.Id == empresa.Id);

            var consulta = this.RepositoryFactory.GetAllMatching<Articulo>(specification);

            return consulta.ProjectedAsCollection<ArticuloDto>();
        }

        public IList<ClienteDto> GetClientes(EmpresaDto empresa)
        {

            var specification = new DirectSpecification<Cliente>(x => x.Empresa.Id == empresa.Id);

            var consulta = this.RepositoryFactory.GetAllMatching<Cliente>(specification);

            return consulta.ProjectedAsCollection<ClienteDto>();
        }

        public IList<AlmacenDto> GetAlmacenes(EmpresaDto empresa)
        {

            var specification = new DirectSpecification<Almacen>(x => x.Empresa.Id == empresa.Id);

            var consulta = this.RepositoryFactory.GetAllMatching<Almacen>(specification);

            return consulta.ProjectedAsCollection<AlmacenDto>();
        }

        public IList<RepresentanteComercialDto> GetRepresentantes(EmpresaDto empresa)
        {

            var specification = new DirectSpecification<RepresentanteComercial>(x => x.Empresa.Id == empresa.Id);

            var consulta = this.RepositoryFactory.GetAllMatching<RepresentanteComercial>(specification);

            return consulta.ProjectedAsCollection<RepresentanteComercialDto>();
        }

        public IList<MonedaDto> GetMonedas()
        {
            return this.RepositoryFactory.GetAll<Moneda>()
                .ProjectedAsCollection<MonedaDto>();
        }

        public IList<FormaPagoTerceroDto> GetFormasPago()
        {
            return this.RepositoryFactory.GetAll<FormaPagoTercero>()
                .ProjectedAsCollection<FormaPagoTerceroDto>();
        }

        public abstract IList<SerieComercialDto> GetSeriesComerciales(EmpresaDto empresa);
        
        public IList<TarifaDto> GetTarifas()
        {
            return this.RepositoryFactory.GetAll<Tarifa>()
                .ProjectedAsCollection<TarifaDto>();
        }

        public IList<TipoDocumentoDto> GetTiposDocumento()
        {
            return this.RepositoryFactory.GetAll<TipoDocumento>()
                .ProjectedAsCollection<TipoDocumentoDto>();
        }

        public IList<FamiliaDto> GetFamilias(EmpresaDto empresa)
        {
            var specification = new DirectSpecification<Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos.Familia>(x => x.Empresa.Id == empresa.Id);

            var consulta = this.RepositoryFactory.GetAllMatching<Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos.Familia>(specification);

            return consulta.ProjectedAsCollection<FamiliaDto>();
        }

        /// <summary>
        /// Builds a blank note through the factory so that new notes start from the entity's
        /// defaults.
        /// </summary>
        public NotaDto NewNota()
        {
            return NotaFactory.CreateNota().ProjectedAs<NotaDto>(this.TypeAdapter);
        }

        public abstract MonedaDto GetMonedaPorDefecto(EmpresaDto empresa);

        /// <summary>
        /// The filter choice works like this. At the company check the variable is still its
        /// default null, so a non-null company always replaces the client filter. The client filter
        /// is used only when no company is given, and with neither a client nor a company the
        /// result is null.
        /// </summary>
        public TipoOperacionVentaIVADto GetTipoOperacionIVAByDefault(ClienteDto cliente, EmpresaDto empresa)
        {
            var tipoOperacionVentaIVA = default(TipoOperacionVentaIVA);

            DirectSpecification<OfertaComercial> specification;

            if (cliente != null)
            {
                specification = new DirectSpecification<OfertaComercial>(x => x.Cliente.Id == cliente.Id &&
                   x.SerieComercial != null);
            }
            else
            {
                specification = null;
            }

            if (tipoOperacionVentaIVA == null && empresa != null)
            {
                specification = new DirectSpecification<OfertaComercial>(x => x.Empresa.Id == empresa.Id &&
                   x.SerieComercial != null);
            }

            if (specification != null)
            {

                // Among the matching offers, the one with the highest Id supplies the operation
                // type. If that offer has no type set, the method returns null.
                var ofertaComercial = this.RepositoryFactory.GetAllMatching(specification)
                    .OrderByDescending(x => x.Id);

                if (ofertaComercial.Count() > 0)
                    tipoOperacionVentaIVA = ofertaComercial.Select(x => x.TipoOperacionVentaIVA).FirstOrDefault();
            }



            return tipoOperacionVentaIVA == null ? null : tipoOperacionVentaIVA.ProjectedAs<TipoOperacionVentaIVADto>(this.TypeAdapter);
        }

        /// <summary>
        /// Follows the same filter choice as the IVA version: a non-null company overrides the
        /// client, and the offer with the highest Id supplies the IGIC type.
        /// </summary>
        public TipoOperacionVentaIGICDto GetTipoOperacionIGICByDefault(ClienteDto cliente, EmpresaDto empresa)
        {
            var tipoOperacionVentaIGIC = default(TipoOperacionVentaIGIC);

            DirectSpecification<OfertaComercial> specification;

            if (cliente != null)
            {
                specification = new DirectSpecification<OfertaComercial>(x => x.Cliente.Id == cliente.Id &&
                   x.SerieComercial != null);
            }
            else
            {
                specification = null;
            }

            if (tipoOperacionVentaIGIC == null && empresa != null)
            {
                specification = new DirectSpecification<OfertaComercial>(x => x.Empresa.Id == empresa.Id &&
                   x.SerieComercial != null);
            }

            if (specification != null)
            {

                var ofertaComercial = this.RepositoryFactory.GetAllMatching(specification)
                    .OrderByDescending(x => x.Id);

                if (ofertaComercial.Count() > 0)
                    tipoOperacionVentaIGIC = ofertaComercial.Select(x => x.TipoOperacionVentaIGIC).FirstOrDefault();
            }

            return tipoOperacionVentaIGIC == null ? null : tipoOperacionVentaIGIC.ProjectedAs<TipoOperacionVentaIGICDto>(this.TypeAdapter);
        }

        public abstract int GetNextCodigo(EmpresaDto empresa, SerieComercialDto serie);

        public abstract SerieComercialDto GetSerieComercialByDefault(ClienteDto cliente, EmpresaDto empresa);

        /// <summary>
        /// Picks the first fiscal year whose split period contains the current time, or whose
        /// Descripcion parses to the current year; a Descripcion that is not a year number matches
        /// no year. A missing company or no matching fiscal year yields false.
        /// </summary>
        public bool GetIfIVAEnEmpresa(EmpresaDto empresa)
        {
            // The current time is read once here for the period checks, while the year check reads
            // DateTime.Now again.
            DateTime ahora = DateTime.Now;

            // empresa must not be null, because its Id is read before the lookup.
            var empresas = this.RepositoryFactory.GetById<Empresa>(empresa.Id);

            if (empresas == null)
                return false;

            // A fiscal year that is not split can match only through its Descripcion. A split year
            // matches when either of its two ranges, ends included, holds the current time. When
            // several match, FirstOrDefault takes the first in collection order.
            var ejercicio = empresas.EjerciciosFiscales.Where(c => ((c.EsPeriodoPartido && c.Desde1 <= ahora && c.Hasta1 >= ahora) || (c.EsPeriodoPartido && c.Desde2 <= ahora && c.Hasta2 >= ahora)) || (int.TryParse(c.Descripcion, out int anyo) && anyo == DateTime.Now.Year)).FirstOrDefault();

            if (ejercicio == null)
                return false;

            return ejercicio.TieneIVA;
        }

        /// <summary>
        /// Picks the fiscal year by the same rule as GetIfIVAEnEmpresa but returns its IGIC flag.
        /// </summary>
        public bool GetIfIGICEnEmpresa(EmpresaDto empresa)
        {
            DateTime ahora = DateTime.Now;

            var empresas = this.RepositoryFactory.GetById<Empresa>(empresa.Id);

            if (empresas == null)
                return false;

            var ejercicio = empresas.EjerciciosFiscales.Where(c => ((c.EsPeriodoPartido && c.Desde1 <= ahora && c.Hasta1 >= ahora) || (c.EsPeriodoPartido && c.Desde2 <= ahora && c.Hasta2 >= ahora)) || (int.TryParse(c.Descripcion, out int anyo) && anyo == DateTime.Now.Year)).FirstOrDefault();

            if (ejercicio == null)
                return false;

            return ejercicio.TieneIGIC;
        }

        /// <summary>
        /// Returns null when the client has no Datos, or when no client has that Id.
        /// </summary>
        public ClienteDatosDto GetDatosCliente(ClienteDto cliente)
        {
            var specification = new DirectSpecification<Cliente>(x => x.Id == cliente.Id);

            var datos = this.RepositoryFactory.GetAllMatching(specification)
                .Select(x => x.Datos).FirstOrDefault();

            return datos == null ? null : datos.ProjectedAs<ClienteDatosDto>(this.TypeAdapter);
        }

        public string GetNombrePoblacion(int? poblacionId)
        {
            // With no Id the result is an empty string; otherwise the town is loaded by Id and its
            // Nombre is read.
            return poblacionId.HasValue ? this.RepositoryFactory.GetById<Poblacion>(poblacionId.Value).Nombre : string.Empty;
        }

        /// <summary>
        /// True when the warehouse holds a package whose article Id matches. The warehouse's
        /// packages are scanned in memory after it is loaded by Id.
        /// </summary>
        public bool IsArticuloInAlmacen(ArticuloDto articulo, AlmacenDto almacen)
        {
            var _almacen = this.RepositoryFactory.GetById<Almacen>(almacen.Id);
            var paqueteArticulo = _almacen.PaquetesArticulos.Where(x => x.Articulo.Id == articulo.Id).FirstOrDefault();

            return paqueteArticulo != null;
        }
        #endregion

        #region PIE

        /// <summary>
        /// Each subclass supplies this overload with the footer calculation for its own documents.
        /// </summary>
        public abstract PieCicloOPFDto CalculatePie(CicloOPFDto Dto);

        /// <summary>
        /// Builds a fresh footer with one import line per distinct IVAUsado value among the lines
        /// and one retention line per distinct retention rate. TotalPie is the sum of the import
        /// totals minus the retentions, rounded to two decimals at the end.
        /// </summary>
        public PieCicloOPFDto CalculatePie<TLinea>(CicloOPFDto Dto,
            ObservableCollection<TLinea> lineas) where TLinea : LineaCicloOPFDto
        {
            var pieCicloOPFDto = PieCicloOPFFactory.CreatePieCicloOPF()
                .ProjectedAs<PieCicloOPFDto>(this.TypeAdapter);

            var ivas = lineas.Select(c => c.IVAUsado).Distinct().ToList();

            foreach (var currentIVA in ivas)
            {
                var pieLineaImporteDto = PieLineaImporteFactory.CreatePieLineaImporte()
                    .ProjectedAs<PieLineaImporteDto>();

                pieLineaImporteDto.IVA = currentIVA;
                pieLineaImporteDto.DtoProntoPago = Dto.DtoProntoPago;
                // The four discounts are compounded, not added. For example, DtoComercial1 = 10
                // and DtoComercial2 = 5 with DtoArticulo and Rappel at 0 give 100 -
                // 90/100*95/100*100/100*100/100*100 = 14.5.
                pieLineaImporteDto.DtosComerciales = 100 - (100 - Dto.DtoComercial1) / 100 * (100 - Dto.DtoComercial2) /
                    100 * (100 - Dto.DtoArticulo) / 100 * (100 - Dto.Rappel) / 100 * 100;

                // Only the lines that use the current rate feed this import line; its Importe and
                // RecargoEquivalencia are plain sums over them.
                var lineasImporte = lineas.Where(c => c.IVAUsado == currentIVA).ToList();
                pieLineaImporteDto.Importe += lineasImporte.Sum(c => c.Importe);
                pieLineaImporteDto.RecargoEquivalencia += lineasImporte.Sum(c => c.RecargoEquivalencia);

                foreach (LineaCicloOPFDto item in lineasImporte)
                {
                    // Each line's discount adds the prompt payment and commercial percentages to
                    // each other. For example, Importe 200 with DtoProntoPago 2 and
                    // DtosComerciales 14.5 gives (400 + 2900) / 100 = 33.
                    pieLineaImporteDto.Descuento += (item.Importe * pieLineaImporteDto.DtoProntoPago +
                        item.Importe * pieLineaImporteDto.DtosComerciales) / 100;

                    // The surcharge quota is taken on the line's gross Importe, before discounts,
                    // and it is not added to Total.
                    pieLineaImporteDto.CuotaRecargoEquivalencia += item.Importe * item.RecargoEquivalencia / 100;
                }

                // The base is rounded before the IVA quota is computed, so the quota uses the
                // rounded base. Continuing the example: 200 - 33 = 167, and at IVA 21 the quota is
                // 35.07, giving a Total of 202.07.
                pieLineaImporteDto.BaseImponible = Math.Round(pieLineaImporteDto.Importe - pieLineaImporteDto.Descuento, 2);
                pieLineaImporteDto.CuotaIVA = Math.Round(
                    pieLineaImporteDto.BaseImponible * pieLineaImporteDto.IVA / 100, 2);

                pieLineaImporteDto.Total += pieLineaImporteDto.BaseImponible + pieLineaImporteDto.CuotaIVA;
                pieCicloOPFDto.TotalPie += pieLineaImporteDto.Total;


                pieCicloOPFDto.PieImporte.Add(pieLineaImporteDto);
            }

            // Retention lines group the lines flagged TieneRetenciones by their distinct
            // Retenciones value. Lines without the flag add nothing here.
            var retenciones = lineas.Where(c => c.TieneRetenciones).Select(c => c.Retenciones).Distinct().ToList();

            foreach (var currenntR in retenciones)
            {
                var pieLineaRetencionDto = PieLineaRetencionFactory.CreatePieLineaRetencion()
                    .ProjectedAs<PieLineaRetencionDto>();

                pieLineaRetencionDto.Retencion = currenntR;

                var lineasretenciones = lineas.Where(c => c.TieneRetenciones && c.Retenciones == currenntR).ToList();
                // The retention base is the gross Importe of the group, rounded, without the
                // commercial discounts. For example, 200 at 15 gives 30, which brings a TotalPie
                // of 202.07 down to 172.07.
                pieLineaRetencionDto.BaseRetencion = Math.Round(lineasretenciones.Sum(c => c.Importe), 2);
                pieLineaRetencionDto.ImporteRetencion += pieLineaRetencionDto.BaseRetencion * pieLineaRetencionDto.Retencion / 100;
                pieCicloOPFDto.TotalPie -= pieLineaRetencionDto.ImporteRetencion;

                pieCicloOPFDto.PieRetencion.Add(pieLineaRetencionDto);
            }


            // The retention amounts are not rounded one by one; only the final TotalPie is rounded
            // to two decimals.
            pieCicloOPFDto.TotalPie = Math.Round(pieCicloOPFDto.TotalPie, 2);

            return pieCicloOPFDto;
        }
        #endregion
    }
}
