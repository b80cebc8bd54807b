/*
 * Plain entity with an integer code and a description, created only within this assembly or by
 * derived types, with no validation.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class TipoTrabajadoresExcluidosCotizacionDesempleo : Entity
    {
        protected internal TipoTrabajadoresExcluidosCotizacionDesempleo()
        {
        }

        public Int32 Codigo { get; set; }

        public String Descripcion { get; set; }

    }
}
