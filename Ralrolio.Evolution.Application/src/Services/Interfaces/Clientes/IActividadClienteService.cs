/*
 * Declares the client-activity service: the IBaseService operations for ActividadClienteDto, plus
 * a per-company listing and a bool check for associated references.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Actividad Cliente
    /// </summary>
    public interface IActividadClienteService : IBaseService<ActividadClienteDto>
    {
        bool TieneReferenciasAsociadas(ActividadClienteDto dto);

        IList<ActividadClienteDto> GetAllActividadClienteByEmpresa(Dto.Empresas.EmpresaDto empresa);
    }
}
