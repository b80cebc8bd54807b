/*
 * A single dated entry inside a variation, with a quantity and an optional type, whose payable
 * amount depends on how the owning variation counts days.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class DiaVariacion : Entity
    {
        public DateTime Fecha { get; set; }
        public Decimal Cantidad { get; set; }
        public string Descripcion { get; set; }
        public DiaVariacionEnum? Tipo { get; set; }

        /// <summary>
        /// Full-day variations always count as 1. Partial-day variations treat Cantidad as a
        /// percentage, so 50 becomes 0.5 after Redondear. Any other variation returns Cantidad
        /// unchanged.
        /// </summary>
        public Decimal Importe(VariacionDiaYHora variacion)
        {
            if (variacion.EsVariacionDeDiasCompletos)
                return 1;
            if (variacion.EsVariacionDeDiasParciales)
                return (Cantidad / 100).Redondear();
            return Cantidad;
        }
    }
}
