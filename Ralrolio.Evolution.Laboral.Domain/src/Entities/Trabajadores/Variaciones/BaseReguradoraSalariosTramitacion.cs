/*
 * Persisted entity that stores a date range from Inicio to Fin, along with a set of decimal base
 * and gross amount figures. It has no behaviour of its own.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class BaseReguradoraSalariosTramitacion : Entity
    {
        public DateTime Inicio { get; set; }
        public DateTime Fin { get; set; }
        public decimal BCC { get; set; }        
        public decimal BCP { get; set; }
        public decimal ImporteBruto { get; set; }
        public decimal BRDCC { get; set; }
        public decimal BRDCP { get; set; }
        public decimal BRDHorasExtra { get; set; }

        public BaseReguradoraSalariosTramitacion()
        {
        }
    }
}
