/*
 * Generic service contract for purchase-cycle documents. It is parameterized by a detail DTO
 * derived from CicloCompraDto and a list DTO derived from CicloCompraListDto, so one interface can
 * serve several document kinds. Beyond the base-service operations it supplies the lookup lists a
 * document editor draws on and factories for notes and lines. It also has helpers for supplier
 * data and defaults, numbering by series, the last price, and footer totals.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Compras;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Compras
{
    public interface ICicloCompraService<eDto, eListDto> :
        IBaseService<eDto, eListDto>
        where eDto : CicloCompraDto
        where eListDto : CicloCompraListDto
    {
        /// <summary>
        /// Takes only the entity's integer id, not a DTO.
        /// </summary>
        void DeleteReferencias(int entityId);
        IList<EstadoCicloCompraDto> GetEstados();
        /// <summary>
        /// Company-scoped lookups take an EmpresaDto; the parameterless ones below have no company
        /// in their signatures.
        /// </summary>
        IList<ArticuloDto> GetArticulos(EmpresaDto empresa);
        IList<ProveedorDto> GetProveedores(EmpresaDto empresa);
        IList<AlmacenDto> GetAlmacenes(EmpresaDto empresa);
        IList<RepresentanteComercialDto> GetRepresentantes(EmpresaDto empresa);
        IList<SerieComercialDto> GetSeriesComerciales(EmpresaDto empresa);
        IList<MonedaDto> GetMonedas();
        IList<FormaPagoTerceroDto> GetFormasPago();
        IList<TipoNotaDto> GetTiposNota(EmpresaDto empresa);
        IList<TipoDocumentoDto> GetTiposDocumento();
        IList<AgenciaTransporteDto> GetAgenciasTransporte();
        IList<PorteDto> GetPortes();
        IList<ViaEnvioDto> GetViasEnvio();
        IList<TipoOperacionCompraIVADto> GetTiposOperacionIVA();


        NotaDto NewNota();
        LineaCicloCompraDto NewLineaCicloCompra();
        ProveedorDatosDto GetDatosProveedor(ProveedorDto proveedor);
        IList<DomicilioTerceroDto> GetDireccionesProveedor(ProveedorDto proveedor);
        MonedaDto GetMonedaPorDefecto(EmpresaDto empresa);
        /// <summary>
        /// The next code is keyed by both the company and the series, so a series has to be chosen
        /// before a code can be requested.
        /// </summary>
        int GetNextCodigo(EmpresaDto empresa, SerieComercialDto serie);
        SerieComercialDto GetSerieComercialByDefault(ProveedorDto proveedor, EmpresaDto empresa);
        double UltimoPrecioArticuloEnAlbaran(ArticuloDto articulo);
        string GetNombrePoblacion(int? poblacionId);
        /// <summary>
        /// Accepts the base CicloCompraDto rather than eDto, and returns the same PieCicloOPFDto
        /// type as the sales contract's CalculatePie.
        /// </summary>
        PieCicloOPFDto CalculatePie(CicloCompraDto Dto);
    }
}
