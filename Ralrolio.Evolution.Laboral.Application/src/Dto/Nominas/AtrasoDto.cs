/*
 * Holds one back-pay arrears calculation for binding and listing: the period dates, six arrears
 * gross amounts, contribution bases, deductions, company cost and references to the Atraso entity,
 * the record and the worker. The six arrears amounts raise change notification through the
 * inherited NotifyOfPropertyChange. Every other value is a plain stored field or auto-property.
 * MesString, MesAnyo and NumeroFicha are not stored; they are worked out on each read from
 * FechaInicio and FichaListDto. The constructor fills only the dates and the two list references,
 * so callers set the amounts afterwards through the setters, in any order.
 */
using System;
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    /// <summary>
    /// Back-pay arrears for one period, with the gross amounts, contribution bases, deductions and
    /// company social-security cost.
    /// </summary>
    [MapFrom(typeof(Atraso))]
    public class AtrasoDto : BaseDto
    {
        /// <summary>
        /// fechaInicio is the only date that display values read; fechaFin and fechaCreacion are
        /// only stored and returned.
        /// </summary>
        private DateTime fechaInicio;
        private DateTime fechaFin;
        private DateTime fechaCreacion;
        private decimal brutoCotizableAtraso;
        private decimal importeProrrataAtraso;
        private decimal horasExtraAtraso;
        private decimal horasExtraEstructuralesAtraso;
        private decimal retribucionEspecieAtraso;
        private decimal brutoNoCotizableAtraso;

       

        #region Atributos
        /// <summary>
        /// All the decimal fields start at zero, so a base or deduction that was never assigned
        /// reads as 0, not as missing.
        /// </summary>
        private decimal bonificacionSegSocial;
        private decimal bccAlta;
        private decimal bcpAlta;
        private decimal bccit;
        private decimal bcpit;
        private decimal bccere;
        private decimal bcpere;
        private decimal irpfDineraro;
        private decimal dtoCC;
        private decimal dtoCP;
        private decimal dtoHorasExtra;
        private decimal dtoHorasExtraEstructurales;
        private decimal dtoIrpfDinerario;
        private decimal dtoIrpfEspecie;
        private decimal costeEmpresaSegSoc;
        /// <summary>
        /// Neither constructor sets calculo, so it stays null until Calculo is assigned.
        /// </summary>
        private Atraso calculo;
        private FichaListDto fichaListDto;
        private TrabajadorListDto trabajadorListDto;
        private decimal brutoCotizableAtrasoCC;
        private decimal brutoCotizableAtrasoCP;
        private decimal diferenciaLimiteMaximoBCAtraso;
        #endregion

        /// <summary>
        /// Leaves the dates at DateTime.MinValue and the references null, so NumeroFicha returns 0
        /// and MesString passes month 1 to GetMonthName until the values are filled.
        /// </summary>
        public AtrasoDto()
        { }

        /// <summary>
        /// periodoDevengo is stored as FechaCreacion, so this date is the accrual period rather
        /// than the moment the object was built.
        /// </summary>
        public AtrasoDto(DateTime fechaInicio, DateTime fechaFin, DateTime periodoDevengo, FichaListDto fichaListDto, TrabajadorListDto trabajadorListDto)
        {
            // Assigns through the properties rather than the fields, although these setters have
            // no extra logic.
            this.FechaInicio = fechaInicio;
            this.FechaFin = fechaFin;
            this.FechaCreacion = periodoDevengo;
            this.FichaListDto = fichaListDto;
            this.TrabajadorListDto = trabajadorListDto;
        }

        #region Properties
        public DateTime FechaInicio
        {
            get { return this.fechaInicio; }
            set { this.fechaInicio = value; }
        }

        public DateTime FechaFin
        {
            get { return this.fechaFin; }
            set { this.fechaFin = value; }
        }

        public DateTime FechaCreacion
        {
            get { return this.fechaCreacion; }
            set { this.fechaCreacion = value; }
        }

        /// <summary>
        /// Month name and month-year both come from FechaInicio only; FechaFin is not used for
        /// display.
        /// </summary>
        public string MesString
        {
            get
            {
                // Only the month number is passed to GetMonthName, so the year is dropped; a
                // FechaInicio in March of any year passes 3 and gives the same name.
                return this.FechaInicio.Month.GetMonthName();
            }
        }

        public string MesAnyo
        {
            get
            {
                // MonthYear is called on the whole FechaInicio date, so unlike MesString it can
                // tell the same month in different years apart.
                return this.FechaInicio.MonthYear();
            }
        }

        /// <summary>
        /// Falls back to 0 when no record is attached, so a zero number means no record rather than
        /// record number zero.
        /// </summary>
        public int NumeroFicha
        {
            get
            {
                return this.FichaListDto != null ? this.FichaListDto.Numero : 0;
            }
        }

        /// <summary>
        /// The arrears amounts raise change notification only when the value really changes; the
        /// bases and deductions below do not notify, so bound views will not refresh when those are
        /// set.
        /// </summary>
        public decimal BrutoCotizableAtraso
        {
            get { return this.brutoCotizableAtraso; }
            set
            {
                // Comparing before writing also stops a handler that sets the same value again
                // from raising another notification.
                if (value != this.brutoCotizableAtraso)
                {
                    // The field is written before the notification, so a listener that reads the
                    // property inside its handler already sees the new value.
                    this.brutoCotizableAtraso = value;
                    // The property name is passed as a string, so renaming the property without
                    // changing this literal would leave bound views listening for a name that is
                    // never raised.
                    NotifyOfPropertyChange("BrutoCotizableAtraso");
                }
            }
        }

        public decimal ImporteProrrataAtraso
        {
            get { return this.importeProrrataAtraso; }
            set
            {
                if (value != this.importeProrrataAtraso)
                {
                    this.importeProrrataAtraso = value;
                    NotifyOfPropertyChange("ImporteProrrataAtraso");
                }
            }
        }

        public decimal HorasExtraAtraso
        {
            get { return this.horasExtraAtraso; }
            set
            {
                if (value != this.horasExtraAtraso)
                {
                    this.horasExtraAtraso = value;
                    NotifyOfPropertyChange("HorasExtraAtraso");
                }
            }
        }

        public decimal HorasExtraEstructuralesAtraso
        {
            get { return this.horasExtraEstructuralesAtraso; }
            set
            {
                if (value != this.horasExtraEstructuralesAtraso)
                {
                    this.horasExtraEstructuralesAtraso = value;
                    NotifyOfPropertyChange("HorasExtraEstructuralesAtraso");
                }
            }
        }

        public decimal RetribucionEspecieAtraso
        {
            get { return this.retribucionEspecieAtraso; }
            set
            {
                if (value != this.retribucionEspecieAtraso)
                {
                    this.retribucionEspecieAtraso = value;
                    NotifyOfPropertyChange("RetribucionEspecieAtraso");
                }
            }
        }

        public decimal BrutoNoCotizableAtraso
        {
            get { return this.brutoNoCotizableAtraso; }
            set
            {
                if (value != this.brutoNoCotizableAtraso)
                {
                    this.brutoNoCotizableAtraso = value;
                    NotifyOfPropertyChange("BrutoNoCotizableAtraso");
                }
            }
        }

        /// <summary>
        /// The BCC and BCP pairs for Alta, IT and ERE are set independently. Nothing in this class
        /// checks them against BrutoCotizableAtraso or against each other.
        /// </summary>
        public decimal BCCAlta
        {
            get { return this.bccAlta; }
            set { this.bccAlta = value; }
        }

        public decimal BCPAlta
        {
            get { return this.bcpAlta; }
            set { this.bcpAlta = value; }
        }

        public decimal BCCIT
        {
            get { return this.bccit; }
            set { this.bccit = value; }
        }

        public decimal BCPIT
        {
            get { return this.bcpit; }
            set { this.bcpit = value; }
        }

        public decimal BCCERE
        {
            get { return this.bccere; }
            set { this.bccere = value; }
        }

        public decimal BCPERE
        {
            get { return this.bcpere; }
            set { this.bcpere = value; }
        }

        /// <summary>
        /// Backed by a field spelled irpfDineraro; the property name is the one to bind against.
        /// </summary>
        public decimal IRPFDinerario
        {
            get { return this.irpfDineraro; }
            set { this.irpfDineraro = value; }
        }

        public decimal DtoCC
        {
            get { return this.dtoCC; }
            set { this.dtoCC = value; }
        }

        public decimal DtoCP
        {
            get { return this.dtoCP; }
            set { this.dtoCP = value; }
        }

        public decimal DtoHorasExtra
        {
            get { return this.dtoHorasExtra; }
            set { this.dtoHorasExtra = value; }
        }

        public decimal DtoHorasExtraEstructurales
        {
            get { return this.dtoHorasExtraEstructurales; }
            set { this.dtoHorasExtraEstructurales = value; }
        }

        /// <summary>
        /// DtoIRPFDinerario and IRPFDinerario use separate fields. Setting one does not change the
        /// other.
        /// </summary>
        public decimal DtoIRPFDinerario
        {
            get { return this.dtoIrpfDinerario; }
            set { this.dtoIrpfDinerario = value; }
        }

        public decimal DtoIRPFEspecie
        {
            get { return this.dtoIrpfEspecie; }
            set { this.dtoIrpfEspecie = value; }
        }

        /// <summary>
        /// CosteEmpresaSegSocial and BonificacionSegSocial are stored separately. Nothing here
        /// subtracts the bonus from the cost, so a consumer that needs a net figure must combine
        /// them itself.
        /// </summary>
        public decimal CosteEmpresaSegSocial
        {
            get { return this.costeEmpresaSegSoc; }
            set { this.costeEmpresaSegSoc = value; }
        }

        public decimal BonificacionSegSocial
        {
            get { return this.bonificacionSegSocial; }
            set { this.bonificacionSegSocial = value; }
        }

        #endregion

        #region Referencias
        /// <summary>
        /// Keeps the domain entity next to the values copied from it.
        /// </summary>
        public Atraso Calculo
        {
            get { return calculo; }
            set { calculo = value; }
        }

        /// <summary>
        /// This property has the same name as its type, so inside the class FichaListDto refers to
        /// the property, as NumeroFicha uses it, unless the type is qualified.
        /// </summary>
        public FichaListDto FichaListDto
        {
            get { return fichaListDto; }
            set { fichaListDto = value; }
        }

        /// <summary>
        /// Not set by the parameterless constructor; it can be null, and nothing here reads it.
        /// </summary>
        public TrabajadorListDto TrabajadorListDto { 
            get { return trabajadorListDto; }
            set { trabajadorListDto = value; }
        }

        /// <summary>
        /// Split of the contributable gross between the CC and CP bases; these and the limit
        /// difference do not notify either.
        /// </summary>
        public decimal BrutoCotizableAtrasoCC
        {
            get { return brutoCotizableAtrasoCC; }
            set{brutoCotizableAtrasoCC=value;}
        }

        public decimal BrutoCotizableAtrasoCP
        {
            get { return brutoCotizableAtrasoCP; }
            set { brutoCotizableAtrasoCP = value; }
        }

        /// <summary>
        /// Only stored and returned; it is not worked out from BrutoCotizableAtraso or the bases in
        /// this class.
        /// </summary>
        public decimal DiferenciaLimiteMaximoBCAtraso
        {
            get { return diferenciaLimiteMaximoBCAtraso; }
            set { diferenciaLimiteMaximoBCAtraso = value; }
        }

        #endregion


        /// <summary>
        /// The company pays the worker's contributions too (option of the arrears).
        /// </summary>
        public bool CotizacionACargoEmpresa { get; set; }

        /// <summary>
        /// Bases and amounts of the arrears calculation that the complementary payslip adds.
        /// </summary>
        public decimal BCCITPagoDirecto { get; set; }

        /// <summary>
        /// Like the other auto-properties from here on, it has no backing field declared in the
        /// class and raises no change notification, so bound views do not refresh when it changes.
        /// </summary>
        public decimal BCPITPagoDirecto { get; set; }

        public decimal BrutoCotizableAtrasosAnterioresCC { get; set; }

        /// <summary>
        /// Three separate tranche values sit next to a parallel set suffixed OtrosAtrasos. The
        /// class never sums or compares them, so any total across tranches must be computed by the
        /// caller.
        /// </summary>
        public decimal ExcesoBCCTramo1 { get; set; }

        public decimal ExcesoBCCTramo2 { get; set; }

        public decimal ExcesoBCCTramo3 { get; set; }

        public decimal ExcesoBCCTramo1OtrosAtrasos { get; set; }

        public decimal ExcesoBCCTramo2OtrosAtrasos { get; set; }

        public decimal ExcesoBCCTramo3OtrosAtrasos { get; set; }

        /// <summary>
        /// The two Prestacion amounts are plain values assigned by callers. They do not feed into
        /// any computed property of this class.
        /// </summary>
        public decimal PrestacionAccidenteAtraso { get; set; }

        public decimal PrestacionEnfermedadAtraso { get; set; }
    }
}
