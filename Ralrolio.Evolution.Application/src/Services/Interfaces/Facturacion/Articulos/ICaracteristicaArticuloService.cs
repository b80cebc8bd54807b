/*
 * Declares the service contract for article characteristics. It extends both generic base-service
 * forms with one DTO as both detail and list type, and adds three lookup queries.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface ICaracteristicaArticuloService : IBaseService<CaracteristicaArticuloDto>, IBaseService<CaracteristicaArticuloDto, CaracteristicaArticuloDto>
    {
        IList<TipoCaracteristicaArticuloDto> GetTiposCaracteristicaArticulo();
        IList<TablaAplicacionArticuloDto> GetTablasAplicacionArticulo();
        /// <summary>
        /// Only this query takes a company; the two type lookups above take none.
        /// </summary>
        IList<CaracteristicaArticuloDto> GetAllCaracteristicaArticuloByEmpresa(EmpresaDto empresa);
    }
}
