/*
 * Carries one accounting entry line for editing. Most setters raise a change notification on every
 * assignment, even when the value is unchanged. SubcuentaString is derived from the selected
 * Subcuenta whenever one is set, so the text and the object stay in step on read. Equals compares
 * this DTO with an ApunteContable entity field by field, and any other argument falls back to the
 * base comparison.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Asientos;

using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(ApunteContable))]
    public class ApunteContableDto : BaseDto
    {
        private int numeroApunte;
        private string factura;
        private string subcuentaString;
        private string subcuentaLaboral;
        private string contrapartida;
        private string concepto;
        private decimal? debe;
        private decimal? haber;
        private string tituloSubcuenta;
        private string referencia;
        private CuentaContableEmpresaListDto subcuenta;
        /// <summary>
        /// Not notified and not compared in Equals; the constructor sets it to false, which is also
        /// the field's default.
        /// </summary>
        private bool agregado;

        public ApunteContableDto()
        {
            Agregado = false;
        }

        public bool Agregado
        {
            get => agregado;
            set => agregado = value;
        }

        public int NumeroApunte
        {
            get
            {
                return numeroApunte;
            }
            set
            {
                numeroApunte = value;
                NotifyOfPropertyChange("NumeroApunte");
            }
        }

        /// <summary>
        /// The length limit is checked by validation, not by the setter, which stores a string of
        /// any length.
        /// </summary>
        [StringLength(25)]
        public string Factura
        {
            get
            {
                return factura;
            }
            set
            {
                factura = value;
                NotifyOfPropertyChange("Factura");
            }
        }

        /// <summary>
        /// Auto-property, so changing it raises no notification, unlike the backed properties.
        /// </summary>
        [StringLength(20)]
        public string Documento { get; set; }

        [IsRequired]
        public string SubcuentaString
        {
            get
            {
                // When Subcuenta is set, a read takes Subcuenta.Subcuenta and writes it back into
                // the field without a notification, so a value set earlier is replaced on the next
                // read. With no Subcuenta, a null field reads as an empty string. Example: with
                // the field holding text and a Subcuenta selected, a read returns the Subcuenta's
                // value and overwrites the field.
                subcuentaString = Subcuenta != null ? Subcuenta.Subcuenta : string.IsNullOrEmpty(subcuentaString) ? string.Empty : subcuentaString;
                return subcuentaString;
            }
            set
            {
                subcuentaString = value;
                NotifyOfPropertyChange("SubcuentaString");
            }
        }

        public string SubcuentaLaboral
        {
            get
            {
                return subcuentaLaboral;
            }
            set
            {
                subcuentaLaboral = value;
                NotifyOfPropertyChange("SubcuentaLaboral");
            }
        }

        public string Contrapartida
        {
            get
            {
                return contrapartida;
            }
            set
            {
                contrapartida = value;
                NotifyOfPropertyChange("Contrapartida");
            }
        }

        public string Concepto
        {
            get
            {
                return concepto;
            }
            set
            {
                concepto = value;
                NotifyOfPropertyChange("Concepto");
            }
        }

        public decimal? Debe
        {
            get
            {
                return debe;
            }
            set
            {
                debe = value;
                NotifyOfPropertyChange("Debe");
            }
        }

        public decimal? Haber
        {
            get
            {
                return haber;
            }
            set
            {
                haber = value;
                NotifyOfPropertyChange("Haber");
            }
        }

        public string TituloSubcuenta
        {
            get
            {
                return tituloSubcuenta;
            }
            set
            {
                tituloSubcuenta = value;
                NotifyOfPropertyChange("TituloSubcuenta");
            }
        }

        public string Referencia
        {
            get
            {
                return referencia;
            }
            set
            {
                referencia = value;
                NotifyOfPropertyChange("Referencia");
            }
        }

        /// <summary>
        /// Not notified on change; Equals compares it only by Id.
        /// </summary>
        public CentroDeCosteDto CentroDeCoste { get; set; }

        [StringLength(20)]
        public string Auxiliar1 { get; set; }

        [StringLength(20)]
        public string Auxiliar2 { get; set; }

        /// <summary>
        /// Both this property and SubcuentaString carry IsRequired, and the string reads from this
        /// one when it is set.
        /// </summary>
        [IsRequired]
        public CuentaContableEmpresaListDto Subcuenta
        {
            get
            {
                return subcuenta;
            }
            set
            {
                subcuenta = value;
                NotifyOfPropertyChange("Subcuenta");
            }
        }

        public override string ToString()
        {
            // Shows only the entry number, formatted in the current culture.
            return string.Format(CultureInfo.CurrentCulture, "{0}", NumeroApunte);
        }

        public override bool Equals(object obj)
        {
            // Only an ApunteContable entity gets the field comparison; another DTO of this type
            // goes to base.Equals.
            if (!(obj is ApunteContable))
                return base.Equals(obj);
            var apuntePrueba = (ApunteContable)obj;
            // The cost centres must both be null, or both be set with the same Id; one null and
            // one set returns false. Example: both null passes on to the field checks, while this
            // side set with Id 3 and the entity's null fails at once.
            if (!((apuntePrueba.CentroDeCoste == null && CentroDeCoste != null) ||
                  (apuntePrueba.CentroDeCoste != null && CentroDeCoste == null)) &&
                (!(apuntePrueba.CentroDeCoste != null && CentroDeCoste != null) ||
                 apuntePrueba.CentroDeCoste.Id == CentroDeCoste.Id))
            {
                // Fields are compared in turn, and the first difference returns false. Debe and
                // Haber compare as nullable decimals, so null equals null but null differs from
                // zero. Subcuenta, SubcuentaString, SubcuentaLaboral, TituloSubcuenta and Agregado
                // are not compared.
                if (apuntePrueba.NumeroApunte != NumeroApunte)
                {
                    return false;
                }
                else if (apuntePrueba.Auxiliar1 != Auxiliar1)
                {
                    return false;
                }
                else if (apuntePrueba.Auxiliar2 != Auxiliar2)
                {
                    return false;
                }
                else if (apuntePrueba.Concepto != Concepto)
                {
                    return false;
                }
                else if (apuntePrueba.Contrapartida != Contrapartida)
                {
                    return false;
                }
                else if (apuntePrueba.Debe != Debe)
                {
                    return false;
                }
                else if (apuntePrueba.Documento != Documento)
                {
                    return false;
                }
                else if (apuntePrueba.Factura != Factura)
                {
                    return false;
                }
                else if (apuntePrueba.Haber != Haber)
                {
                    return false;
                }
                else if (apuntePrueba.Referencia != Referencia)
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
