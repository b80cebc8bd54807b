using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    public class TrabajadorCertificadoEmpresaDto : BaseDto
    {

        #region Explicit

        public int FichaId { get; set; }

        public int NumeroFicha { get; set; }

        /// <summary>
        /// Nombre y apellidos del trabajador.
        /// </summary>
        public string NombreCompleto { get { return Nombre + " " + Apellido1 + " " + Apellido2; } }

        /// <summary>
        /// Nombre del trabajador.
        /// </summary>
        [IsRequired]
        public string Nombre { get; set; }

        /// <summary>
        /// Apellido del trabajador.
        /// </summary>
        [IsRequired]
        public string Apellido1 { get; set; }

        /// <summary>
        /// Segundo apellido del trabajador.
        /// </summary>
        public string Apellido2 { get; set; }

        /// <summary>
        /// Sexo del trabajador.
        /// </summary>
        public TipoSexo? Sexo { get; set; }

        /// <summary>
        /// Número del documento de identidad del trabajador.
        /// </summary>
        [IsRequired]
        public string NIF { get; set; }

        /// <summary>
        /// Número de Afiliacion a la Seguridad Social del trabajador.
        /// </summary>
        [IsRequired]
        public string NAF { get; set; }

        /// <summary>
        /// Nombre del domicilio (calle, plaza, paseo, avenida,...).
        /// </summary>
        public string DomicilioNombre { get; set; }

        /// <summary>
        /// Número del domicilio.
        /// </summary>
        public string DomicilioNumero { get; set; }

        /// <summary>
        /// Bloque del domicilio.
        /// </summary>
        public string DomicilioBloque { get; set; }

        /// <summary>
        /// Escalera del domicilio.
        /// </summary>
        public string DomicilioEscalera { get; set; }

        /// <summary>
        /// Piso del domicilio.
        /// </summary>
        public string DomicilioPiso { get; set; }

        /// <summary>
        /// Puerta del domicilio.
        /// </summary>
        public string DomicilioPuerta { get; set; }

        /// <summary>
        /// Descripción de la localidad (desde el campo Descripcion de la tabla Localidad o de la propia Ficha para los trabajadores de fuera de España).
        /// </summary>
        public string Localidad { get; set; }

        /// <summary>
        /// Descripción de la provincia (desde el campo Descripcion de la tabla Provincia).
        /// </summary>
        public string Provincia { get; set; }

        /// <summary>
        /// Código postal del domicilio (desde el campo CodPostal de la tabla Localidad o de la propia Ficha para los trabajadores de fuera de España).
        /// </summary>
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Número de cuenta bancaria para domiciliación del sueldo.
        /// </summary>
        public string IBAN { get; set; }

        /// <summary>
        /// Porcentaje de trabajo a tiempo parcial dentro de la jornada.
        /// </summary>
        public decimal? PorcentajeTiempoParcial { get; set; }

        /// <summary>
        /// Media ponderada del porcentaje de trabajo a tiempo parcial dentro de la jornada.
        /// </summary>
        public decimal? MediaPonderadaPorcentajeTiempoParcial { get; set; }

        /// <summary>
        /// Número de teléfono móvil.
        /// </summary>
        public string Movil { get; set; }

        /// <summary>
        /// Número teléfono fijo.
        /// </summary>
        public string Telefono { get; set; }
        
        /// <summary>
        /// Grupo de cotización del trabajador.
        /// </summary>
        public int? GrupoCotizacion { get; set; }

        /// <summary>
        /// Código del tipo de modalidad de contrato.
        /// </summary>
        [IsRequired]
        public int? CodigoContrato { get; set; }

        /// <summary>
        /// Codigo trabajador segun el convenio.
        /// </summary>
        public string CodigoTrabajador { get; set; }

        /// <summary>
        /// Descripción de la modalidad del contrato.
        /// </summary>
        public string DescripcionContrato { get; set; }

        /// <summary>
        /// Duración del contrato
        /// </summary>
        public string DuracionContrato { get; set; }

        /// <summary>
        /// Indica si el trabajador trabaja a tiempo parcial.
        /// </summary>
        public bool TiempoParcialContrato { get; set; }

        /// <summary>
        /// Actividad del trabajador.
        /// </summary>
        [IsRequired]
        public CodigoCNODto CodigoCNO
        {
            get { return this.codigoCNO; }
            set
            {
                // Assigning the same reference again raises no notification.
                if (value != this.codigoCNO)
                {
                    this.codigoCNO = value;
                    NotifyOfPropertyChange("CodigoCNO");
                }
            }
        }
        private CodigoCNODto codigoCNO;

        /// <summary>
        /// Setting the default enum value at start-up does not fill in the code and description,
        /// because the setter only runs them on a change.
        /// </summary>
        public TipoCargoPublicoSindicalEnum CargoPublicoSindical
        {
            get { return this.cargoPublicoSindical; }
            set
            {
                // Unlike the other setters in this class, this one raises no change notification,
                // so a bound screen does not refresh when the value changes.
                if (value != this.cargoPublicoSindical)
                {
                    this.cargoPublicoSindical = value;
                    // The code and description of the public or union post are derived here and
                    // kept in step only through this setter; assigning CodigoCargoPublicoSindical
                    // or DescripcionCargoPublicoSindical directly afterwards can leave them out of
                    // step with the enum.
                    this.CodigoCargoPublicoSindical = this.cargoPublicoSindical.GetIntValue().ToString();
                    this.DescripcionCargoPublicoSindical = this.cargoPublicoSindical.GetTranslatedValue();
                }
            }
        }
        private TipoCargoPublicoSindicalEnum cargoPublicoSindical;
        
        /// <summary>
        /// Código de cargo público o sindical.
        /// </summary>
        public string CodigoCargoPublicoSindical { get; set; }

        /// <summary>
        /// Descrip. cargo público o sindical.
        /// </summary>
        public string DescripcionCargoPublicoSindical { get; set; }


        /// <summary>
        /// % de Dedicación al cargo público o sindica.
        /// </summary>
        public decimal? DedicacionCargoPublicoSindical
        {
            get { return this.dedicacionCargoPublicoSindical; }
            set
            {
                if (value != this.dedicacionCargoPublicoSindical)
                {
                    this.dedicacionCargoPublicoSindical = value;
                    this.NotifyOfPropertyChange("DedicacionCargoPublicoSindical");
                }
            }
        }
        private decimal? dedicacionCargoPublicoSindical;

        /// <summary>
        /// Causa Baja
        /// </summary>
        [IsRequired]
        public TipoCausaBajaCertEmpresaEnum? CausaBajaCertEmpresa
        {
            get { return this.causaBajaCertEmpresa; }
            set
            {
                // The notification is raised only on a real change, so setting the same cause
                // again does not re-run validation.
                if (value != this.causaBajaCertEmpresa)
                {

                    this.causaBajaCertEmpresa = value;
                   
                    // IsFechaSuspensionObligatoria has no setter of its own and depends only on
                    // this cause, so it is announced here; without it the screen would keep
                    // showing the old required state of the end-of-suspension date.
                    NotifyOfPropertyChange(() => IsFechaSuspensionObligatoria);
                    this.NotifyOfPropertyChange("CausaBajaCertEmpresa");

                }
            }
        }
        private TipoCausaBajaCertEmpresaEnum? causaBajaCertEmpresa;

        /// <summary>
        /// Indica si la fecha de fin de suspensión es obligatoria según la causa de baja.
        /// </summary>
        public bool IsFechaSuspensionObligatoria
        {
            get
            {
                // Only MotivoMenor and MotivoERTETotal make the end-of-suspension date required; a
                // null cause or any other cause leaves it optional, and FechaFinSuspension is
                // validated through this flag.
                if (this.CausaBajaCertEmpresa.HasValue
                    && (this.CausaBajaCertEmpresa.Value == TipoCausaBajaCertEmpresaEnum.MotivoMenor
                    || this.CausaBajaCertEmpresa.Value == TipoCausaBajaCertEmpresaEnum.MotivoERTETotal))
                    return true;
                else
                    return false;

                
            }
        }

        public string CodigoCausaSuspension
        {
            get
            {
                // An empty string stands for no cause of leave; otherwise this is the enum's
                // integer value written as text.
                return this.CausaBajaCertEmpresa.HasValue ? this.CausaBajaCertEmpresa.Value.GetIntValue().ToString() : string.Empty;
            }
        }

        public string DescripcionCausaSituacionDesempleo
        {
            get
            {
                // Empty when no cause has been chosen; otherwise the translated text of the chosen
                // cause.
                return this.CausaBajaCertEmpresa.HasValue ? this.CausaBajaCertEmpresa.Value.GetTranslatedValue() : string.Empty;
            }
        }

        /// <summary>
        /// Fecha de inicio del contrato.
        /// </summary>
        [IsRequired]
        public DateTime? FechaInicioContrato
        {
            get { return this.fechaInicioContrato; }
            set
            {
                if (value != this.fechaInicioContrato)
                {
                    this.fechaInicioContrato = value;
                    NotifyOfPropertyChange("FechaInicioContrato");
                }
            }
        }
        private DateTime? fechaInicioContrato;

        /// <summary>
        /// Fecha de alta del trabajador.
        /// </summary>
        [IsRequired]
        public DateTime? FechaAlta
        {
            get { return this.fechaAlta; }
            set
            {
                if (value != this.fechaAlta)
                {
                    this.fechaAlta = value;
                    NotifyOfPropertyChange("FechaAlta");
                }
            }
        }
        private DateTime? fechaAlta;

        /// <summary>
        /// Fecha de cese del trabajador, si procede.
        /// </summary>
        public DateTime? FechaBaja
        {
            get { return this.fechaBaja; }
            set
            {
                if (value != this.fechaBaja)
                {
                    this.fechaBaja = value;
                    NotifyOfPropertyChange("FechaBaja");
                }
            }
        }
        private DateTime? fechaBaja;

        /// <summary>
        /// Fecha de antigüedad del trabajador.
        /// </summary>
        public DateTime? FechaAntiguedad
        {
            get { return this.fechaAntiguedad; }
            set
            {
                if (value != this.fechaAntiguedad)
                {
                    this.fechaAntiguedad = value;
                    NotifyOfPropertyChange("FechaAntiguedad");
                }
            }
        }
        private DateTime? fechaAntiguedad;

        /// <summary>
        /// Fecha de suspension del contrato
        /// </summary>
        [IsRequired]
        public DateTime? FechaSuspension
        {
            get { return this.fechaSuspension; }
            set
            {
                if (value != this.fechaSuspension)
                {
                    this.fechaSuspension = value;
                    NotifyOfPropertyChange("FechaSuspension");
                }
            }
        }
        private DateTime? fechaSuspension;

        /// <summary>
        /// Fecha de suspension por riesgo de embarazo del contrato
        /// </summary>
        [IsRequired]
        public DateTime? FechaSuspensionRiesgoEmbarazo
        {
            get { return this.fechaSuspensionRiesgoEmbarazo; }
            set
            {
                if (value != this.fechaSuspensionRiesgoEmbarazo)
                {
                    this.fechaSuspensionRiesgoEmbarazo = value;
                    NotifyOfPropertyChange("FechaSuspensionRiesgoEmbarazo");
                }
            }
        }
        private DateTime? fechaSuspensionRiesgoEmbarazo;

        /// <summary>
        /// Fecha Fin suspensión
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFechaSuspensionObligatoria", true, ErrorMessageResourceName = "Fecha fin suspensión requerida")]
        public DateTime? FechaFinSuspension
        {
            get { return this.fechaFinSuspension; }
            set
            {
                if (value != this.fechaFinSuspension)
                {
                    this.fechaFinSuspension = value;
                    NotifyOfPropertyChange("FechaFinSuspension");
                }
            }
        }
        private DateTime? fechaFinSuspension;

        /// <summary>
        /// This field is public while the property below wraps it; assigning the field directly
        /// raises no change notification.
        /// </summary>
        public DateTime? fechaFinSupensionERTE;

        public DateTime? FechaFinSupensionERTE
        {
            get { return this.fechaFinSupensionERTE; }
            set
            {
                if (value != this.fechaFinSupensionERTE)
                {
                    this.fechaFinSupensionERTE = value;
                    NotifyOfPropertyChange("FechaFinSupensionERTE");
                }
            }
        }

        /// <summary>
        /// Número de expediente que aparece en la resolución de la autoridad laboral por el que se aprueba o autoriza la suspensión del contrato.
        /// </summary>
        public string NumeroERE
        {
            get { return this.numeroEre; }
            set
            {
                if (value != this.numeroEre)
                {
                    this.numeroEre = value;
                    NotifyOfPropertyChange("NumeroERE");
                }
            }
        }
        private string numeroEre;

        /// <summary>
        /// Porcentaje de la jornada que se reduce el horario de trabajo
        /// </summary>
        public decimal? ReduccionJornadaERE
        {
            get { return this.reduccionJornadaERE; }
            set
            {
                if (value != this.reduccionJornadaERE)
                {
                    this.reduccionJornadaERE = value;
                    NotifyOfPropertyChange("ReduccionJornadaERE");
                }
            }
        }
        private decimal? reduccionJornadaERE;

        /// <summary>
        /// Porcentaje de la jornada que se reduce el horario de trabajo por guarda legal.
        /// </summary>
        public decimal? ReduccionJornadaCuidadoHijosFamilaVictima
        {
            get { return this.reduccionJornadaCuidadoHijosFamilaVictima; }
            set
            {
                if (value != this.reduccionJornadaCuidadoHijosFamilaVictima)
                {
                    this.reduccionJornadaCuidadoHijosFamilaVictima = value;
                    NotifyOfPropertyChange("ReduccionJornadaCuidadoHijosFamilaVictima");
                }
            }
        }
        private decimal? reduccionJornadaCuidadoHijosFamilaVictima;
        

        /// <summary>
        /// Fecha de inicio del periodo por el que el trabajador va a percibir las retribuciones por administración directa de la empresa.
        /// </summary>
        public DateTime? SalarioTramitacionFechaDesde
        {
            get { return this.salarioTramitacionFechaDesde; }
            set
            {
                if (value != this.salarioTramitacionFechaDesde)
                {
                    this.salarioTramitacionFechaDesde = value;
                    NotifyOfPropertyChange("SalarioTramitacionFechaDesde");
                }
            }
        }
        private DateTime? salarioTramitacionFechaDesde;

        /// <summary>
        /// Fecha de fin del periodo por el que el trabajador va a percibir las retribuciones por administración directa de la empresa.
        /// </summary>
        public DateTime? SalarioTramitacionFechaHasta
        {
            get { return this.salarioTramitacionFechaHasta; }
            set
            {
                if (value != this.salarioTramitacionFechaHasta)
                {
                    this.salarioTramitacionFechaHasta = value;
                    NotifyOfPropertyChange("SalarioTramitacionFechaHasta");
                }
            }
        }
        private DateTime? salarioTramitacionFechaHasta;

        /// <summary>
        /// Número de días a computar dentro del año en que se ha producido el cese de la prestación de servicios.
        /// </summary>
        public int? SalarioTramitacionDias
        {
            get { return this.salarioTramitacionDias; }
            set
            {
                if (value != this.salarioTramitacionDias)
                {
                    this.salarioTramitacionDias = value;
                    NotifyOfPropertyChange("SalarioTramitacionDias");
                }
            }
        }
        private int? salarioTramitacionDias;

        /// <summary>
        /// Días de vacaciones
        /// </summary>
        [RequiredIfPropertyNotNull("VacacionesBCC", ErrorMessageResourceName = "DebeIndicarDiasVacaciones")]
        public decimal? VacacionesDias
        {
            get { return this.vacacionesDias; }
            set
            {
                if (value != this.vacacionesDias)
                {
                    this.vacacionesDias = value;
                    this.NotifyOfPropertyChange("VacacionesDias");
                    // VacacionesBCC and VacacionesBCP are each required once VacacionesDias has a
                    // value, so both are re-announced here so that their validation state is
                    // refreshed as soon as the days are entered or cleared.
                    this.NotifyOfPropertyChange(() => this.VacacionesBCC);
                    this.NotifyOfPropertyChange(() => this.VacacionesBCP);
                }
            }
        }
        private decimal? vacacionesDias;

        /// <summary>
        /// Vacaciones devengadas y no disfrutadas que constituyen base de cotización para contingencias comunes
        /// </summary>
        [RequiredIfPropertyNotNull("VacacionesDias", ErrorMessageResourceName = "DebeIndicarBCCVacaciones")]
        public decimal? VacacionesBCC
        {
            get { return this.vacacionesBCC; }
            set
            {
                if (value != this.vacacionesBCC)
                {
                    this.vacacionesBCC = value;
                    this.NotifyOfPropertyChange("VacacionesBCC");
                    // VacacionesDias is required when VacacionesBCC has a value, so its validation
                    // is refreshed from here as well.
                    this.NotifyOfPropertyChange(() => this.VacacionesDias);
                }
            }
        }
        private decimal? vacacionesBCC;

        /// <summary>
        /// Vacaciones devengadas y no disfrutadas que constituyen base de cotización para contigencias profesionales: AT-Accidente de Trabajo y EP-Enfermedad Profesional.
        /// </summary>
        [RequiredIfPropertyNotNull("VacacionesDias", ErrorMessageResourceName = "DebeIndicarBCPVacaciones")]
        public decimal? VacacionesBCP
        {
            get { return this.vacacionesBCP; }
            set
            {
                if (value != this.vacacionesBCP)
                {
                    this.vacacionesBCP = value;
                    this.NotifyOfPropertyChange("VacacionesBCP");
                    // VacacionesDias is only declared required when VacacionesBCC has a value, not
                    // VacacionesBCP; it is announced here so the screen refreshes the days
                    // whenever this base changes.
                    this.NotifyOfPropertyChange(() => this.VacacionesDias);
                }
            }
        }
        private decimal? vacacionesBCP;

        /// <summary>
        /// Distribución de la jornada laboral del trabajador por días
        /// </summary>
        [RequiredIfPropertyEqualsTo("TiempoParcialContrato", true)]
        public IList<LineaDistribucionJornadaCertificadoEmpresaDto> LineasDistribucionJornada
        {
            get { return this.lineasDistribucionJornada; }
            set
            {
                if (value != this.lineasDistribucionJornada)
                {
                    this.lineasDistribucionJornada = value;
                    // Only a new list instance raises this notification; adding or removing items
                    // in the same list does not, because an IList has no change events of its own.
                    NotifyOfPropertyChange("LineasDistribucionJornada");
                }
            }
        }
        private IList<LineaDistribucionJornadaCertificadoEmpresaDto> lineasDistribucionJornada;

        /// <summary>
        /// Bases de cotización del trabajador. Contiene los totales mensuales de los importes percibidos por el trabajador.
        /// </summary>
        [IsRequired]
        public ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto> LineasBaseCotizacion
        {
            get { return this.lineasBaseCotizacion; }
            set
            {
                // The comparison is by reference, so assigning the same collection instance again
                // raises nothing; changes inside it are reported through the
                // ObservableCollection's own events.
                if (value != this.lineasBaseCotizacion)
                {
                    this.lineasBaseCotizacion = value;
                    NotifyOfPropertyChange("LineasBaseCotizacion");
                }
            }
        }
        private ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto> lineasBaseCotizacion;

        /// <summary>
        /// Línea de la base de  cotización de la que el trabajador no ha percibido remuneración en el periodo de liquidación correspondiente y sí debe ser comunicada al INSS.
        /// </summary>
        public ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto> LineasBaseCotizacionAntesDeLaFechaBaja
        {
            get { return this.lineasBaseCotizacionAntesDeLaFechaBaja; }
            set
            {
                if (value != this.lineasBaseCotizacionAntesDeLaFechaBaja)
                {
                    this.lineasBaseCotizacionAntesDeLaFechaBaja = value;
                    NotifyOfPropertyChange("LineasBaseCotizacionAntesDeLaFechaBaja");
                }
            }
        }
        private ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto> lineasBaseCotizacionAntesDeLaFechaBaja;

        #endregion

        #region Implicit Required

        /// <summary>
        ///  Jornada contratada en caso de trabajadores a tiempo parcial.
        /// </summary>
        public decimal? PorcentajeJornadaTrabajo;

        /// <summary>
        /// Fecha de baja del trabajador en la empresa por incidencias de maternidad o paternidad.
        /// </summary>
        public DateTime FechaBajaIncidenciaMaternidadPaternidad;

        /// <summary>
        /// Fecha de reincorporación a la empresa tras solicitar incidencia por maternidad o paternidad.
        /// </summary>
        public DateTime? FechaAltaIncidenciaMaternidadPaternidad;

        #endregion

        #region Implicit NotRequired

        public string Categoria { get; set; }
        
        public string PuestroTrabajo { get; set; }

        public string ModalidadContrato { get; set; }
        
        public DateTime? FechaBajaMedica { get; set; }

        public int? NumParte { get; set; }

        public DateTime? FechaParte { get; set; }

        public DateTime? FechaNacimiento { get; set; }

        public TipoCotizacionTrabajadorEnum TipoCotizacionTrabajador { get; set; }

        public bool IsRegimenEspecialAgrario { get; set; }

        public DateTime? FechaInicioPrestacion { get; set; }

        public DateTime? FechaFinCuartaSemana { get; set; }

        public DateTime? FechaInicioQuintaSemana { get; set; }

        public DateTime? FechaFinQuintaSemana { get; set; }

        public bool EstatutoBasicoDelEmpleadoPublico { get; set; }

        public bool EstatutoDeLosTrabajadores { get; set; }

        public string OtraNormaEBEP { get; set; }

        public DateTime? FechaInicioNormaEBEP { get; set; }

        public DateTime? FechaFinNormaEBEP { get; set; }

        public IndicadorEmpleadoPublicoEnum? IndicadorEmpleadoPublicoEnum { get; set; }

        public bool HaCausadoBajaEnLaEmpresa { get; set; }

        public TipoContratoEnum? TipoContrato { get; set; }

        public int NumDiasBajaVacaciones { get; set; }

        public DateTime? FechaDesdeBaja { get; set; }

        public DateTime? FechaHastaBaja { get; set; }

        public bool TieneReduccionPorGuardaLegal { get; set; }

        public DateTime? FechaDesdeReduccionPorGuardaLegal { get; set; }

        public bool CotizaPorDesempleo { get; set; }

        public decimal NumeroJornadasRealesMesAnterior { get; set; }

        public bool? EsFijo { get; set; }
        #endregion

        /// <summary>
        /// Adds each non-null contribution-base line and each non-null working-day distribution
        /// line to the list taken from the base class, so that they are validated together with
        /// this object; a null collection or a null item is skipped.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // The base list is extended in place and returned, so every line item appears in
                // the result after the entries supplied by the base class.
                var lista = base.ToValidate;

                if (this.LineasBaseCotizacion != null)
                {
                    foreach (var item in this.LineasBaseCotizacion)
                    {
                        if (item != null)
                            lista.Add(item);
                    }
                }

                if (this.LineasDistribucionJornada != null)
                {
                    foreach (var item in this.LineasDistribucionJornada)
                    {
                        if (item != null)
                            lista.Add(item);
                    }
                }

                return lista;
            }
        }

        /// <summary>
        /// End of the benefit; the certificate prefers it to FechaFinSuspension.
        /// </summary>
        public DateTime? FechaFinPrestacion { get; set; }

        /// <summary>
        /// Actual daily salary of the worker.
        /// </summary>
        public decimal SalarioRealTrabajadorDia { get; set; }

        /// <summary>
        /// Social-security regime of the worker's centre.
        /// </summary>
        public RegimenDto RegimenSeguridadSocial { get; set; }

        /// <summary>
        /// Holiday periods paid with the L13 settlement, with their bases.
        /// </summary>
        public IList<TramoDto> TramosVacacionesL13 { get; set; }
    }
}
