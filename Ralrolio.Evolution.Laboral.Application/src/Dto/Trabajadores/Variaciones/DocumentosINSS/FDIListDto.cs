/*
 * A pick-list row for one pending INSS document. IsSelected raises a property-change notice only
 * when its value really changes, so a bound view refreshes once per toggle. The other properties
 * are plain values, and Documento carries the document itself.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Documento del INSS (FDI) pendiente de enviar, en la lista para elegir los que van al fichero.
    /// </summary>
    public class FDIListDto : BaseDto
    {
        private bool isSelected;

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // Setting the current value again returns here, before the field or any
                // notification is touched.
                if (Equals(value, this.isSelected)) return;
                this.isSelected = value;
                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }

        public string Empresa { get; set; }

        public string Trabajador { get; set; }

        public int NumeroFicha { get; set; }

        public DateTime? FechaBaja { get; set; }

        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaParteConfirmacion { get; set; }

        public FDIDto Documento { get; set; }
    }
}
