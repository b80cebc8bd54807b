/*
 * Holds one row of a workers list: identity, contract, tax, bonus, contact, company and agreement
 * data, kept mostly in plain get/set properties that other code fills. Only the worker code, the
 * agreement and category to assign, and the selection flag raise change notifications through
 * NotifyOfPropertyChange, so a bound view sees changes to those alone. The full names, the display
 * text and the ficha number as text are rebuilt on every read from the stored values. Two methods
 * decide from FechaAlta and FechaBaja whether the worker is registered on a date or over a period,
 * and one picks a company name after an NIE check on NifCif.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{

    /// <summary>
    /// Every property here is read and written on its own. The only links between members are the
    /// derived read-only texts, which read the stored values, and the date checks, which read
    /// FechaAlta and FechaBaja.
    /// </summary>
    public class TrabajadorListDto : BaseDto
    {

        private string codigoTrabajador;
        /// <summary>
        /// The worker code, always returned padded on the left to at least four characters.
        /// </summary>
        public String CodigoTrabajador
        {
            get
            {
                // A null or empty code becomes four spaces, so list columns and the composed texts
                // keep their width.
                if (String.IsNullOrEmpty(this.codigoTrabajador)) this.codigoTrabajador = String.Empty.PadLeft(4);
                // The padded text is written back into the field on each read, without a
                // notification. For example "12" is stored and returned as "  12", while "12345"
                // stays as it is because PadLeft never cuts text.
                this.codigoTrabajador = this.codigoTrabajador.PadLeft(4);
                return this.codigoTrabajador;
            }
            set
            {
                // The comparison is made against the stored text, which an earlier read may
                // already have padded. Setting "12" after a read has stored "  12" therefore
                // counts as a change and notifies.
                if (this.codigoTrabajador == value)
                    return;
                this.codigoTrabajador = value;
                NotifyOfPropertyChange("CodigoTrabajador");
            }
        }
        /// <summary>
        /// These three members are public fields, not properties, so code that works only through
        /// properties does not see them.
        /// </summary>
        public Nullable<Decimal> PorcentajeJornadaTrabajo;
        /// <summary>
        /// This date is not nullable, so it reads as DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime FechaBajaIncidenciaMaternidadPaternidad;
        public Nullable<DateTime> FechaAltaIncidenciaMaternidadPaternidad;
        /// <summary>
        /// Backing field for CategoriaAAsignar, which is declared further down.
        /// </summary>
        private CategoriaDto categoriaAAsignar;

        /// <summary>
        /// Backing field for IsSelected.
        /// </summary>
        private bool isSelected;

        private Nullable<TipoSexo> sexo;
        public Nullable<TipoSexo> Sexo
        {
            get { return this.sexo; }
            set { this.sexo = value; }
        }

        private String nombre;
        public String Nombre
        {
            get { return this.nombre; }
            set { this.nombre = value; }
        }

        private String apellido;
        public String Apellido
        {
            get { return this.apellido; }
            set { this.apellido = value; }
        }

        private String segundoApellido;
        public String SegundoApellido
        {
            get { return this.segundoApellido; }
            set { this.segundoApellido = value; }
        }

        public String NombreCompleto
        {
            // Null parts are formatted as empty text, so the single spaces stay. Nombre "Ana",
            // Apellido "Ruiz" and no SegundoApellido give "Ana Ruiz " with a trailing space.
            get { return String.Format("{0} {1} {2}", this.Nombre, this.Apellido, this.SegundoApellido); }
        }

        public String NombreCompletoWithCodigo
        {
            // The code comes through the padded getter, so code "7" with the same names gives "
            // 7 Ana Ruiz " followed by the empty second surname.
            get { return String.Format("{0} {1} {2} {3}", this.CodigoTrabajador, this.Nombre, this.Apellido, this.SegundoApellido); }
        }

        private String nifCif;
        public String NifCif
        {
            get { return this.nifCif; }
            set { this.nifCif = value; }
        }

        private String naf;
        public String NAF
        {
            get { return this.naf; }
            set { this.naf = value; }
        }

        private Nullable<DateTime> fechaAlta;
        public Nullable<DateTime> FechaAlta
        {
            get { return this.fechaAlta; }
            set { this.fechaAlta = value; }
        }

        private Nullable<DateTime> fechaBaja;
        public Nullable<DateTime> FechaBaja
        {
            get { return this.fechaBaja; }
            set { this.fechaBaja = value; }
        }

        public Boolean HasFechaBaja
        {
            // Derived from FechaBaja on each read and never stored.
            get { return this.FechaBaja.HasValue; }
        }

        private Nullable<DateTime> fechaAntiguedad;
        public Nullable<DateTime> FechaAntiguedad
        {
            get { return this.fechaAntiguedad; }
            set { this.fechaAntiguedad = value; }
        }

        private String contrato;
        public String Contrato
        {
            get { return this.contrato; }
            set { this.contrato = value; }
        }

        private String centroTrabajo;
        public String CentroTrabajo
        {
            get { return this.centroTrabajo; }
            set { this.centroTrabajo = value; }
        }

        private Int32 idCentroTrabajo;
        public Int32 IdCentroTrabajo
        {
            get { return this.idCentroTrabajo; }
            set { this.idCentroTrabajo = value; }
        }

        private String tarifa;
        public String Tarifa
        {
            get { return this.tarifa; }
            set { this.tarifa = value; }
        }

        private String categoriaConvenio;
        public String CategoriaConvenio
        {
            get { return this.categoriaConvenio; }
            set { this.categoriaConvenio = value; }
        }

        private String puestoTrabajo;
        public String PuestoTrabajo
        {
            get { return this.puestoTrabajo; }
            set { this.puestoTrabajo = value; }
        }

        private String puestoTrabajoValor;
        public String PuestoTrabajoValor
        {
            get { return this.puestoTrabajoValor; }
            set { this.puestoTrabajoValor = value; }
        }

        private String claveIRPF;
        public String ClavePercepcionIrpf
        {
            get { return this.claveIRPF; }
            set { this.claveIRPF = value; }
        }


        private String porcentajeMinimoIRPF;
        public String PorcentajeMinimoIRPF
        {
            get { return this.porcentajeMinimoIRPF; }
            set { this.porcentajeMinimoIRPF = value; }
        }

        private String porcentajeAplicadoIRPF;
        public String PorcentajeAplicadoIRPF
        {
            get { return this.porcentajeAplicadoIRPF; }
            set { this.porcentajeAplicadoIRPF = value; }
        }

        private String bonificacion;
        public String Bonificacion
        {
            get { return this.bonificacion; }
            set { this.bonificacion = value; }
        }

        private String bonificacionImporte;
        public String BonificacionImporte
        {
            get { return this.bonificacionImporte; }
            set { this.bonificacionImporte = value; }
        }

        private String bonificacionFechaConcesion;
        public String BonificacionFechaConcesion
        {
            get { return this.bonificacionFechaConcesion; }
            set { this.bonificacionFechaConcesion = value; }
        }

        private String bonificacionFechaVencimiento;
        public String BonificacionFechaVencimiento
        {
            get { return this.bonificacionFechaVencimiento; }
            set { this.bonificacionFechaVencimiento = value; }
        }

        private String bonificacionFechaInicioSuspension;
        public String BonificacionFechaInicioSuspension
        {
            get { return this.bonificacionFechaInicioSuspension; }
            set { this.bonificacionFechaInicioSuspension = value; }
        }

        private String bonificacionFechaFinSuspension;
        public String BonificacionFechaFinSuspension
        {
            get { return this.bonificacionFechaFinSuspension; }
            set { this.bonificacionFechaFinSuspension = value; }
        }

        private String tipoBonificacion;
        public String TipoBonificacion
        {
            get { return this.tipoBonificacion; }
            set { this.tipoBonificacion = value; }
        }

        /// <summary>
        /// A stored flag. Nothing here computes it from FechaAlta or FechaBaja, so it can disagree
        /// with ActivoEnDichaFecha.
        /// </summary>
        private Boolean estaActivo;
        public Boolean EstaActivo
        {
            get { return this.estaActivo; }
            set { this.estaActivo = value; }
        }

        private Nullable<DateTime> fechaNacimiento;
        public Nullable<DateTime> FechaNacimiento
        {
            get { return this.fechaNacimiento; }
            set { this.fechaNacimiento = value; }
        }

        private String departamento;
        public String Departamento
        {
            get { return this.departamento; }
            set { this.departamento = value; }
        }

        private String matricula;
        public String Matricula
        {
            get { return this.matricula; }
            set { this.matricula = value; }
        }

        private String codigoOcupacion;
        public String CodigoOcupacion
        {
            get { return this.codigoOcupacion; }
            set { this.codigoOcupacion = value; }
        }

        private String email;
        public String Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        private String poblacion;
        public String Poblacion
        {
            get { return this.poblacion; }
            set { this.poblacion = value; }
        }

        private String causaBajaCendar;
        public String CausaBajaCendar
        {
            get { return this.causaBajaCendar; }
            set { this.causaBajaCendar = value; }
        }

        private String causaBajaCertificadoEmpresa;
        public String CausaBajaCertificadoEmpresa
        {
            get { return this.causaBajaCertificadoEmpresa; }
            set { this.causaBajaCertificadoEmpresa = value; }
        }

        private String cccEmpresa;
        public String CCCEmpresa
        {
            get { return this.cccEmpresa; }
            set { this.cccEmpresa = value; }
        }

        private String cifEmpresa;
        public String CIFEmpresa
        {
            get { return this.cifEmpresa; }
            set { this.cifEmpresa = value; }
        }

        private String nombreEmpresa;
        public String NombreEmpresa
        {
            get { return this.nombreEmpresa; }
            set { this.nombreEmpresa = value; }
        }

        private String direccionCompuesta;
        public String DireccionCompuesta
        {
            get { return this.direccionCompuesta; }
            set { this.direccionCompuesta = value; }
        }

        private String codigoIban;
        public String CodigoIban
        {
            get { return this.codigoIban; }
            set { this.codigoIban = value; }
        }

        private Int32 numeroFicha;
        public int NumeroFicha
        {
            get { return this.numeroFicha; }
            set { this.numeroFicha = value; }
        }
        public String NumeroFichaStr
        {
            // Zero is shown as empty text and any other number through int.ToString, so 15 gives
            // "15" and 0 gives "".
            get { return NumeroFicha != 0 ? NumeroFicha.ToString() : String.Empty; }
        }

        private Int32 idFicha;
        public Int32 IdFicha
        {
            get { return this.idFicha; }
            set { this.idFicha = value; }
        }

        /// <summary>
        /// Not initialised here, so it stays null until a list is assigned.
        /// </summary>
        private IList<Int32> idsFichaReferidas;
        public IList<Int32> IdsFichaReferidas
        {
            get { return this.idsFichaReferidas; }
            set { this.idsFichaReferidas = value; }
        }

        private String telefono;
        public String Telefono
        {
            get { return this.telefono; }
            set { this.telefono = value; }
        }

        private String telefono2;
        public String Telefono2
        {
            get { return this.telefono2; }
            set { this.telefono2 = value; }
        }

        private String movil;
        public String Movil
        {
            get { return this.movil; }
            set { this.movil = value; }
        }

        private String movil2;
        public String Movil2
        {
            get { return this.movil2; }
            set { this.movil2 = value; }
        }

        private String nacionalidad;
        public String Nacionalidad
        {
            get { return this.nacionalidad; }
            set { this.nacionalidad = value; }
        }

        private Boolean esProfesional;
        public Boolean EsProfesional
        {
            get { return this.esProfesional; }
            set { this.esProfesional = value; }
        }

        private Nullable<DateTime> fechaVencimiento;
        public Nullable<DateTime> FechaVencimiento
        {
            get { return this.fechaVencimiento; }
            set { this.fechaVencimiento = value; }
        }

        private Nullable<DateTime> fechaPrimerVencimientoContrato;
        public Nullable<DateTime> FechaPrimerVencimientoContrato
        {
            get { return this.fechaPrimerVencimientoContrato; }
            set { this.fechaPrimerVencimientoContrato = value; }
        }

        private Nullable<Decimal> coeficienteTiempoParcial;
        public Nullable<Decimal> CoeficienteTiempoParcial
        {
            get { return this.coeficienteTiempoParcial; }
            set { this.coeficienteTiempoParcial = value; }
        }

        private String descripcionConvenioColectivo;
        public String DescripcionConvenioColectivo
        {
            get { return this.descripcionConvenioColectivo; }
            set { this.descripcionConvenioColectivo = value; }
        }

        public override string ToString()
        {
            // Joins the padded code, the NifCif and the three name parts with " - " separators.
            // Null parts are formatted as empty text.
            return string.Format("{0} - {1} - {2} {3} {4}", CodigoTrabajador, NifCif, Nombre, Apellido, SegundoApellido);
        }

        /// <summary>
        /// Exposes ToString as a property, so it can be read where only properties are read.
        /// </summary>
        public String GetToString
        {
            get { return ToString(); }
        }

        public override string ToStringObject()
        {
            // The translated label for "ElTrabajador" is used as the format string, and the text
            // from ToString fills its {0}.
            return String.Format(ResourceProviderFactory.TranslateLabel("ElTrabajador"), ToString());
        }

        private String codigoEmpresa;
        public String CodigoEmpresa
        {
            get { return this.codigoEmpresa; }
            set { this.codigoEmpresa = value; }
        }

        private int empresaId;
        public int EmpresaId
        {
            get { return this.empresaId; }
            set { this.empresaId = value; }
        }

        private int empresaLaboralId;
        public int EmpresaLaboralId
        {
            get { return this.empresaLaboralId; }
            set { this.empresaLaboralId = value; }
        }

        private Int32 centroId;
        public Int32 CentroId
        {
            get { return this.centroId; }
            set { this.centroId = value; }
        }

        private Boolean esUltimaFicha;
        public Boolean EsUltimaFicha
        {
            get { return this.esUltimaFicha; }
            set { this.esUltimaFicha = value; }
        }

        private String cno;
        public String CNO
        {
            get { return this.cno; }
            set { this.cno = value; }
        }

        /// <summary>
        /// Picks the company name that goes with the kind of identifier in NifCif. When NifCif does
        /// not pass ValidateNIE the result is NombreEmpresaEmpresa, and otherwise it is
        /// PersonaFisicaEmpresa. The result may be null when the chosen property was never set.
        /// </summary>
        public String GetRazonSocialPersonaJuridica()
        {
            String razonSocial = String.Empty;
            if (!NifCifValidationFunctions.ValidateNIE(this.NifCif))
            {
                razonSocial = this.NombreEmpresaEmpresa;
            }
            else
            {
                razonSocial = this.PersonaFisicaEmpresa;
            }
            return razonSocial;
        }


        private String nifCifEmpresa;
        public String NifCifEmpresa
        {
            get { return this.nifCifEmpresa; }
            set { this.nifCifEmpresa = value; }
        }

        /// <summary>
        /// True when the worker is registered at some moment of the period, both ends included
        /// (an open end does not limit); with no period at all, as ActivoEnDichaFecha on today.
        /// </summary>
        public Boolean ActivoEnDichoPeriodo(Nullable<DateTime> desde = null, Nullable<DateTime> hasta = null)
        {
            // With neither bound given, the check falls back to today's date, and registration
            // anywhere within today counts.
            if (!desde.HasValue && !hasta.HasValue)
                return ActivoEnDichaFecha(null);

            // A worker with no FechaAlta is never active. The alta must fall no later than the end
            // of the hasta day, and the baja, when there is one, no earlier than the start of the
            // desde day. With a period of 1 to 31 March: an alta on 15 March and no baja gives
            // true, an alta on 1 April gives false, and a baja on 28 February gives false. When
            // only one bound is given, the other side has no limit.
            return this.FechaAlta.HasValue
                && (!hasta.HasValue || this.FechaAlta.Value <= hasta.Value.EndOfDay())
                && (!desde.HasValue || !this.FechaBaja.HasValue || desde.Value.StartOfDay() <= this.FechaBaja.Value);
        }

        /// <summary>
        /// Tests a single moment, or today when no date is given. The worker must have an alta no
        /// later than the moment and either no baja or a baja no earlier than it.
        /// </summary>
        public Boolean ActivoEnDichaFecha(Nullable<DateTime> PeriodoAMostrar)
        {
            if (PeriodoAMostrar.HasValue)
            {
                // Here the dates are compared as exact instants, so the time of day counts. Asking
                // about 10 March at 00:00 for a worker whose alta is 10 March at 09:00 gives
                // false.
                if (this.FechaAlta.HasValue && this.FechaAlta.Value <= PeriodoAMostrar.Value && (!this.FechaBaja.HasValue || (this.FechaBaja.HasValue && PeriodoAMostrar.Value <= this.FechaBaja.Value)))
                    return true;
            }
            else
            {
                // Without a date, the alta is compared with the end of today and the baja with its
                // start. This makes any alta or baja that falls on today count as active.
                if (this.FechaAlta.HasValue && this.FechaAlta.Value <= DateTime.Now.EndOfDay() && (!this.FechaBaja.HasValue || (this.FechaBaja.HasValue && DateTime.Now.StartOfDay() <= this.FechaBaja.Value)))
                    return true;
            }
            return false;
        }

        private string codigoCentro;
        public string CodigoCentro
        {
            get { return this.codigoCentro; }
            set { this.codigoCentro = value; }
        }

        private String nivelFormativo;
        public String NivelFormativo
        {
            get { return this.nivelFormativo; }
            set { this.nivelFormativo = value; }
        }

        private String razonSocialEmpresa;
        /// <summary>
        /// The backing field is named razonSocialEmpresa even though the property is
        /// PersonaFisicaEmpresa. GetRazonSocialPersonaJuridica reads this property when NifCif
        /// passes the NIE check.
        /// </summary>
        public String PersonaFisicaEmpresa
        {
            get { return this.razonSocialEmpresa; }
            set { this.razonSocialEmpresa = value; }
        }

        private String nombreEmpresaEmpresa;
        /// <summary>
        /// The company name that GetRazonSocialPersonaJuridica returns when NifCif does not pass
        /// the NIE check.
        /// </summary>
        public String NombreEmpresaEmpresa
        {
            get { return this.nombreEmpresaEmpresa; }
            set { this.nombreEmpresaEmpresa = value; }
        }

        private Nullable<Decimal> porcentajeReduccionSalarios;
        public Nullable<Decimal> PorcentajeReduccionSalarios
        {
            get { return this.porcentajeReduccionSalarios; }
            set { this.porcentajeReduccionSalarios = value; }
        }

        private ConvenioEmpresaDto convenioTrabajador;
        public ConvenioEmpresaDto ConvenioTrabajador
        {
            get { return this.convenioTrabajador; }
            set { this.convenioTrabajador = value; }
        }

        private ConvenioListDto convenioTrabajadorList;
        public ConvenioListDto ConvenioTrabajadorList
        {
            get { return this.convenioTrabajadorList; }
            set { this.convenioTrabajadorList = value; }
        }

        private ConvenioEmpresaDto convenioAAsignar;
        public ConvenioEmpresaDto ConvenioAAsignar
        {
            get
            {
                return this.convenioAAsignar;
            }
            set
            {
                // Notifies only when != reports a value different from the stored one, so
                // assigning the same object again raises nothing.
                if (value != this.convenioAAsignar)
                {
                    this.convenioAAsignar = value;
                    NotifyOfPropertyChange("ConvenioAAsignar");
                }
                    
            }
        }

        private CategoriaDto categoriaTrabajador;
        public CategoriaDto CategoriaTrabajador
        {
            get { return this.categoriaTrabajador; }
            set { this.categoriaTrabajador = value; }
        }

        private CategoriaListDto categoriaTrabajadorList;
        public CategoriaListDto CategoriaTrabajadorList
        {
            get { return this.categoriaTrabajadorList; }
            set { this.categoriaTrabajadorList = value; }
        }

        public CategoriaDto CategoriaAAsignar
        {
            get
            {
                return this.categoriaAAsignar;
            }
            set
            {
                // Uses the same change test as ConvenioAAsignar, so assigning the stored object
                // again raises no notification.
                if (value != this.categoriaAAsignar)
                {
                    this.categoriaAAsignar = value;
                    NotifyOfPropertyChange("CategoriaAAsignar");
                }

            }
        }

        private String aviso;
        public String Aviso
        {
            get { return this.aviso; }
            set { this.aviso = value; }
        }

        public Boolean IsSelected
        {
            get { return isSelected; }
            set
            {
                // Raises the notification only on a real change of the flag. The lambda form names
                // the property through the expression, so a rename keeps the notification in step.
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected); 
                }
            }
        }

        /// <summary>
        /// Further columns of the workers list, which it can sort by.
        /// </summary>
        public Nullable<DateTime> FechaInicioContrato { get; set; }
        public String CodigoPostal { get; set; }
        public Nullable<Decimal> PorcentajeMinusvalia { get; set; }
        public String MotivoCambioFicha { get; set; }
        public Nullable<DateTime> FechaCaducidadNIF { get; set; }
        public String NumeroTarjeta { get; set; }
        public String TokenTarjeta { get; set; }
        public String Pasaporte { get; set; }
        public String CIN { get; set; }
        public String TarjetaSanitaria { get; set; }
        public String Valoracion { get; set; }
        public String AgenciaColocacion { get; set; }
        public String BusVenida { get; set; }
        public String BusVuelta { get; set; }
        public String Observaciones { get; set; }
        public String TipoDocumento { get; set; }
        public String CodigoContable { get; set; }
        public String CentroCoste { get; set; }
        public String LugarNacimiento { get; set; }
        public String NombrePadre { get; set; }
        public String NombreMadre { get; set; }
        public String SituacionFamiliar { get; set; }
        public String Discapacidad { get; set; }
        public String Provincia { get; set; }
        /// <summary>
        /// Nullable, so a count that was never recorded stays null and does not read as zero.
        /// </summary>
        public Nullable<Int32> NumHijos { get; set; }
        public String TipoCotizacionTrabajador { get; set; }
        /// <summary>
        /// Nullable like the other dates in this block, so a missing date stays null and does not
        /// become DateTime.MinValue.
        /// </summary>
        public Nullable<DateTime> FechaCaducidadTarjeta { get; set; }
    }
}
