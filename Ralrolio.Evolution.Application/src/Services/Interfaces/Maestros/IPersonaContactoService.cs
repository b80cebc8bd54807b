/*
 * Extends the base service for PersonaContactoDto with five parameterless lookups returning
 * ProvinciaDto, PoblacionDto, TipoNumeroDto, CalificacionNumeroDto and TipoViaDto lists.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface IPersonaContactoService : IBaseService<PersonaContactoDto>
    {
        IList<ProvinciaDto> GetProvincias();

        IList<PoblacionDto> GetPoblaciones();

        IList<TipoNumeroDto> GetTiposNumero();

        IList<CalificacionNumeroDto> GetCalificacionesNumero();

        IList<TipoViaDto> GetTiposVia();

        /// <summary>
        /// Takes an EmpresaSelectableDto rather than an EmpresaDto, so an item returned by
        /// IEmpresaService.GetAllEmpresas can be passed in directly.
        /// </summary>
        IList<PersonaContactoDto> GetAllPersonaContactoByEmpresa(EmpresaSelectableDto Empresa);
    }
}
