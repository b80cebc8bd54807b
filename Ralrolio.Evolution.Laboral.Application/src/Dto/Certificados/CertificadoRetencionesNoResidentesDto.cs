/*
 * Plain data holder for a certificate: text fields for parties, address and filing details,
 * decimal amounts, and signature data. Day, month and year are not stored: they are read-only and
 * recomputed from the local system clock on every access, so each read reflects the moment it
 * happens.
 */
using Ralrolio.Core.Application.Dto;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    public class CertificadoRetencionesNoResidentesDto
    {
        public string Ejercicio { get; set; }
        public string FechaInicio { get; set; }
        public string FechaFinalizacion { get; set; }

        /// <summary>
        /// Identity fields for the payee and the payer are free text, with no format checks applied
        /// here.
        /// </summary>
        public string NifPerceptor { get; set; }
        public string NombrePerceptor { get; set; }
        public string NifPagador { get; set; }
        public string NombrePagador { get; set; }


        public string Calle { get; set; }
        public string ViaPublica { get; set; }

        public string Numero { get; set; }
        public string Esc { get; set; }
        public string Piso { get; set; }
        public string Prta { get; set; }
        public string Telefono { get; set; }
        public string Municipio { get; set; }
        public string Provincia { get; set; }
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Only the amounts are numeric; every date and identifier in this class is kept as a
        /// string.
        /// </summary>
        public decimal Retenciones { get; set; }
        public decimal ImporteIntegro { get; set; }
        public decimal IngresosACuenta { get; set; }
        public decimal Valoracion { get; set; }

        public string FechaPresentacion { get; set; }
        public string AgenciaTributaria { get; set; }
        public string NumeroJustificante { get; set; }

        public string Ciudad { get; set; }
        /// <summary>
        /// Returns the current day without padding, so the 5th of a month gives "5", not "05".
        /// </summary>
        public string Dia
        {
            get
            {
                return DateTime.Now.Day.ToString();
            }
        }
        /// <summary>
        /// The "MMMM" pattern gives the full month name in the current culture's language, not its
        /// number.
        /// </summary>
        public string Mes
        {
            get
            {
                return DateTime.Today.ToString("MMMM");
            }
        }
        public string Anyo
        {
            get
            {
                return DateTime.Now.Year.ToString();
            }
        }

        public string Firma { get; set; }
        /// <summary>
        /// The signature is held twice: once as text and once as a file object for the company's
        /// signature.
        /// </summary>
        public FileDto FirmaEmpresa { get; set; }

    }
}
