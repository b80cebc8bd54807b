/*
 * Holds a date, a decimal quantity and a description, marked by the attribute below as mapped from
 * the DiaVariacion entity.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora
{
    [MapFrom(typeof(DiaVariacion))]
    public class DiaVariacionDto
    {
        public DateTime Fecha { get; set; }
        /// <summary>
        /// Decimal keeps fractional amounts exact in base ten.
        /// </summary>
        public decimal Cantidad { get; set; }
        public string Descripcion { get; set; }
    }
}
