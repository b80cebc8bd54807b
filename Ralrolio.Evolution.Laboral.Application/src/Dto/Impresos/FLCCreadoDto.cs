/*
 * Holds the data for one printed FLC form: company and work-centre identifiers, company name and
 * address, a contribution account code split into three fixed-width parts, contribution amounts,
 * the settlement period and the payment method. Each property setter except Telefono and Email
 * reports the change through NotifyOfPropertyChange, and the three account-code parts also
 * announce CCC, which is always rebuilt from them. CalculaCuotas derives Cuota, RecargoDeMora and
 * ImporteAIngresar from the base, the rate and the late rate. Referencia, ReferenciaCompleta and
 * CodigoDeBarras are computed on every read from fixed constants, CCC, the month of
 * PeriodoLiquidacionHasta and ImporteAIngresar. They must therefore be read only after the account
 * code is set and CalculaCuotas has run.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Impresos
{
    /// <summary>
    /// The string getters turn a null or empty field into string.Empty, so bound views and the
    /// concatenations below never see null; the numeric and date properties keep their defaults
    /// until set.
    /// </summary>
    [MapFrom(typeof(FLCCreado))]
    public class FLCCreadoDto : BaseDto
    {
        private int idEmpresa;
        private int idEmpresaLaboral;
        private int idCentro;
        private String empresaNombre;
        private String codigoCNAE;
        private String entidadATyEP;
        /// <summary>
        /// Written by the CCC setter and overwritten by every CCC read, but never read itself; the
        /// account code lives in the three part fields below.
        /// </summary>
        private string codigoCuentaCotizacion;
        private String empresaNif;
        private String domicilio;
        private String codigoPostal;
        private String localidad;
        /// <summary>
        /// The parts of the account code in order: two leading characters, seven middle characters
        /// and two trailing characters; CCC is their concatenation.
        /// </summary>
        private String codigoCuentaCotizacionDigitoProvincia;
        private String codigoCuentaCotizacionSinDigitoControl;
        private String codigoCuentaCotizacionDigitoControl;
        private int numeroTrabajadores;
        private decimal baseATyEP;
        private decimal tipoATyEP;
        private decimal cuota;
        private DateTime periodoLiquidacionDesde;
        private DateTime periodoLiquidacionHasta;
        private FormaPagoFLCEnum formaPago;
        /// <summary>
        /// A stored 0 counts as no late rate: TipoFueraDePlazo reports null for it and
        /// RecargoDeMora is hidden as well.
        /// </summary>
        private Decimal? tipoFueraDePlazo;
        private Decimal? recargoDeMora;
        private decimal importeAIngresar;
        /// <summary>
        /// Backing fields for Telefono and Email; their setters raise no change notification.
        /// </summary>
        private String cmu;
        private String cmv;
       

        public int IdEmpresa
        {
            get 
            {
                return idEmpresa; 
            }
            set 
            {
                idEmpresa = value;
                NotifyOfPropertyChange("IdEmpresa");
            }
        }
        
        public int IdEmpresaLaboral
        {
            get 
            {
                return idEmpresaLaboral; 
            }
            set 
            {
                idEmpresaLaboral = value;
                NotifyOfPropertyChange("IdEmpresaLaboral");
            }
        }
        
        public int IdCentro
        {
            get 
            {
                return idCentro; 
            }
            set 
            {
                idCentro = value;
                NotifyOfPropertyChange("IdCentro");
            }
        }

        public String EmpresaNombre
        {
            get { return string.IsNullOrEmpty(empresaNombre) ? string.Empty : empresaNombre; }
            set
            {
                empresaNombre = value;
                NotifyOfPropertyChange("EmpresaNombre");
            }
        }

        public String CodigoCNAE
        {
            get { return string.IsNullOrEmpty(codigoCNAE) ? string.Empty : codigoCNAE; }
            set
            {
                codigoCNAE = value;
                NotifyOfPropertyChange("CodigoCNAE");
            }
        }

        public String EntidadATyEP
        {
            get { return string.IsNullOrEmpty(entidadATyEP) ? string.Empty : entidadATyEP; }
            set
            {
                entidadATyEP = value;
                NotifyOfPropertyChange("EntidadATyEP");
            }
        }

     

        public String EmpresaNif
        {
            get { return string.IsNullOrEmpty(empresaNif) ? string.Empty : empresaNif; }
            set
            {
                empresaNif = value;
                NotifyOfPropertyChange("EmpresaNif");
            }
        }

        public String Domicilio
        {
            get { return string.IsNullOrEmpty(domicilio) ? string.Empty : domicilio; }
            set
            {
                domicilio = value;
                NotifyOfPropertyChange("Domicilio");
            }
        }

        public String CodigoPostal
        {
            get { return string.IsNullOrEmpty(codigoPostal) ? string.Empty : codigoPostal; }
            set
            {
                codigoPostal = value;
                NotifyOfPropertyChange("CodigoPostal");
            }
        }

        public String Localidad
        {
            get { return string.IsNullOrEmpty(localidad) ? string.Empty : localidad; }
            set
            {
                localidad = value;
                NotifyOfPropertyChange("Localidad");
            }
        }

        /// <summary>
        /// Reading rebuilds the code from the three parts, so a value written here is returned as
        /// normalised by the part setters rather than as given.
        /// </summary>
        public string CCC
        {
            get
            {
                return (codigoCuentaCotizacion = CodigoCuentaCotizacionDigitoProvincia + CodigoCuentaCotizacionSinDigitoControl + CodigoCuentaCotizacionDigitoControl);
            }
            set
            {
                codigoCuentaCotizacion = value;
                // Splits the value into its parts, each of which pads and notifies CCC itself. For
                // "28123456789" the parts are "28", "1234567" and "89", and reading CCC gives the
                // same 11 characters back.
                CodigoCuentaCotizacionDigitoProvincia = GetDigitoProvincia(codigoCuentaCotizacion);
                CodigoCuentaCotizacionSinDigitoControl = GetCuentaCotizacionSinDigitos(codigoCuentaCotizacion);
                CodigoCuentaCotizacionDigitoControl = GetCuentaCotizacionDigitoControl(codigoCuentaCotizacion);
                NotifyOfPropertyChange("CCC");
            }
        }

        [StringLength(2)]
        public String CodigoCuentaCotizacionDigitoProvincia
        {
            get { return string.IsNullOrEmpty(codigoCuentaCotizacionDigitoProvincia) ? string.Empty : codigoCuentaCotizacionDigitoProvincia; }

            set
            {
                // The guard skips equal values, so repeated writes raise no notifications; null or
                // empty is stored as "", a single character such as "5" becomes "05", and longer
                // values are stored uncut, since StringLength is only a validation annotation.
                if (value != codigoCuentaCotizacionDigitoProvincia)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        codigoCuentaCotizacionDigitoProvincia = FillWithZeros(value, 2);
                    }
                    else if (value.Length < 2)
                    {
                        codigoCuentaCotizacionDigitoProvincia = FillWithZeros(value, 2 - value.Length);
                    }
                    else
                    {
                        codigoCuentaCotizacionDigitoProvincia = value;
                    }
                    NotifyOfPropertyChange("CodigoCuentaCotizacionDigitoProvincia");
                    NotifyOfPropertyChange(() => CCC);
                }
            }

        }
        
        [StringLength(7)]
        public String CodigoCuentaCotizacionSinDigitoControl
        {
            get { return string.IsNullOrEmpty(codigoCuentaCotizacionSinDigitoControl) ? string.Empty : codigoCuentaCotizacionSinDigitoControl; }
            set
            {
                // Same rules with width 7: "123" gets four zeros and becomes "0000123"; a value of
                // 8 or more characters is stored unchanged.
                if (value != codigoCuentaCotizacionSinDigitoControl)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        codigoCuentaCotizacionSinDigitoControl = FillWithZeros(value, 7);
                    }
                    else if (value.Length < 7)
                    {
                        codigoCuentaCotizacionSinDigitoControl = FillWithZeros(value, 7 - value.Length);
                    }
                    else
                    {
                        codigoCuentaCotizacionSinDigitoControl = value;
                    }
                    NotifyOfPropertyChange("CodigoCuentaCotizacionSinDigitoControl");
                    NotifyOfPropertyChange(() => CCC);
                }
            }
        }
        
        [StringLength(2)]
        public String CodigoCuentaCotizacionDigitoControl
        {
            get { return string.IsNullOrEmpty(codigoCuentaCotizacionDigitoControl) ? string.Empty : codigoCuentaCotizacionDigitoControl; }
            set
            {
                if (value != codigoCuentaCotizacionDigitoControl)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        codigoCuentaCotizacionDigitoControl = FillWithZeros(value, 2);
                    }
                    else if (value.Length < 2)
                    {
                        codigoCuentaCotizacionDigitoControl = FillWithZeros(value, 2 - value.Length);
                    }
                    else
                    {
                        codigoCuentaCotizacionDigitoControl = value;
                    }
                   
                    NotifyOfPropertyChange("CodigoCuentaCotizacionDigitoControl");
                    NotifyOfPropertyChange(() => CCC);
                }
            }
        }

        /// <summary>
        /// The second argument is the number of zeros to prepend, not the final width, which is why
        /// callers pass the width minus the current length; null or empty input returns "" with no
        /// zeros.
        /// </summary>
        private String FillWithZeros(String cadena, int longitud)
        {
            if (string.IsNullOrEmpty(cadena))
            {
                cadena = string.Empty;
            }
            else
            {
                for (int i = 0; i < longitud; i++)
                {
                    cadena = "0" + cadena;
                }
            }

            return cadena;
        }

        /// <summary>
        /// Returns the first two characters, or the whole string when it is shorter, or "" for null
        /// or empty.
        /// </summary>
        private String GetDigitoProvincia(String cuentaCotizacion)
        {
            if (string.IsNullOrEmpty(cuentaCotizacion))
            {
                return string.Empty;
            }
            else if (cuentaCotizacion.Length < 2)
            {
                return cuentaCotizacion.Substring(0, cuentaCotizacion.Length);
            }
            else
                return cuentaCotizacion.Substring(0, 2);
        }

        /// <summary>
        /// Rules by length: null or empty is returned as given; exactly 7 is taken whole as the
        /// middle part; 3 to 9 drops the first two characters ("28123" gives "123", padded later to
        /// "0000123"); over 9 takes the seven characters after the first two; 1 or 2 gives "".
        /// </summary>
        private String GetCuentaCotizacionSinDigitos(String cuentaCotizacion)
        {
            if (string.IsNullOrEmpty(cuentaCotizacion))
                return cuentaCotizacion;
            else if (cuentaCotizacion.Length == 7)
            {
                return cuentaCotizacion;
            }
            else if (cuentaCotizacion.Length > 2 && cuentaCotizacion.Length <= 9)
            {
                return cuentaCotizacion.Substring(2, cuentaCotizacion.Length - 2);
            }
            else if (cuentaCotizacion.Length > 2 && cuentaCotizacion.Length > 9)
            {
                return cuentaCotizacion.Substring(2, 7);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Only codes of 10 or more characters have control digits: 10 characters give one (then
        /// padded to "0x"), 11 or more give the two at positions 9 and 10.
        /// </summary>
        private String GetCuentaCotizacionDigitoControl(String cuentaCotizacion)
        {
            if (string.IsNullOrEmpty(cuentaCotizacion) || cuentaCotizacion.Length < 10)
            {
                return string.Empty;
            }
            else
                return cuentaCotizacion.Substring(9, Math.Min(2, cuentaCotizacion.Length - 9));
        }

        public int NumeroTrabajadores
        {
            get 
            { 
                return numeroTrabajadores; 
            }
            set 
            {
                numeroTrabajadores = value;
                NotifyOfPropertyChange("NumeroTrabajadores");
            }
        }
        
        public decimal BaseATyEP
        {
            get 
            { 
                return baseATyEP; 
            }
            set 
            {
                baseATyEP = value;
                NotifyOfPropertyChange("BaseATyEP");
            }
        }
        
        public decimal TipoATyEP
        {
            get 
            { 
                return tipoATyEP; 
            }
            set 
            {
                tipoATyEP = value;
                NotifyOfPropertyChange("TipoATyEP");
            }
        }
        
        public decimal Cuota
        {
            get 
            { 
                return cuota; 
            }
            set 
            {
                cuota = value;
                NotifyOfPropertyChange("Cuota");
            }
        }
        
        public DateTime PeriodoLiquidacionDesde
        {
            get 
            { 
                return periodoLiquidacionDesde; 
            }
            set 
            {
                periodoLiquidacionDesde = value;
                NotifyOfPropertyChange("PeriodoLiquidacionDesde");
            }
        }
        
        public DateTime PeriodoLiquidacionHasta
        {
            get 
            { 
                return periodoLiquidacionHasta; 
            }
            set 
            {
                periodoLiquidacionHasta = value;
                NotifyOfPropertyChange("PeriodoLiquidacionHasta");
            }
        }

        public String Periodo
        {
            get 
            {
                // The '/' in the custom format is the culture's date separator; the result reads,
                // for example, "01/2024 - 03/2024" where that separator is '/'.
                return string.Format("{0} - {1}", PeriodoLiquidacionDesde.ToString("MM/yyyy"), PeriodoLiquidacionHasta.ToString("MM/yyyy"));
            }
        }

        

        public FormaPagoFLCEnum FormaPago
        {
            get 
            { 
                return formaPago; 
            }
            set 
            {
                formaPago = value;
                NotifyOfPropertyChange("FormaPago");
            }
        }
        public String FormaPagoStr
        {
            get
            {
                // The enum member's name is used as the key of a translated label.
                return ResourceProviderFactory.TranslateLabel(FormaPago.ToString());
            }
        }

        public Decimal? TipoFueraDePlazo
        {
            get 
            {
                // Both null and 0 come back as null, so views show an empty field instead of a
                // zero rate.
                return (tipoFueraDePlazo.HasValue && tipoFueraDePlazo.Value != 0) ? tipoFueraDePlazo: null;
            }
            set 
            {
                tipoFueraDePlazo = value;
                NotifyOfPropertyChange("TipoFueraDePlazo");
            }
        }

        public Decimal? RecargoDeMora
        {
            get
            {
                // Visibility depends on the late rate, not on this field: a stored surcharge is
                // hidden while the rate is null or 0.
                return (tipoFueraDePlazo.HasValue && tipoFueraDePlazo.Value != 0) ? recargoDeMora: null;
            }
            set 
            {
                recargoDeMora = value;
                NotifyOfPropertyChange("RecargoDeMora");
            }
        }

        public decimal ImporteAIngresar
        {
            get 
            { 
                return importeAIngresar; 
            }
            set 
            {
                importeAIngresar = value;
                NotifyOfPropertyChange("ImporteAIngresar");
            }
        }

        public String Telefono
        {
            get { return cmu; }
            set { cmu = value; }
        }
        
        public String Email
        {
            get { return cmv; }
            set { cmv = value; }
        }

        /// <summary>
        /// Fixed values used in the barcode and reference; ConcatenarIdenticadorYTipoFormato and
        /// CPR repeat these literals rather than building on them, so changing one constant leaves
        /// the others unchanged.
        /// </summary>
        public String IdentidicadorAplicacion
        {
            get { return "90"; }
        }

        public string TipoDeFormato
        {
            get  { return "507"; }
        }

        public string ConcatenarIdenticadorYTipoFormato
        {
            get { return "90507";}
        }

        public string CPR
        {
            get { return "CPR - 9050794"; }
        }

        public string Emisora
        {
            get { return "80468416"; }
        }

        public string Sufijo
        {
            get { return "001"; }
        }

        /// <summary>
        /// Written out instead of joining Emisora and Sufijo, so it must be edited together with
        /// them.
        /// </summary>
        public string ConcatenarEmisoraSufijo
        {
            get
            {
                return "80468416-001";
            }
        }

        public string DigitoDeParidad
        {
            get { return "0"; }
        }

        public string Referencia 
        {
             // Two control digits over the issuer, suffix, account code, closing month as MMyyyy
             // and amount to pay; a period ending March 2024 contributes "032024".
             get {return GetDigitosControlNumeroReferencia(Emisora, Sufijo, CCC, PeriodoLiquidacionHasta.ToString("MMyyyy"), ImporteAIngresar);}
        }

        public string ReferenciaCompleta
        {
            // The account code followed by the same two control digits that Referencia returns.
            get { return CCC + GetDigitosControlNumeroReferencia(Emisora, Sufijo, CCC, PeriodoLiquidacionHasta.ToString("MMyyyy"), ImporteAIngresar); }
        }

        public string CodigoDeBarras
        { 
            get 
            {
                // Layout: application id, format type, issuer, suffix, CCC, the two reference
                // digits, closing month, the amount string left-padded with zeros to 10 characters
                // (longer strings are not cut), and the parity digit; the total length follows
                // CCC's length.
                string identificacion = PeriodoLiquidacionHasta.ToString("MMyyyy");

                    
                return IdentidicadorAplicacion+ TipoDeFormato + Emisora + Sufijo + CCC + Referencia + identificacion + StringExtensions.ObtenerValorDeDecimal(ImporteAIngresar).PadLeft(10, '0') + DigitoDeParidad; 
                    
            }           

        }

       

        /// <summary>
        /// Setting BaseATyEP, TipoATyEP or TipoFueraDePlazo does not call this method, so callers
        /// run it after changing those inputs and before reading the amount-based strings.
        /// </summary>
        public void CalculaCuotas()
        {
            // The rates are percentages and the amounts are in cents, rounded as the other forms
            // round theirs. For example, base 3900 at 0.35 gives 13.65.
            Cuota = (baseATyEP * tipoATyEP / 100).Redondear();

            // This must run after Cuota is set, because the surcharge reads it. A 10 % late rate
            // on 13.65 gives 1.365, stored as 1.37. A zero rate stores 0 here, but the getter then
            // reports null.
            RecargoDeMora = tipoFueraDePlazo != null ? (Cuota * tipoFueraDePlazo.Value / 100).Redondear() : (decimal?)null;

            // This reads the property, not the field, so a zero or missing late rate adds nothing.
            // In the example above the total is 13.65 + 1.37 = 15.02.
            ImporteAIngresar = Cuota + (RecargoDeMora ?? 0);
        }

        /// <summary>
        /// Works on the sum of the five numeric strings, not on their concatenation, and returns
        /// "00" when that sum is a multiple of 97, otherwise 100 minus the first two decimals of
        /// sum/97.
        /// </summary>
        public string GetDigitosControlNumeroReferencia(string emisora, string sufijo, string referencia, string identificacion, decimal importe)
	    {
		    int resultado = 0;
		    // Each string must parse as a whole number: an all-empty CCC reads as "" and makes
		    // Convert.ToInt64 throw FormatException, and so does any non-digit character.
		    long numero = Convert.ToInt64(emisora) + Convert.ToInt64(sufijo) + Convert.ToInt64(referencia) + Convert.ToInt64(identificacion) + Convert.ToInt64(StringExtensions.ObtenerValorDeDecimal(importe));
		    decimal naturalMod = (decimal)numero / Decimal.Parse("97".ToString());
		    // The fractional part of sum/97 is zero exactly when the sum is divisible by 97, which
		    // selects the "00" result.
		    decimal mod = naturalMod - System.Math.Truncate(naturalMod);
            if (mod != 0)
            {
                // Assumes the current culture writes decimals with a comma; with another separator
                // Split yields a single element. Example: sum 100 gives 1,0309..., fraction
                // 0,0309..., digits "03", result 97. Since 97 is prime and the remainder ranges
                // from 1 to 96, the fraction's first two digits lie between 01 and 98, so the
                // result lies between 02 and 99.
                int modTemp = Convert.ToInt32(mod.ToString().Split(',')[1].SubstringSafe(0, 2));
                resultado = 100 - modTemp;
            }
            

            // Pads to two characters; the zero case becomes "00".
            return resultado.ToString().PadLeft(2, '0');
	    }
    }
}
