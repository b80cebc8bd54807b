/*
 * Supplier version of the client service: ITerceroService bound to ProveedorDto and
 * ProveedorListDto, with per-company listing, full and reduced text search, and conversion to the
 * list DTO.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Proveedor
    /// </summary>
    public interface IProveedorService : ITerceroService<ProveedorDto, ProveedorListDto>
    {
        IList<ProveedorListDto> GetAllProveedorListByEmpresa(Dto.Empresas.EmpresaDto empresa);

        IList<ProveedorListDto> BuscarProveedoresListDto(string Busqueda, Dto.Empresas.EmpresaDto empresa);
        IList<ProveedorListDto> BuscarProveedoresListDtoReducido(string Busqueda, Dto.Empresas.EmpresaDto empresa);

        ProveedorListDto DtoToListDto(ProveedorDto proveedorDto);
        /// <summary>
        /// ProveedorDto must derive from TerceroDto to meet ITerceroService's constraint, so a
        /// ProveedorDto-typed argument binds to the more specific overload above.
        /// </summary>
        ProveedorListDto DtoToListDto(TerceroDto terceroDto);

        ProveedorDatosDto NewDatosProveedor();
       
    }
}
