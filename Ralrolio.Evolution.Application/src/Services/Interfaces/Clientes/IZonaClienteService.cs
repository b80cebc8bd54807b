/*
 * Declares the client-zone service: the IBaseService operations for ZonaClienteDto, plus a bool
 * check for associated references and a listing per EmpresaDto.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Zona Cliente
    /// </summary>
    public interface IZonaClienteService : IBaseService<ZonaClienteDto>
    {
        bool TieneReferenciasAsociadas(ZonaClienteDto dto);

        IList<ZonaClienteDto> GetAllZonaClienteByEmpresa(EmpresaDto empresa);
    }
}
