/*
 * Service contract for Familia2 records. It extends both base-service forms with one DTO and adds
 * a company query, a factory and a reference check.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface IFamilia2Service : IBaseService<Familia2Dto>, IBaseService<Familia2Dto, Familia2Dto>
    {
        IList<Familia2Dto> GetAllFamilias2ByEmpresa(EmpresaDto Empresa);
        /// <summary>
        /// Unlike the parameterless factories in the other contracts, this one takes the selected
        /// company.
        /// </summary>
        Familia2Dto NewDto(EmpresaDto selectedEmpresa);
        bool TieneReferenciasAsociadas(Familia2Dto dto);
    }
}
