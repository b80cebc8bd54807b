/*
 * Holds the worker, company and work-centre details for an SMAC demand as plain strings. Each
 * public property reads and writes one short private field, and the comment above each field gives
 * its meaning. Unlike the other BaseDto-derived DTOs here, the setters store any value, null or
 * empty included, without comparing it to the old value or raising change notifications, and
 * nothing checks format or length.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
	/// <summary>
	/// The class holds data only; it has no methods, validation or derived values, so callers fill
	/// and read every field themselves.
	/// </summary>
	public class DemandaSMACDto: BaseDto
    {

        #region Variables/propiedades/campos 

        //CIE                         NOMBRE Y APELLIDOS TRABAJADOR         
        private string cie;
		//CIF                         NIF TRABAJADOR	                
		private string cif;
		//CIG                         TIPO VÍA PÚBLICA TRABAJADOR           
		private string cig;
		//CIH                         DOMICILIO TRABAJADOR	                
		private string cih;
		//CII                         POBLACION TRABAJADOR	                
		private string cii;
		//CIJ                         PROVINCIA TRABAJADOR	                
		private string cij;
		//CIK                         CÓDIGO POSTAL TRABAJADOR              
		private string cik;
		//CIL                         CATEGORÍA PROFESIONAL TRABAJADOR      
		private string cil;
		//CIM                         RETRIBUCION FIJA TRABAJADOR           
		private string cim;
		//CIN                         FECHA ALTA TRABAJADOR     
		private string cin;
		//CIO                         RAZON SOCIAL EMPRESA                     
		private string cio;
		//CIP                         TIPO VÍA EMPRESA    
		private string cip;
		//CIQ                         DOMICILIO EMPRESA                     
		private string ciq;
		//CIR                         POBLACIÓN EMPRESA          
		private string cir;
		//CIS                         PROVINCIA EMPRESA          
		private string cis;
		//CIT                         CÓDIGO POSTAL EMPRESA       
		private string cit;
		//CIU                         ACTIVIDAD EMPRESA    
		private string ciu;
		//CIV                         DOMICILIO CENTRO             
		private string civ;
		//CIW                         CIF EMPRESA           
		private string ciw;
		//CIX                         NOMBRE CENTRO         
		private string cix;
        
        /// <summary>
        /// The getter and setter map straight onto cie, and every property below follows the same
        /// one-to-one pattern in the order of the field list.
        /// </summary>
        public string NombreCompletoTrabajador
        {
            get { return this.cie; }
            set { cie = value; }
        }

        /// <summary>
        /// NifTrabajador uses the cif field, while the company tax id is stored separately in ciw
        /// and exposed as CifEmpresa.
        /// </summary>
        public string NifTrabajador
        {
            get { return this.cif; }
            set { cif = value; }
        }

        public string TipoViaTrabajador
        {
            get { return this.cig; }
            set { cig = value; }
        }

        public string DomicilioTrabajador
        {
            get { return this.cih; }
            set { cih = value; }
        }

        public string PoblacionTrabajador
        {
            get { return this.cii; }
            set { cii = value; }
        }

        public string ProvinciaTrabajador
        {
            get { return this.cij; }
            set { cij = value; }
        }

        /// <summary>
        /// The postal code is kept as text, so any leading zeros survive as entered.
        /// </summary>
        public string CodigoPostalTrabajador
        {
            get { return this.cik; }
            set { cik = value; }
        }

        public string CategoriaTrabajador
        {
            get { return this.cil; }
            set { cil = value; }
        }

        /// <summary>
        /// The fixed pay is a string as well, so any decimal separator or currency format the
        /// caller uses passes through unchanged.
        /// </summary>
        public string RetribucionTrabajador
        {
            get { return this.cim; }
            set { cim = value; }
        }

        /// <summary>
        /// The hire date is not a DateTime; its text format is whatever the caller assigns, and
        /// nothing here parses it.
        /// </summary>
        public string FechaAltaTrabajador
        {
            get { return this.cin; }
            set { cin = value; }
        }

        public string RazonSocialEmpresa
        {
            get { return this.cio; }
            set { cio = value; }
        }

        public string TipoViaEmpresa
        {
            get { return this.cip; }
            set { cip = value; }
        }

        public string DomicilioEmpresa
        {
            get { return this.ciq; }
            set { ciq = value; }
        }

        public string PoblacionEmpresa
        {
            get { return this.cir; }
            set { cir = value; }
        }

        public string ProvinciaEmpresa
        {
            get { return this.cis; }
            set { cis = value; }
        }

        public string CodigoPostalEmpresa
        {
            get { return this.cit; }
            set { cit = value; }
        }

        public string ActividadEmpresa
        {
            get { return this.ciu; }
            set { ciu = value; }
        }

        /// <summary>
        /// The centre fields (address in civ, name in cix) are separate from the company address
        /// fields, so a centre can carry its own address.
        /// </summary>
        public string DomicilioCentro
        {
            get { return this.civ; }
            set { civ = value; }
        }

        public string CifEmpresa
        {
            get { return this.ciw; }
            set { ciw = value; }
        }

        public string NombreCentro
        {
            get { return this.cix; }
            set { cix = value; }
        }


        #endregion
	}
}
