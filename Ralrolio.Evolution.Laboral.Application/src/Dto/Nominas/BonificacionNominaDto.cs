/*
 * Carries one payroll bonus mapped from its domain entity: amount, description, validity dates and
 * integer codes. The properties are plain stores with no change notification, and Periodo is the
 * only derived value.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(BonificacionNomina))]
    public class BonificacionNominaDto:BaseDto
    {
        private decimal importe;
        private string descripcion;
        private DateTime inicio;
        private DateTime fin;
        private int codigo;
        private int claveIncentivo;
        private int identificador;

        public decimal Importe
        {
            get { return this.importe; }
            set { this.importe = value; }
        }

        public string Descripcion { 
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        public DateTime Inicio { 
            get { return this.inicio; }
            set { this.inicio = value; }
        }

        public DateTime Fin { 
            get { return this.fin; }
            set { this.fin = value; }
        }

        /// <summary>
        /// Read-only and rebuilt on every read by joining the short date strings of Inicio and Fin
        /// with " - ". The dates follow the current culture's short date format, and a date that
        /// was never assigned shows as the short date of DateTime.MinValue.
        /// </summary>
        public string Periodo
        {
            get
            {
                return string.Format("{0} - {1}",this.Inicio.ToShortDateString(),this.Fin.ToShortDateString());
            }
        }

        public int Codigo { 
            get { return this.codigo; }
            set { this.codigo = value; }
        }

        public int ClaveIncentivo
        {
            get { return this.claveIncentivo; }
            set { this.claveIncentivo = value; }
        }

        public int Identificador { 
            get { return this.identificador; }
            set { this.identificador = value; }
        }
    }
}
