/*
 * Certificate record for binding: description, NifCif, serial and a selection flag. Each setter
 * stores and notifies only when the new value differs, comparing strings by content and the flag
 * by value.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    [MapFrom(typeof (Certificado))]
    public class CertificadoDto : BaseDto
    {
        public CertificadoDto()
        {
        }

        private string descripcion;
        private string nifCif;
        private string serial;
        private bool isSelected;

        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                if (value != descripcion)
                {
                    descripcion = value;
                    NotifyOfPropertyChange("Descripcion");
                }
            }
        }
        public string NifCif
        {
            get { return nifCif; }
            set
            {
                if (value != nifCif)
                {
                    nifCif = value;
                    NotifyOfPropertyChange("NifCif");
                }
            }
        }
        public string Serial
        {
            get { return serial; }
            set
            {
                if (value != serial)
                {
                    serial = value;
                    NotifyOfPropertyChange("Serial");
                }
            }
        }

        /// <summary>
        /// IsSelected keeps selection state alongside the data and follows the same change-only
        /// notification.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        public override string ToString()
        {
            // Formats with the current culture, e.g. Descripcion "X" and NifCif "Y" give "X - Y";
            // a null part prints empty.
            return string.Format("{0} - {1}", Descripcion, NifCif);
        }
    }
}
