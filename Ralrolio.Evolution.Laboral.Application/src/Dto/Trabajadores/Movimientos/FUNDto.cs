using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento FUN: descripción de las funciones del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(FUN))]
    public class FUNDto : BaseDto
    {
        public string CabeceraSegmentoFUN
        {
            get { return "FUN"; }
        }

        public string DescripcionFunciones { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoFUN
                + DescripcionFunciones.Safe();
        }
    }
}
