/*
 * Plain entity with only a string code and description, with no validation and no domain
 * signature.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class BonificacionImporte : Entity
    {
        protected internal BonificacionImporte()
        {
        }

        public String Codigo { get; set; }

        public String Descripcion { get; set; }
    }
}
