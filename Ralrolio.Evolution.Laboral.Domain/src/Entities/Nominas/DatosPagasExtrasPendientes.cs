/*
 * Plain data holder with no behaviour: a code and a name, with a decimal day count and a decimal
 * amount.
 */
using Ralrolio.Core.Domain.Entities;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosPagasExtrasPendientes : Entity 
    {
        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public decimal Dias { get; set; }

        public decimal Importe { get; set; }
    }
}
