/*
 * Declares the liquidación service over DatosLiquidacionDto. It fetches data for a list of workers
 * from a distribution range and a devengo period, calculates a LiquidacionDto, and deletes at
 * three scopes: the data of a ficha id, one DatosLiquidacionDto, or the liquidaciones of one data
 * item.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas
{
    public interface IDatosLiquidacionService : IBaseService<DatosLiquidacionDto>
    {
        IEnumerable<DatosLiquidacionDto> GetDatosLiquidaciones(IList<TrabajadorListadoDto> trabajadores,
            DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime periodoDevengo);

        void CalcularLiquidacion(LiquidacionDto liquidacionDto);

        void EliminarDatosLiquidaciones(int fichaId);

        void EliminarDatosLiquidacion(DatosLiquidacionDto datosLiquidacionDto);

        /// <summary>
        /// Takes both the parent DatosLiquidacionDto and a LiquidacionDto, while
        /// EliminarDatosLiquidacion takes only the parent.
        /// </summary>
        void EliminarLiquidaciones(DatosLiquidacionDto datoLiquidacion, LiquidacionDto liquidacionDto);
    }
}
