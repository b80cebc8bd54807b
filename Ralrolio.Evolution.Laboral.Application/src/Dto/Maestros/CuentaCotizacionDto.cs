using System;
using System.ComponentModel.DataAnnotations;

using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa una Cuenta de cotización
    /// </summary>
    [MapFrom(typeof(CuentaCotizacion))]
    public class CuentaCotizacionDto : BaseDto
    {
        private TipoCuentaCotizacionEnum tipo;
        private string codigo;
        private string digitoProvincia;
        private string codigoSinDigitoControl;
        private string digitoControl;
        private DateTime fechaDesde;
        private DateTime? fechaHasta;

        /// <summary>
        /// Constructor
        /// </summary>
        public CuentaCotizacionDto() : base()
        {
            // New accounts default to the contribution type and start on the first day of the
            // current month.
            this.Tipo = TipoCuentaCotizacionEnum.General;
            this.FechaDesde = DateTime.Now.StartOfMonth();
        }

        /// <summary>
        /// Tipo
        /// </summary>
        public TipoCuentaCotizacionEnum Tipo
        {
            get { return this.tipo; }
            set
            {
                if (value != this.tipo)
                {
                    this.tipo = value;
                    this.NotifyOfPropertyChange(() => this.Tipo);
                }
            }
        }

        /// <summary>
        /// Código
        /// </summary>
        public string Codigo
        {
            // The getter rebuilds the code from its three parts and stores it, so the field always
            // mirrors them; e.g. "28", "1234567" and "89" give "28123456789".
            get { return this.codigo = this.DigitoProvincia + this.CodigoSinDigitoControl + this.DigitoControl; }
            set
            {
                // The control digit is assigned last because setting the province or the
                // sequential recalculates it, and this way the digits taken from the incoming code
                // win. A code too short to carry them keeps the recalculated digit.
                this.codigo = value;
                this.DigitoProvincia = GetDigitoProvincia(value);
                this.CodigoSinDigitoControl = GetCuentaCotizacionSinDigitos(value);
                if (String.IsNullOrEmpty(value) || value.Length >= 11)
                {
                    this.DigitoControl = GetDigitoControl(value);
                }
                this.NotifyOfPropertyChange(() => this.Codigo);
            }
        }

        /// <summary>
        /// Fecha desde
        /// </summary>
        public DateTime FechaDesde
        {
            get { return this.fechaDesde; }
            set
            {
                if (value != this.fechaDesde)
                {
                    this.fechaDesde = value;
                    this.NotifyOfPropertyChange(() => this.FechaDesde);
                }
            }
        }

        /// <summary>
        /// FechaHasta
        /// </summary>
        public DateTime? FechaHasta
        {
            get { return this.fechaHasta.HasValue ? new DateTime?(this.fechaHasta.Value) : (DateTime?)null; }
            set
            {
                if (value != this.fechaHasta)
                {
                    this.fechaHasta = value;
                    this.NotifyOfPropertyChange(() => this.FechaHasta);
                }
            }
        }

        /// <summary>
        /// Dígito de la provincia donde se han abierto los libros de visita de la cuenta de cotización
        /// </summary>
        [StringLength(2)]
        public string DigitoProvincia
        {
            get { return this.digitoProvincia; }
            set
            {
                if (value != this.digitoProvincia)
                {
                    if (String.IsNullOrEmpty(value))
                    {
                        // FillWithZeros returns an empty string for null or empty input, so a
                        // cleared province is stored as empty, not as "00".
                        digitoProvincia = FillWithZeros(value, 2);
                    }
                    else if (value.Length < 2)
                    {
                        // The second argument is how many zeros to prepend, not the target length:
                        // "5" gets 2 - 1 = 1 zero and becomes "05".
                        digitoProvincia = FillWithZeros(value, 2 - value.Length);
                    }
                    else
                    {
                        digitoProvincia = value;
                    }
                    this.NotifyOfPropertyChange(() => this.DigitoProvincia);
                    // Changing the province recalculates the control digit through its setter,
                    // which raises its own notifications before Codigo is notified here.
                    this.CalculateDigitoControl();
                    this.NotifyOfPropertyChange(() => this.Codigo);
                }
            }
        }

        /// <summary>
        /// Secuencial numérico que identifica la cuenta de cotización en cada provincia.
        /// </summary>
        [StringLength(7)]
        public string CodigoSinDigitoControl
        {
            get { return this.codigoSinDigitoControl; }
            set
            {
                if (value != this.codigoSinDigitoControl)
                {
                    if (String.IsNullOrEmpty(value))
                    {
                        this.codigoSinDigitoControl = FillWithZeros(value, 7);
                    }
                    else if (value.Length < 7)
                    {
                        // "123" gets 7 - 3 = 4 zeros and becomes "0000123".
                        this.codigoSinDigitoControl = FillWithZeros(value, 7 - value.Length);
                    }
                    else
                    {
                        this.codigoSinDigitoControl = value;
                    }
                    this.NotifyOfPropertyChange(() => this.CodigoSinDigitoControl);
                    // Changing the sequential also recalculates the control digit.
                    this.CalculateDigitoControl();
                    this.NotifyOfPropertyChange(() => this.Codigo);
                }
            }
        }

        /// <summary>
        /// Dígito de control de la cuenta de cotización como elemento de control ante la eventualidad de error en la consignación de un código de reciente apertura.
        /// </summary>
        [StringLength(2)]
        public string DigitoControl
        {
            get { return this.digitoControl; }
            set
            {
                if (value != this.digitoControl)
                {
                    if (String.IsNullOrEmpty(value))
                    {
                        this.digitoControl = FillWithZeros(value, 2);
                    }
                    else if (value.Length < 2)
                    {
                        this.digitoControl = FillWithZeros(value, 2 - value.Length);
                    }
                    else
                    {
                        this.digitoControl = value;
                    }
                    this.NotifyOfPropertyChange(() => this.DigitoControl);
                    this.NotifyOfPropertyChange(() => this.Codigo);
                }
            }
        }

        /// <summary>
        /// Rellena con ceros por la izquierda hasta la longitud indicada
        /// </summary>
        /// <param name="cadena">cadena de origen</param>
        /// <param name="longitud">longitud a rellenar</param>
        /// <returns>cadena relleneda de ceros</returns>
        private static string FillWithZeros(string cadena, int longitud)
        {
            // longitud is the number of zeros added on the left, whatever the length of cadena.
            if (string.IsNullOrEmpty(cadena))
            {
                cadena = String.Empty;
            }
            else
            {
                for (var i = 0; i < longitud; i++)
                {
                    cadena = "0" + cadena;
                }                
            }
            return cadena;
        }

        /// <summary>
        /// Recupera el código de provincia a partir de la cuenta de cotización
        /// </summary>
        /// <param name="cuentaCotizacion">cuenta de cotización</param>
        /// <returns>código de provincia</returns>
        private static string GetDigitoProvincia(string cuentaCotizacion)
        {
            if (string.IsNullOrEmpty(cuentaCotizacion))
            {
                return String.Empty;
            }
            else if (cuentaCotizacion.Length < 2)
            {
                // Input shorter than two characters is returned whole as the province.
                return cuentaCotizacion.Substring(0, cuentaCotizacion.Length);
            }
            else
                return cuentaCotizacion.Substring(0, 2);
        }

        /// <summary>
        /// Recupera el código de cuenta de cotización sin el dígito de provincia y el dígito de control
        /// </summary>
        /// <returns>código de cuenta de cotización sin los dígitos de provincia y control</returns>
        private static string GetCuentaCotizacionSinDigitos(string cuentaCotizacion)
        {
            if (string.IsNullOrEmpty(cuentaCotizacion))
                return cuentaCotizacion;
            else if (cuentaCotizacion.Length == 7)
            {
                // A value of exactly seven characters is taken as the sequential alone, with no
                // province or control digits.
                return cuentaCotizacion;
            }
            else if (cuentaCotizacion.Length > 2 && cuentaCotizacion.Length <= 9)
            {
                // For 3 to 9 characters everything after the province is the sequential; e.g.
                // "281234567" gives "1234567".
                return cuentaCotizacion.Substring(2, cuentaCotizacion.Length - 2);
            }
            else if (cuentaCotizacion.Length > 2 && cuentaCotizacion.Length > 9)
            {
                // Longer input takes exactly seven characters after the province; e.g.
                // "28123456789" gives "1234567".
                return cuentaCotizacion.Substring(2, 7);
            }
            else
                return String.Empty;

        }

        /// <summary>
        /// Recupera el dígito de control a partir de la cuenta de cotización
        /// </summary>
        private static string GetDigitoControl(string cuentaCotizacion)
        {
            // Control digits are read only from a code of at least 11 characters, at positions 9
            // and 10.
            if (String.IsNullOrEmpty(cuentaCotizacion) || cuentaCotizacion.Length < 11)
            {
                return String.Empty;
            }
            else
                return cuentaCotizacion.Substring(9, 2);             
        }

        /// <summary>
        /// Calcula el dígito de control
        /// </summary>
        private void CalculateDigitoControl()
        {
            var codSinDigitoLimpio = this.CodigoSinDigitoControl;
            // Only one leading zero is removed; "0012345" is passed on as "012345".
            if (codSinDigitoLimpio != null && codSinDigitoLimpio.StartsWith("0"))
            {
                codSinDigitoLimpio = codSinDigitoLimpio.Remove(0, 1);
            }
            // Assigning through the property pads the result and notifies both DigitoControl and
            // Codigo.
            this.DigitoControl = CuentaCotizacionValidator.CalculateDigitoControl(this.DigitoProvincia, codSinDigitoLimpio, true);
        }
    }
}
