/*
 * Extends the base service for TipoContactoDto with a bool check on one TipoContactoDto and a
 * TipoContactoDto listing scoped to one EmpresaDto.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface ITipoContactoService : IBaseService<TipoContactoDto>
    {
        bool TieneReferenciasAsociadas(TipoContactoDto dto);

        IList<TipoContactoDto> GetAllTipoContactoByEmpresa(EmpresaDto empresa);
    }
}
