/*
 * Carries one worker's amount for the continuous-training bonus, marked for mapping from the
 * TrabajadorBonificacionFormacionContinua entity, and tracks whether a user typed that amount or
 * it was computed. Setting Importe through its property marks ModificacionManual true, while
 * AssignImporteCalculado writes the amount directly and clears the flag.
 */
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(TrabajadorBonificacionFormacionContinua))]
    public class TrabajadorBonificacionFormacionContinuaDto : BaseDto
    {
        #region Variables/propiedades/campos 

        private TrabajadorListDto trabajador;
        private decimal importe;
        private bool modificacionManual;

        public TrabajadorListDto Trabajador
        {
            get { return this.trabajador; }
            set { if (value != this.trabajador) { this.trabajador = value; this.NotifyOfPropertyChange(() => Trabajador); } }
        }

        public decimal Importe
        {
            get { return this.importe; }
            set
            {
                if (value != this.importe)
                {
                    this.importe = value;
                    this.NotifyOfPropertyChange(() => Importe);
                    // Only a real change marks the amount as manual; assigning the same value
                    // leaves the flag as it was.
                    this.ModificacionManual = true;
                }
            }
        }

        public bool ModificacionManual
        {
            get { return this.modificacionManual; }
            set { if (value != this.modificacionManual) { this.modificacionManual = value; this.NotifyOfPropertyChange(() => ModificacionManual); } }
        }
        

        #endregion

        #region Metodos

        public void AssignImporteCalculado(decimal importeCalculado)
        {
            // Writes the field, not the property, so the setter does not turn ModificacionManual
            // back to true; Importe is notified after the flag is cleared, even when the amount is
            // unchanged.
            this.importe = importeCalculado;
            this.ModificacionManual = false;
            this.NotifyOfPropertyChange(() => Importe);
        }

        public override string ToString()
        {
            // Example: worker code A1 with Importe 12.5 gives "A1 - 12.5" in a culture that uses a
            // point and "A1 - 12,5" in one that uses a comma; a null worker gives " - 12.5".
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Trabajador != null ? Trabajador.CodigoTrabajador : string.Empty, Importe);
        }

        #endregion
    }
}
