/*
 * Holds the data for a communication about extending or reducing a worker's working hours, as a
 * mutable set of properties. It covers the employer's account and identity, the fiscal and
 * workplace addresses with their worker counts, the worker's personal details, the previous and
 * new hour figures with their dates, and registration data. Each property is a plain getter and
 * setter over its own private field, with no validation, conversion or cross-field checks, so a
 * reader gets back exactly what a caller assigned. Every value is a string except the study code,
 * which is a nullable int, so any formatting and parsing is left to the code that fills or reads
 * the object.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
	public class ComunicacionAmpliacionODisminucionDeJornada
	{
		/// <summary>
		/// Each backing field starts as null, and nothing in the class writes it except the
		/// matching property setter.
		/// </summary>
		private string regimen;

		private string codigoProvincia;

		private string numeroCuentaCotizacion;

		private string numeroDigContr;

		private string empresaDon;

		private string dniEmpresa;

		private string conceptoEmpresa;

		private string razonSocial;

		private string cifEmpresa;

		private string actividadEconomica;

		private string codigoActividadEconomica;

		private string ae;

		private string domicilioFiscalEmpresa;

		private string poblacionFiscalSocial;

		private string codigoPostalDomicilioFiscal;

		/// <summary>
		/// Worker counts are stored as text, so a value such as "12" must be parsed before any
		/// arithmetic, and an empty or non-numeric string is stored without complaint.
		/// </summary>
		private string numeroTrabajadoresDomicilioSocial;

		private string domicilioCentroTrabajo;

		private string poblacionDomicilioCentroTrabajo;

		private string codigoPostalDomicilioCentroTrabajo;

		private string numeroTrabajadoresDomicilioCentroTrabajo;

		private string nombreTrabajador;

		private string nafTrabajador;

		private string estudiosTerminados;

		/// <summary>
		/// This is the only non-string field: null means no code has been set, which is distinct
		/// from 0, and the setter stores 0 like any other number.
		/// </summary>
		private int? codigoEStudios;

		private string fechaNacimiento;

		private string dni;

		private string domicilioTrabajador;

		private string poblacionInem;

		private string ampliacionOReduccion;

		/// <summary>
		/// Dates are kept as strings, so no format or range is enforced; a FechaDesde later than
		/// FechaHasta, for instance, is stored without any error.
		/// </summary>
		private string fechaDesde;

		private string fechaHasta;

		/// <summary>
		/// The previous and new hour figures are both text. The class does not compare them with
		/// each other or with ampliacionOReduccion, so "40" and "30" can be stored together with
		/// either marker.
		/// </summary>
		private string numeroHorasAnterior;

		private string numeroHorasNuevo;

		private string duracionInicial;

		private string poblacionSepe;

		private string oficinaEmpleo;

		private string fechaRegistroContrato;

		private string numeroRegistro;

		/// <summary>
		/// Leaves every field null, including codigoEStudios, so a caller must set each property it
		/// needs before the object is used.
		/// </summary>
		public ComunicacionAmpliacionODisminucionDeJornada()
		{
		}

		/// <summary>
		/// Every property from here on passes straight through to its field: the setter stores the
		/// value unchanged, including null or an empty string, and the getter returns it.
		/// </summary>
		public string Regimen
		{
			get
			{
				return this.regimen;
			}
			set
			{
				this.regimen = value;
			}
		}

		public string CodigoProvincia
		{
			get
			{
				return this.codigoProvincia;
			}
			set
			{
				this.codigoProvincia = value;
			}
		}

		public string NumeroCuentaCotizacion
		{
			get
			{
				return this.numeroCuentaCotizacion;
			}
			set
			{
				this.numeroCuentaCotizacion = value;
			}
		}

		public string NumeroDigContr
		{
			get
			{
				return this.numeroDigContr;
			}
			set
			{
				this.numeroDigContr = value;
			}
		}

		public string EmpresaDon
		{
			get
			{
				return this.empresaDon;
			}
			set
			{
				this.empresaDon = value;
			}
		}

		public string DniEmpresa
		{
			get
			{
				return this.dniEmpresa;
			}
			set
			{
				this.dniEmpresa = value;
			}
		}

		public string ConceptoEmpresa
		{
			get
			{
				return this.conceptoEmpresa;
			}
			set
			{
				this.conceptoEmpresa = value;
			}
		}

		public string RazonSocial
		{
			get
			{
				return this.razonSocial;
			}
			set
			{
				this.razonSocial = value;
			}
		}

		public string CifEmpresa
		{
			get
			{
				return this.cifEmpresa;
			}
			set
			{
				this.cifEmpresa = value;
			}
		}

		public string ActividadEconomica
		{
			get
			{
				return this.actividadEconomica;
			}
			set
			{
				this.actividadEconomica = value;
			}
		}

		public string CodigoActividadEconomica
		{
			get
			{
				return this.codigoActividadEconomica;
			}
			set
			{
				this.codigoActividadEconomica = value;
			}
		}

		public string Ae
		{
			get
			{
				return this.ae;
			}
			set
			{
				this.ae = value;
			}
		}

		public string DomicilioFiscalEmpresa
		{
			get
			{
				return this.domicilioFiscalEmpresa;
			}
			set
			{
				this.domicilioFiscalEmpresa = value;
			}
		}

		public string PoblacionFiscalSocial
		{
			get
			{
				return this.poblacionFiscalSocial;
			}
			set
			{
				this.poblacionFiscalSocial = value;
			}
		}

		public string CodigoPostalDomicilioFiscal
		{
			get
			{
				return this.codigoPostalDomicilioFiscal;
			}
			set
			{
				this.codigoPostalDomicilioFiscal = value;
			}
		}

		public string NumeroTrabajadoresDomicilioSocial
		{
			get
			{
				return this.numeroTrabajadoresDomicilioSocial;
			}
			set
			{
				this.numeroTrabajadoresDomicilioSocial = value;
			}
		}

		public string DomicilioCentroTrabajo
		{
			get
			{
				return this.domicilioCentroTrabajo;
			}
			set
			{
				this.domicilioCentroTrabajo = value;
			}
		}

		public string PoblacionDomicilioCentroTrabajo
		{
			get
			{
				return this.poblacionDomicilioCentroTrabajo;
			}
			set
			{
				this.poblacionDomicilioCentroTrabajo = value;
			}
		}

		public string CodigoPostalDomicilioCentroTrabajo
		{
			get
			{
				return this.codigoPostalDomicilioCentroTrabajo;
			}
			set
			{
				this.codigoPostalDomicilioCentroTrabajo = value;
			}
		}

		public string NumeroTrabajadoresDomicilioCentroTrabajo
		{
			get
			{
				return this.numeroTrabajadoresDomicilioCentroTrabajo;
			}
			set
			{
				this.numeroTrabajadoresDomicilioCentroTrabajo = value;
			}
		}

		public string NombreTrabajador
		{
			get
			{
				return this.nombreTrabajador;
			}
			set
			{
				this.nombreTrabajador = value;
			}
		}

		public string NafTrabajador
		{
			get
			{
				return this.nafTrabajador;
			}
			set
			{
				this.nafTrabajador = value;
			}
		}

		public string EstudiosTerminados
		{
			get
			{
				return this.estudiosTerminados;
			}
			set
			{
				this.estudiosTerminados = value;
			}
		}

		/// <summary>
		/// Exposes the nullable int directly, so any code that turns it into text for output must
		/// handle the null case itself.
		/// </summary>
		public int? CodigoEStudios
		{
			get
			{
				return this.codigoEStudios;
			}
			set
			{
				this.codigoEStudios = value;
			}
		}

		public string FechaNacimiento
		{
			get
			{
				return this.fechaNacimiento;
			}
			set
			{
				this.fechaNacimiento = value;
			}
		}

		public string Dni
		{
			get
			{
				return this.dni;
			}
			set
			{
				this.dni = value;
			}
		}

		public string DomicilioTrabajador
		{
			get
			{
				return this.domicilioTrabajador;
			}
			set
			{
				this.domicilioTrabajador = value;
			}
		}

		public string PoblacionInem
		{
			get
			{
				return this.poblacionInem;
			}
			set
			{
				this.poblacionInem = value;
			}
		}

		/// <summary>
		/// Accepts any string, because the class has no fixed set of allowed values and nothing
		/// here derives this marker from the two hour figures.
		/// </summary>
		public string AmpliacionOReduccion
		{
			get
			{
				return this.ampliacionOReduccion;
			}
			set
			{
				this.ampliacionOReduccion = value;
			}
		}

		public string FechaDesde
		{
			get
			{
				return this.fechaDesde;
			}
			set
			{
				this.fechaDesde = value;
			}
		}

		public string FechaHasta
		{
			get
			{
				return this.fechaHasta;
			}
			set
			{
				this.fechaHasta = value;
			}
		}

		public string NumeroHorasAnterior
		{
			get
			{
				return this.numeroHorasAnterior;
			}
			set
			{
				this.numeroHorasAnterior = value;
			}
		}

		public string NumeroHorasNuevo
		{
			get
			{
				return this.numeroHorasNuevo;
			}
			set
			{
				this.numeroHorasNuevo = value;
			}
		}

		/// <summary>
		/// Like the hour fields, this duration is stored as text with no unit or format attached,
		/// so its meaning depends on whatever code fills it in.
		/// </summary>
		public string DuracionInicial
		{
			get
			{
				return this.duracionInicial;
			}
			set
			{
				this.duracionInicial = value;
			}
		}

		public string PoblacionSepe
		{
			get
			{
				return this.poblacionSepe;
			}
			set
			{
				this.poblacionSepe = value;
			}
		}

		public string OficinaEmpleo
		{
			get
			{
				return this.oficinaEmpleo;
			}
			set
			{
				this.oficinaEmpleo = value;
			}
		}

		public string FechaRegistroContrato
		{
			get
			{
				return this.fechaRegistroContrato;
			}
			set
			{
				this.fechaRegistroContrato = value;
			}
		}

		/// <summary>
		/// The last of the registration data. Each instance keeps its own fields with no shared
		/// state, so nothing here stops two instances from holding the same registration number.
		/// </summary>
		public string NumeroRegistro
		{
			get
			{
				return this.numeroRegistro;
			}
			set
			{
				this.numeroRegistro = value;
			}
		}
	}
}
