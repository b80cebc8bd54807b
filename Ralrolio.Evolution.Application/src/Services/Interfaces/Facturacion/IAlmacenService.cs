/*
 * Warehouse service contract: IBaseService for AlmacenDto, plus a location factory, two
 * per-company warehouse listings and a postal-code lookup.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion
{
    /// <summary>
    /// Interfaz del servicio de la entidad Almacen
    /// </summary>
    public interface IAlmacenService : IBaseService<AlmacenDto>
    {
        UbicacionDto NewUbicacion();
        IList<AlmacenDto> GetAllAlmacenesByEmpresa(EmpresaDto Empresa);
        /// <summary>
        /// Returns a single PoblacionDto for a postal-code string, not a list.
        /// </summary>
        PoblacionDto GetPoblacion(string codigoPostal);
        IList<AlmacenDto> GetAlmacenesDepositoByEmpresa(EmpresaDto Empresa);
    }
}
