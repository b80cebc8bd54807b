/*
 * Generic service contract for sales-cycle documents, parameterized by detail and list DTOs
 * derived from CicloOPFDto and CicloOPFListDto. Besides the base-service operations it supplies
 * customer lookup and search, and the lookup lists a document editor draws on. It also covers IVA
 * and IGIC operation types with per-customer defaults and company flags, numbering by series, and
 * footer totals.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Ventas
{
    public interface ICicloOPFService<eDto, eListDto> :
        IBaseService<eDto, eListDto>
        where eDto : CicloOPFDto
        where eListDto : CicloOPFListDto
    {
        IList<DomicilioTerceroDto> GetDomiciliosCliente(ClienteDto cliente);
        IList<ClienteDto> BuscarClientes(string Busqueda, EmpresaDto empresa);
        IList<ArticuloDto> GetArticulos(EmpresaDto empresa);
        IList<ClienteDto> GetClientes(EmpresaDto empresa);
        IList<AlmacenDto> GetAlmacenes(EmpresaDto empresa);
        IList<RepresentanteComercialDto> GetRepresentantes(EmpresaDto empresa);
        IList<SerieComercialDto> GetSeriesComerciales(EmpresaDto empresa);
        IList<MonedaDto> GetMonedas();
        IList<FormaPagoTerceroDto> GetFormasPago();
        IList<TarifaDto> GetTarifas();
        IList<TipoNotaDto> GetTiposNota();
        /// <summary>
        /// Fully qualified so that the TipoDocumentoDto used is the one in the Clientes DTO
        /// namespace.
        /// </summary>
        IList<Ralrolio.Evolution.Application.Dto.Clientes.TipoDocumentoDto> GetTiposDocumento();
        IList<FamiliaDto> GetFamilias(EmpresaDto empresa);

        NotaDto NewNota();

        IList<TipoOperacionVentaIVADto> GetTiposOperacionIVA();
        IList<TipoOperacionVentaIGICDto> GetTiposOperacionIGIC();
        /// <summary>
        /// Both defaults are keyed by the customer and the company; the two boolean queries after
        /// them are keyed by the company alone.
        /// </summary>
        TipoOperacionVentaIVADto GetTipoOperacionIVAByDefault(ClienteDto cliente, EmpresaDto empresa);
        TipoOperacionVentaIGICDto GetTipoOperacionIGICByDefault(ClienteDto cliente, EmpresaDto empresa);
        bool GetIfIVAEnEmpresa(EmpresaDto empresa);
        bool GetIfIGICEnEmpresa(EmpresaDto empresa);

        ClienteDatosDto GetDatosCliente(ClienteDto cliente);
        MonedaDto GetMonedaPorDefecto(EmpresaDto empresa);
        SerieComercialDto GetSerieComercialByDefault(ClienteDto cliente, EmpresaDto empresa);
        int GetNextCodigo(EmpresaDto empresa, SerieComercialDto serie);
        string GetNombrePoblacion(int? poblacionId);
        /// <summary>
        /// Checks one article against one warehouse and returns only a flag.
        /// </summary>
        bool IsArticuloInAlmacen(ArticuloDto articulo, AlmacenDto almacen);

        /// <summary>
        /// Takes the base CicloOPFDto rather than eDto, so any derived document DTO can be passed.
        /// </summary>
        PieCicloOPFDto CalculatePie(CicloOPFDto Dto);
    }
}
