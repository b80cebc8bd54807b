using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Entidad que representa una cuenta de cotización de la empresa tanto a la Seguridad Social como a la Mutua de Accidentes Laborales.
    /// </summary>
    public class CuentaCotizacion : Entity
    {
        /// <summary>
        /// Defaults to the General type and to the first day of the current month, taken from the
        /// local clock when the object is created.
        /// </summary>
        public CuentaCotizacion()
        {
            Tipo = TipoCuentaCotizacionEnum.General;
            FechaDesde = DateTime.Now.StartOfMonth();
        }

        public TipoCuentaCotizacionEnum Tipo { get; set; }

        /// <summary>
        /// Codigo de la cuenta de cotización en la seguridad social
        /// </summary>
        public string Codigo { get; set; }

        public DateTime FechaDesde { get; set; }

        /// <summary>
        /// A null end date means the account is still in force.
        /// </summary>
        public DateTime? FechaHasta { get; set; }
        

        /// <summary>
        /// Representación para mostrar en el Desktop
        /// </summary>
        public override string ToString()
        {
            // Dates use the current culture's short format. A missing end date leaves "F.hasta:"
            // empty.
            return string.Format("{0} - F. desde:{1} - F.hasta:{2}", this.Codigo, this.FechaDesde.ToShortDateString(), this.FechaHasta.HasValue ? this.FechaHasta.Value.ToShortDateString() : string.Empty);
        }
    }
}
