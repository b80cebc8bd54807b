/*
 * Service contract for articles. It extends only the two-type base-service form, with ArticuloDto
 * as the detail type and ArticuloListDto as the list type. It groups company-scoped listings, the
 * lookup lists an article editor draws on, and factories for child DTOs. It also declares text
 * searches, a filtered report query and a detail-to-list conversion.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion
{
    public interface IArticuloService : IBaseService<ArticuloDto, ArticuloListDto>
    {
        /// <summary>
        /// Two forms of the company listing: list DTOs here, full detail DTOs on the next line.
        /// </summary>
        IList<ArticuloListDto> GetAllArticuloListByEmpresa(EmpresaDto Empresa);
        IList<ArticuloDto> GetAllArticuloByEmpresa(EmpresaDto Empresa);

        IList<EstadoArticuloDto> GetEstados();
        IList<TipoArticuloDto> GetTipos(EmpresaDto empresa);
        IList<FamiliaDto> GetFamilias(EmpresaDto empresa);
        IList<Familia2Dto> GetFamilias2(EmpresaDto empresa);
        IList<NomenclaturaCombinadaDto> GetNomenclaturasCombinadas();
        IList<RegimenEstadisticoDto> GetRegimenesEstadisticos();
        IList<CodigoAdicionalDto> GetCodigosAdicionales();
        IList<NaturalezaTransaccionDto> GetNaturalezasTransaccion();
        IList<UnidadDeMedidaDto> GetUnidadesDeMedida(EmpresaDto empresa);
        IList<TipoAsignacionDto> GetTiposAsignacion();
        IList<CuentaContableEmpresaDto> GetCuentasContables(EmpresaDto Empresa);
        IList<EnvaseArticuloDto> GetEnvases(EmpresaDto empresa);
        IList<ProveedorDto> GetProveedores(EmpresaDto Empresa);
        IList<ClienteDto> GetClientes(EmpresaDto Empresa);
        /// <summary>
        /// Unlike the purchase and sales contracts, the warehouse lookup here takes no company.
        /// </summary>
        IList<AlmacenDto> GetAlmacenes();
        IList<ABCDto> GetABCs();
        IList<IVADto> GetIVA();
        IList<IGICDto> GetIGIC();
        IList<ClaseArticuloDto> GetClasesArticulo(EmpresaDto empresa);
        IList<MonedaDto> GetMonedas();
        PaqueteArticuloDto NewPaqueteArticulo();
        NotaDto NewNota();
        TraduccionDto NewTraduccion();
        PaqueteEnvaseArticuloDto NewPaqueteEnvaseArticulo();

        /// <summary>
        /// The four article searches share one parameter set: the search text, a company id as an
        /// int rather than an EmpresaDto, and a flag about outgoing stock movement. Only this first
        /// search returns full detail DTOs.
        /// </summary>
        IList<ArticuloDto> BuscarArticulos(string Busqueda, int empresaId, bool tieneMovimientoStockSalida);
        IList<ArticuloListDto> BuscarArticulosListDto(string Busqueda, int empresaId, bool tieneMovimientoStockSalida);
        IList<ArticuloListDto> BuscarArticulosListDtoReducido(string Busqueda, int empresaId, bool tieneMovimientoStockSalida);
        IList<ArticuloListDto> BuscarArticulosInventariablesReducido(string Busqueda, int empresaId, bool tieneMovimientoStockSalida);
        /// <summary>
        /// The supplier search takes the whole EmpresaDto instead of an id.
        /// </summary>
        IList<ProveedorDto> BuscarProveedores(string Busqueda, EmpresaDto empresa);


        /// <summary>
        /// Every filter is a typed DTO, and the date range on last movement is required. DateTime
        /// is a value type, so neither bound can be passed as null.
        /// </summary>
        IList<ArticuloListadoDto> GetListadoArticulos(EmpresaDto empresa, TipoArticuloDto tipoArticulo,
            FamiliaDto familia, ClaseArticuloDto claseArticulo, AlmacenDto almacen, ArticuloDto articulo,
            ProveedorDto proveedor, DateTime fechaUltimoMovimientoDesde, DateTime fechaUltimoMovimientoHasta);

        /// <summary>
        /// Maps a single detail DTO to the list type used by the base-service listings.
        /// </summary>
        ArticuloListDto DtoToListDto(ArticuloDto articuloDto);
    }
}
