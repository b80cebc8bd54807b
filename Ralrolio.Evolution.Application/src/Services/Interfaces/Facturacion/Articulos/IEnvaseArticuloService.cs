/*
 * Service contract for article containers: both base-service forms over one DTO, plus creation of
 * a package DTO and two company-scoped queries.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface IEnvaseArticuloService : IBaseService<EnvaseArticuloDto>, IBaseService<EnvaseArticuloDto, EnvaseArticuloDto>
    {
        PaqueteArticuloDto NewPaqueteArticulo();
        IList<EnvaseArticuloDto> GetAllEnvaseArticuloByEmpresa(EmpresaDto Empresa);
        /// <summary>
        /// Returns article list DTOs rather than containers, scoped to the given company.
        /// </summary>
        IList<ArticuloListDto> GetAllArticuloByEmpresa(EmpresaDto Empresa);
    }
}
