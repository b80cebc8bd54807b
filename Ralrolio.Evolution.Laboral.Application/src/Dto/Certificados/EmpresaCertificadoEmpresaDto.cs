/*
 * Holds the company data shown on a certificate: tax identifier, Social Security account code and
 * regime, activity code, company and workplace addresses, contact details and a signature file.
 * Only NifCif, CCC and Regimen raise a change notification from their setters. Every other
 * property is a plain stored value. Three read-only properties build display strings on each read
 * from the stored values: regime code joined to CCC, the leading part of CCC, and the "if
 * different" address joined to its locality.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    public class EmpresaCertificadoEmpresaDto : BaseDto
    {
        #region Private fields

        private string nifCif;
        private string ccc;
        private Regimen regimen;
        private string nombre;
        private string codigoEmpresa;
        private string cna;
        private string descripcionCnae;
        private string codigoVia;
        private string domicilioNombre;
        private string domicilioNumero;
        private string domicilioBloque;
        private string domicilioEscalera;
        private string domicilioPiso;
        private string domicilioPuerta;
        private string domicilioTelefono;
        private string localidad;
        private string provincia;
        private string codigoPostal;
        private string domicilioCentro;
        private string localidadCentro;
        private string provinciaCentro;
        private string codigoPostalCentro;
        private string email;
        private string fax;
        private string domicilioCentroFormattted;
        private string domicilioEmpresaFormattted;
        private string domicilioIfEsDistintoPrincipal;
        private string localidadIfEsDistintoPrincipal;
        private FileDto firma;

        #endregion

        /// <summary>
        /// Plain accessor with no change notification, unlike NifCif, CCC and Regimen; the same
        /// holds for CodigoEmpresa and the address, contact and signature properties below.
        /// </summary>
        public string Nombre { get => nombre; set => nombre = value; }

        /// <summary>
        /// The setter compares before assigning, so assigning the current value raises no
        /// notification. The name passed to NotifyOfPropertyChange must match the property name.
        /// </summary>
        [IsRequired]
        public string NifCif
        {
            get { return nifCif;  }
            set
            {
                if ( value != nifCif)
	            {
                     nifCif = value;
                     NotifyOfPropertyChange("NifCif");
                }
             }
        }

        public string CodigoEmpresa { get => codigoEmpresa; set => codigoEmpresa = value; }

        /// <summary>
        /// Carries IsRequired like NifCif and follows the same compare, assign, notify order;
        /// RegimenMasCCC and ProvinciaCCC both read it.
        /// </summary>
        [IsRequired]
        public string CCC
        {
            get { return ccc; }
            set
            {
                if (value != ccc)
                {
                    ccc = value;
                    NotifyOfPropertyChange("CCC");
                }
            }
        }

        public Regimen Regimen
        {
            get { return regimen; }
            set
            {
                // A Regimen instance is compared with !=, so whether a different but equivalent
                // instance counts as a change depends on how Regimen defines that operator.
                if (value != regimen)
                {
                    regimen = value;
                    NotifyOfPropertyChange("Regimen");
                }
            }
        }

        /// <summary>
        /// Computed on every read and never stored. The regime's Social Security code is added only
        /// when Regimen is not null, then CCC is appended directly with no separator.
        /// </summary>
        public string RegimenMasCCC
        {
            get
            {
                string strOut = string.Empty;
                if (Regimen != null)
                    strOut += regimen.CodigoSeguridadSocial.Safe();
                strOut += CCC.Safe();

                return strOut;
            }
        }

        /// <summary>
        /// Asks SubstringSafe for the part of CCC starting at index 0 with length 2. It is
        /// recomputed from CCC on each read.
        /// </summary>
        public string ProvinciaCCC
        {
            get
            {
                return CCC.Safe().SubstringSafe(0, 2);
            }
        }

        /// <summary>
        /// Backed by the field cna; DescripcionCNAE holds the matching description separately and
        /// is not derived from the code.
        /// </summary>
        public string CodigoCNAE { get => cna; set => cna = value; }
        public string DescripcionCNAE { get => descripcionCnae; set => descripcionCnae = value; }
        public string CodigoVia { get => codigoVia; set => codigoVia = value; }
        public string DomicilioNombre { get => domicilioNombre; set => domicilioNombre = value; }
        public string DomicilioNumero { get => domicilioNumero; set => domicilioNumero = value; }
        public string DomicilioBloque { get => domicilioBloque; set => domicilioBloque = value; }
        public string DomicilioEscalera { get => domicilioEscalera; set => domicilioEscalera = value; }
        public string DomicilioPiso { get => domicilioPiso; set => domicilioPiso = value; }
        public string DomicilioPuerta { get => domicilioPuerta; set => domicilioPuerta = value; }
        public string DomicilioTelefono { get => domicilioTelefono; set => domicilioTelefono = value; }
        public string Localidad { get => localidad; set => localidad = value; }
        public string Provincia { get => provincia; set => provincia = value; }
        public string CodigoPostal { get => codigoPostal; set => codigoPostal = value; }
        public string DomicilioCentro { get => domicilioCentro; set => domicilioCentro = value; }
        public string LocalidadCentro { get => localidadCentro; set => localidadCentro = value; }
        public string ProvinciaCentro { get => provinciaCentro; set => provinciaCentro = value; }

        public string CodigoPostalCentro { get => codigoPostalCentro; set => codigoPostalCentro = value; }

        public string Email { get => email; set => email = value; }

        public string Fax { get => fax; set => fax = value; }

        /// <summary>
        /// The formatted address values are set from outside. Nothing in this class builds them
        /// from the separate address fields.
        /// </summary>
        public string DomicilioCentroFormattted { get => domicilioCentroFormattted; set => domicilioCentroFormattted = value; }
        public string DomicilioEmpresaFormatted { get => domicilioEmpresaFormattted; set => domicilioEmpresaFormattted = value; }
        public string DomicilioIfEsDistintoPrincipal { get => domicilioIfEsDistintoPrincipal; set => domicilioIfEsDistintoPrincipal = value; }
        public string LocalidadIfEsDistintoPrincipal { get => localidadIfEsDistintoPrincipal; set => localidadIfEsDistintoPrincipal = value; }

        /// <summary>
        /// Joins the two "if different" values with one space, then trims. When one part comes back
        /// empty, the leftover space at the edge is removed. For example, empty and "Centro" gives
        /// "Centro".
        /// </summary>
        public string DomicilioLocalidadIfDistinto
        {
            get
            {
                return string.Format("{0} {1}", DomicilioIfEsDistintoPrincipal.Safe(), LocalidadIfEsDistintoPrincipal.Safe()).Trim() ;
            }
        }

        /// <summary>
        /// The signature file as a FileDto; it is stored without comparison or notification.
        /// </summary>
        public FileDto Firma { get => firma; set => firma = value; }
    }
}
