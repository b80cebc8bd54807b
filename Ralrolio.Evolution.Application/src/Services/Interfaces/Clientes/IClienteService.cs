/*
 * Specialises ITerceroService for clients, inheriting its shared factories and lookups typed with
 * ClienteDto and ClienteListDto. It adds a per-company listing, text search in a full and a
 * reduced form, and a conversion to the list DTO.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Cliente
    /// </summary>
    public interface IClienteService : ITerceroService<ClienteDto, ClienteListDto>
    {
        IList<ClienteListDto> GetAllClienteListByEmpresa(Dto.Empresas.EmpresaDto empresa);

        IList<ClienteListDto> BuscarClientesListDto(string Busqueda, Dto.Empresas.EmpresaDto empresa);

        IList<ClienteListDto> BuscarClientesListDtoReducido(string Busqueda, Dto.Empresas.EmpresaDto empresa);

        /// <summary>
        /// Takes the base TerceroDto rather than ClienteDto, so any third-party DTO can be passed
        /// in.
        /// </summary>
        ClienteListDto DtoToListDto(TerceroDto clienteDto);

        ClienteDatosDto NewDatosCliente();
    }
}
