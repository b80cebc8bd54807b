/*
 * Extends the Convenio list row with selection and subscription state, and is mapped from
 * ConvenioSuscrito. Its setters cascade: selecting stamps FechaSuscripcion and deselecting clears
 * it, while marking IsBaja derives FechaBajaSuscripcion from FechaSuscripcion and unmarking clears
 * it. IsBajaSelectable is computed from IsSelected and IsSuscrito. Each notifying setter raises
 * its events only when the value actually changes.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(ConvenioSuscrito))]
    public class ConvenioWebListDto : ConvenioListDto
    {
        #region Propiedades

        private bool isSelected;
        public  bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // The equality guard stops a repeated assignment of the same value from re-raising
                // events or touching the subscription date.
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                    // IsBajaSelectable has no setter of its own, so a change to IsSelected has to
                    // announce it.
                    NotifyOfPropertyChange(() => IsBajaSelectable);
                    // Selecting keeps an existing FechaSuscripcion and stamps DateTime.Now only
                    // when none is set; deselecting always clears it, so a later reselection gets
                    // a fresh timestamp.
                    if (value && !FechaSuscripcion.HasValue) FechaSuscripcion = DateTime.Now ;
                    if (!value) FechaSuscripcion = null;
                }
            }
        }

        private bool isSelectable;
        public bool IsSelectable
        {
            get { return isSelectable; }
            set
            {
                if (isSelectable != value)
                {
                    isSelectable = value;
                    NotifyOfPropertyChange("IsSelectable");
                }
            }
        }

        private bool isSuscrito;
        public bool IsSuscrito
        {
            get { return isSuscrito; }
            set
            {
                if (isSuscrito != value)
                {
                    isSuscrito = value;
                    NotifyOfPropertyChange("IsSuscrito");
                }
            }
        }

        private string urlPdf;
        public string UrlPdf
        {
            get { return urlPdf; }
            set
            {
                // Stores the value without raising a change notification, unlike the flags above.
                if(urlPdf != value)
                {
                    urlPdf = value;
                }
            }
        }
        
        private DateTime? fechaSuscripcion;
        public DateTime? FechaSuscripcion
        {
            get { return fechaSuscripcion; }
            set
            {
                if (fechaSuscripcion != value)
                {
                    fechaSuscripcion = value;
                    NotifyOfPropertyChange("FechaSuscripcion");
                }
            }
        }

        private DateTime? fechaBajaSuscripcion;
        public DateTime? FechaBajaSuscripcion
        {
            get { return fechaBajaSuscripcion; }
            set
            {
                if (fechaBajaSuscripcion != value)
                {
                    fechaBajaSuscripcion = value;
                    NotifyOfPropertyChange("FechaBajaSuscripcion");
                }
            }
        }

        private bool isBaja;
        public bool IsBaja
        {
            get
            {
                return isBaja;
            }
            set
            {
                if (isBaja != value)
                {
                    isBaja = value;
                    NotifyOfPropertyChange("IsBaja");
                    // The leave date is set only when the row is selected and subscribed, has no
                    // leave date yet and has a subscription date; it falls one year after that
                    // date, and AddYears turns a February 29 into February 28.
                    if (value && IsSelected && IsSuscrito && !FechaBajaSuscripcion.HasValue && FechaSuscripcion.HasValue) FechaBajaSuscripcion = FechaSuscripcion.Value.AddYears(1);
                    // Unmarking clears the leave date, so marking again recomputes it from the
                    // current FechaSuscripcion.
                    if (!value) FechaBajaSuscripcion = null;
                }
            }
        }

        /// <summary>
        /// Computed on each read; the IsSelected setter raises its change notification.
        /// </summary>
        public bool IsBajaSelectable
        {
            get
            {
                return IsSelected && IsSuscrito;
            }
        }


        
        private string codigoWebExterno;
        public string CodigoWebExterno
        {
            get
            {
                return codigoWebExterno;
            }
            set
            {
                // Assigned with no equality check and no notification; ToString below shows this
                // value in place of Codigo.
                codigoWebExterno = value;
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Same layout as the base, but it leads with CodigoWebExterno, so a row with no web code
        /// renders as " - Descripcion - Anyo".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1} - {2}", CodigoWebExterno, Descripcion, Anyo);
        }
        #endregion
    }
}
