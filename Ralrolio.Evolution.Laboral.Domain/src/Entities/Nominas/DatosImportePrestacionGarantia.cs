/*
 * One summary line, filled by DatosCalculoPeriodosIT from grouped amounts: its type, the item
 * count as NumDias, the shared percentage and the summed amount.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosImportePrestacionGarantia : Entity
    {
        public TipoImportePrestacionesGarantiasEnum Tipo { get; set; }
        public decimal NumDias { get; set; }
        public decimal Porcentaje { get; set; }
        public decimal Importe { get; set; }
    }
}
