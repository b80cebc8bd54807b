using System;
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// One affiliation movement. It holds the company-level segments once, plus any number of
    /// worker blocks.
    /// </summary>
    public class AFI : Entity
    {
        /// <summary>
        /// Constructor por defecto
        /// </summary>
        public AFI()
        {
            // Starting with an empty list lets AddDatosTrabajador append without a null check.
            // Assigning null to the property later would break that.
            DatosTrabajadores = new List<DatosTrabajadorAFI>();
        }

        /// <summary>
        /// Estado del movimiento desde la generación hasta la comunicación.
        /// </summary>
        public EstadoEnum Estado { get; set; }

        /// <summary>
        /// Fecha del movimiento.
        /// </summary>
        public DateTime FechaMovimiento { get; set; }

        /// <summary>
        /// Company and regime segment. It is shared by every worker listed in DatosTrabajadores.
        /// </summary>
        public virtual EMP IdentificadorEmpresa { get; set; }

        public virtual RZS RazonSocial { get; set; }

        public virtual EXC ExplotacionClaves { get; set; }

        public virtual FCE FechasControlEmpresa { get; set; }

        public virtual PES PeculiaridadesSolicitadas { get; set; }

        public virtual IList<DatosTrabajadorAFI> DatosTrabajadores { get; set; }

        /// <summary>
        /// The padded action code of the movement, as its worker blocks carry it (FAB.Accion).
        /// </summary>
        public string TipoMovimientoAfiliacion
        {
            get
            {
                return DatosTrabajadores == null ? null : DatosTrabajadores.Where(d => d.FechasAltaBaja != null).Select(d => d.FechasAltaBaja.Accion).FirstOrDefault();
            }
        }

        /// <summary>
        /// Appends one worker block and returns this same movement, so calls can be chained.
        /// </summary>
        public AFI AddDatosTrabajador(DatosTrabajadorAFI datosTrabajador)
        {
            // A null block is rejected, so DatosTrabajadores never holds null entries added
            // through this method.
            if (datosTrabajador == null)
            {
                throw new ArgumentNullException("datosTrabajadorAFI");
            }

            DatosTrabajadores.Add(datosTrabajador);

            return this;
        }
    }
}
