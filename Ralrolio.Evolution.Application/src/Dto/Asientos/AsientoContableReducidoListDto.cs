/*
 * Reduced listing row: header values, TipoDiario as text, and NumeroDeApuntes as a count in place
 * of the lines themselves.
 */
using Ralrolio.Core.Application.Dto.Base;
using System;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    public class AsientoContableReducidoListDto : BaseDto
    {
        public int NumeroAsiento { get; set; }
        public DateTime? Fecha { get; set; }
        public DateTime? FechaGrabacion { get; set; }
        public string Usuario { get; set; }
        public string TipoDiario { get; set; }
        public int NumeroDeApuntes { get; set; }
    }
}
