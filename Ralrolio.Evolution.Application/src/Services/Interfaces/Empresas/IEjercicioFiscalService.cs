/*
 * Fiscal-year service contract: IBaseService for EjercicioFiscalDto, plus bool checks for
 * associated references and for whether a fiscal year exists for a company.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Empresas
{
    /// <summary>
    /// Interfaz del servicio de la entidad Ejercicio fiscal
    /// </summary>
    public interface IEjercicioFiscalService : IBaseService<EjercicioFiscalDto>
    {
        bool TieneReferenciasAsociadas(EjercicioFiscalDto dto);

        bool ExisteEjercicioFiscal(EmpresaDto empresa, EjercicioFiscalDto ejercicioFiscal);
        /// <summary>
        /// Takes no company, and returns distinct years as EjercicioFiscalDto items.
        /// </summary>
        IList<EjercicioFiscalDto> GetAllDistinctYear();
    }
}
