/*
 * Sueldo is the abstract base for a payslip record. It holds the period, a snapshot of worker,
 * company and workplace details, and the lists of items (Conceptos), debt discounts,
 * BonificacionNomina entries and Tramo periods, plus many read-only properties that printed
 * receipts read. The internal With* methods copy data from a Centro, an EmpresaLaboral and a
 * Trabajador with its Ficha into the snapshot fields, and each returns the same instance so the
 * calls can be chained. Adding a new item or a new bonus calls the abstract Actualizar, which each
 * subclass implements. Bonus handling splits Tramos at bonus boundaries, spreads bonus days over
 * worked Tramos, and turns bonus shares into lines on matching items. The per-item queries read an
 * item's flags from the worker's Ficha first, then from the collective agreement, and some fixed
 * item codes are forced to count.
 */
#region Using Directives
#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
    #endregion

    /// <summary>Sueldo (Abstracta)</summary>
    public abstract class Sueldo : Entity
    {
        #region Campos

        /// <summary>
        /// Backing field for ConCambioManual; nothing else in this class reads or writes it.
        /// </summary>
        private bool conCambioManual;

        #endregion

        /// <summary>
        /// Hook that subclasses must implement. AnyadirConcepto calls it after a new item is
        /// linked, and AnyadirBonificacion calls it after a new BonificacionNomina is stored.
        /// Repeated additions of an instance already in its list do not trigger it.
        /// </summary>
        public abstract void Actualizar();

        #region Propiedades

        [DomainSignature]
        [Obsolete]
        public string Codigo { get; set; }

        public DateTime? FechaEntrega { get; set; }

        public DateTime FechaCreacion { get; set; }

        public DateTime FechaInicio { get; set; }

        public DateTime FechaFin { get; set; }

        public decimal? NumHoras { get; set; }

        public virtual Trabajador Trabajador { get; set; }

        public virtual Ficha Ficha { get; set; }

        public string Categoria { get; set; }

        public virtual Ralrolio.Evolution.Domain.Entities.Empresas.Empresa Empresa { get; set; }

        public virtual EmpresaLaboral EmpresaLaboral { get; set; }

        /// <summary>
        /// Only code in this assembly can assign BaseIrpf; outside callers can only read it.
        /// </summary>
        public decimal BaseIrpf { get; internal set; }

        public decimal LiquidoPercibir { get; set; }

        public decimal TotalDeducciones { get; set; }

        public decimal TotalDevengos { get; set; }

        public string NumeroDeCuenta { get; set; }

        public decimal ImporteDescontadoDeudas { get; set; }

        /// <summary>
        /// Created empty by the first AnyadirConcepto call. GetImporteConceptosCotizan, the
        /// GetConceptos* filters other than GetConceptosPlanPension, and the BonificarConcepto
        /// overloads read it without a null check, so they need it to be set first.
        /// </summary>
        public virtual IList<Concepto> Conceptos { get; set; }

        /// <summary>
        /// Created by the first AnyadirDescuento call. Each distinct DescuentoDeuda stored here has
        /// its Importe added once to ImporteDescontadoDeudas.
        /// </summary>
        public virtual IList<DescuentoDeuda> Descuentos { get; set; }

        public bool ReciboSeparado { get; set; }

        public string Nombre { get; set; }

        public string PuestoTrabajo { get; set; }

        public string Matricula { get; set; }

        public int? Tarifa { get; set; }

        [Obsolete]
        public string CodigoCentro { get; set; }

        public string NumeroAfiliacionSeguridadSocialTrabajador { get; set; }

        public string NifNie { get; set; }

        public string NombreEmpresa { get; set; }

        /// <summary>
        /// Returns an empty string rather than null when no Empresa is attached, so callers that
        /// concatenate it need no null check.
        /// </summary>
        public string CodigoEmpresa
        {
            get
            {
                if (this.Empresa == null)
                {
                    return string.Empty;
                }

                return this.Empresa.Codigo;
            }
        }

        public string Ciudad { get; set; }

        /// <summary>
        /// The worker's address, postcode, town and province when the payslip was made.
        /// </summary>
        public string DomicilioTrabajador { get; set; }

        public string CodigoPostalTrabajador { get; set; }

        public string LocalidadTrabajador { get; set; }

        public string ProvinciaTrabajador { get; set; }

        /// <summary>
        /// The seniority date of the contract when the payslip was made.
        /// </summary>
        public DateTime? Antiguedad { get; set; }

        /// <summary>
        /// The contract's start date, kept only when the payslip prints it.
        /// </summary>
        public DateTime? Alta { get; set; }

        /// <summary>
        /// Id of the worker's workplace, or null without one.
        /// </summary>
        public int? IdCentro
        {
            get
            {
                // Reads the workplace through the Ficha's identification data. CodigoCentroTrabajo
                // and TipoReciboNomina go through ObtenerCentro, which starts from EmpresaLaboral
                // and CodigoCentro, and nothing here ties those two sources together.
                return Ficha != null && Ficha.DatosIdentificacion != null && Ficha.DatosIdentificacion.CentroTrabajo != null
                    ? Ficha.DatosIdentificacion.CentroTrabajo.Id : (int?)null;
            }
        }

        /// <summary>
        /// The worker, record and workplace data the printed receipts read under these names.
        /// </summary>
        public int IdTrabajador => Trabajador != null ? Trabajador.Id : 0;

        /// <summary>
        /// Returns 0 when no Ficha is attached, in the same way IdFicha and IdTrabajador do.
        /// </summary>
        public int NumeroFicha => Ficha != null ? Ficha.Numero : 0;

        public string CodigoTrabajador => Trabajador?.CodigoTrabajador;

        public string NombreTrabajador => Trabajador?.Nombre;

        public string Apellido => Trabajador?.Apellido;

        public string SegundoApellido => Trabajador?.SegundoApellido;

        public string NifNieTrabajador => NifNie;

        /// <summary>
        /// Null when ObtenerCentro finds no workplace, for example when EmpresaLaboral is not set.
        /// </summary>
        public string CodigoCentroTrabajo => ObtenerCentro()?.Codigo;

        /// <summary>
        /// Falls back to ReciboEstandar when ObtenerCentro yields no workplace, so receipt layout
        /// code always gets a value.
        /// </summary>
        public TipoReciboNominaEnum TipoReciboNomina => ObtenerCentro()?.TipoReciboNomina ?? TipoReciboNominaEnum.ReciboEstandar;

        public int IdFicha => Ficha != null ? Ficha.Id : 0;

        public string NifCifEmpresa => Empresa?.NifCif;

        /// <summary>
        /// Returns the Centro name string copied in by WithCentro; it does not look the workplace
        /// up again.
        /// </summary>
        public string NombreCentroTrabajo => Centro;

        public string NumeroAfiliacionSeguridadSocial => NumeroAfiliacionSeguridadSocialTrabajador;

        /// <summary>
        /// The period of the payslip, day first (a merge of payslips keeps the first one's day and month).
        /// </summary>
        public string PeriodoLiquidacion => FechaInicio.ToString("dd/MM/yyyy") + " - " + FechaFin.ToString("dd/MM/yyyy");

        /// <summary>
        /// No culture is passed, so the abbreviated month names come from the current thread
        /// culture and change with it.
        /// </summary>
        public string PeriodoLiquidacionMesNombre => FechaInicio.ToString("MMM yyyy") + " - " + FechaFin.ToString("MMM yyyy");

        public string Provincia { get; set; }

        public string NumeroAfiliacionSeguridadSocialEmpresa { get; set; }

        public string CodigoIdentificacionFiscal { get; set; }

        public string Centro { get; set; }

        /// <summary>
        /// BCCEnAlta and BCCIncapacidadTemporal are summed by GetBCCTotal, and BCPEnAlta and
        /// BCPIncapacidadTemporal by GetBCPTotal. The ERE values are not part of either total.
        /// </summary>
        public virtual decimal? BCPEnAlta { get; set; }

        public virtual decimal? BCCEnAlta { get; set; }

        public virtual decimal? BCCIncapacidadTemporal { get; set; }

        public virtual decimal? BCPIncapacidadTemporal { get; set; }

        public virtual decimal? BCCERE { get; set; }

        public virtual decimal? BCPERE { get; set; }

        /// <summary>
        /// GetNumeroITs counts the VariacionPeriodoIT entries in this object's Variaciones when the
        /// instance is a Nomina.
        /// </summary>
        public virtual DatosCalculoNomina DatosCalculoNomina { get; set; }

        /// <summary>
        /// Created by the first AnyadirBonificacion call. GetCuotaBonificada scans it for bonuses
        /// that overlap a Tramo.
        /// </summary>
        public virtual IList<BonificacionNomina> Bonificaciones { get; set; }

        public decimal CuotaFLC { get; set; }

        public decimal ExcesoBCCTramo1 { get; set; }

        public decimal ExcesoBCCTramo2 { get; set; }

        public decimal ExcesoBCCTramo3 { get; set; }

        /// <summary>
        /// BCC sin PPE
        /// </summary>
        public decimal BCCSinPPE { get; set; }

        /// <summary>
        /// Nombre de la empresa y del centro
        /// </summary>
        public string NombreEmpresayCentro
        {
            get
            {
                // The first line is the company's name from GetRazonSocialPersonaJuridica, or
                // empty without an Empresa.
                var nombreEmpresa = this.Empresa != null ? this.Empresa.GetRazonSocialPersonaJuridica() : string.Empty;
                var centro = this.ObtenerCentro();
                // The workplace name is appended on a second line only when the resolved workplace
                // differs from the main one by Codigo. For example, with a main code "01" and a
                // resolved workplace "02" named North, the result is the company name, a newline,
                // then North. When the main workplace is itself resolved, only the company line is
                // returned.
                if (centro != null && this.EmpresaLaboral != null && this.EmpresaLaboral.MainCentro != null && this.EmpresaLaboral.MainCentro.Codigo != centro.Codigo)
                {
                    nombreEmpresa += "\n";
                    nombreEmpresa += centro.Nombre;
                }

                return nombreEmpresa;
            }
        }

        public string NombreEmpresayCentroDos
        {
            get
            {
                // Same layout as NombreEmpresayCentro; only the Empresa method used for the first
                // line differs.
                var nombreEmpresa = this.Empresa != null ? this.Empresa.GetRazonSocialPersonaJuridicaDos() : string.Empty;
                var centro = this.ObtenerCentro();
                if (centro != null && this.EmpresaLaboral != null && this.EmpresaLaboral.MainCentro != null && this.EmpresaLaboral.MainCentro.Codigo != centro.Codigo)
                {
                    nombreEmpresa += "\n";
                    nombreEmpresa += centro.Nombre;
                }

                return nombreEmpresa;
            }
        }

        public string DireccionCentro
        {
            get
            {
                // Repeats the search that ObtenerDomicilioSocial performs and returns the composed
                // address, or an empty string when no address matches.
                var centro = this.ObtenerCentro();
                Domicilio domicilioSocial = null;
                if (centro != null && centro.Domicilios != null && centro.Domicilios.Count > 0)
                {
                    // Takes the first address whose DomicilioSocial.Id equals "SOC". Every address
                    // scanned before a match must have a non-null DomicilioSocial.
                    domicilioSocial = centro.Domicilios.Where(x => x.DomicilioSocial.Id == "SOC").FirstOrDefault();
                }

                if (domicilioSocial == null)
                {
                    return string.Empty;
                }

                return domicilioSocial.ComponerDireccion();
            }
        }

        public string LocalidadCentro
        {
            get
            {
                // Empty when no matching address exists or it has no Poblacion; ProvinciaCentro
                // and CodigoPostalCentro follow the same pattern.
                var domicilioSocial = this.ObtenerDomicilioSocial();

                if (domicilioSocial == null || domicilioSocial.Poblacion == null)
                {
                    return string.Empty;
                }

                return domicilioSocial.Poblacion.Nombre;
            }
        }

        public string ProvinciaCentro
        {
            get
            {
                var domicilioSocial = this.ObtenerDomicilioSocial();

                if (domicilioSocial == null || domicilioSocial.Provincia == null)
                {
                    return string.Empty;
                }

                return domicilioSocial.Provincia.Nombre;
            }
        }

        public string CodigoPostalCentro
        {
            get
            {
                // An empty or null postcode both come back as an empty string.
                var domicilioSocial = this.ObtenerDomicilioSocial();

                if (domicilioSocial == null || string.IsNullOrEmpty(domicilioSocial.CodigoPostal))
                {
                    return string.Empty;
                }

                return domicilioSocial.CodigoPostal;
            }
        }

        public string DatosPie
        {
            get
            {
                // Stays empty unless every condition below holds, so the footer can be printed
                // without further checks.
                var datosPie = string.Empty;
                // Ficha.DatosIdentificacion is dereferenced without a check, so it must be set
                // whenever a Ficha is attached. The Ficha's AplicaMostrarDomicilioFiscalPiePagina
                // decides whether the fiscal address is shown at all.
                if (this.Empresa != null && this.Empresa.DomicilioFiscal != null && this.Ficha != null &&
                    this.Ficha.DatosIdentificacion.CentroTrabajo != null && this.Ficha.AplicaMostrarDomicilioFiscalPiePagina())
                {
                    // Starts from the NombreEmpresa snapshot that WithEmpresa copied, not from the
                    // company's legal name.
                    datosPie = NombreEmpresa;
                    var dom = this.Empresa.DomicilioFiscal;
                    if (dom != null)
                    {
                        // The parts are joined with single spaces. A missing Poblacion or
                        // Provincia leaves an empty part, so two spaces can appear side by side.
                        datosPie += " " + dom.ComponerDireccion() + " " + dom.CodigoPostal + " " + ((dom.Poblacion != null) ? dom.Poblacion.Nombre : string.Empty) + " " + ((dom.Provincia != null) ? dom.Provincia.Nombre : string.Empty) + " " + dom.Telefono;
                    }
                }

                return datosPie;
            }
        }

        #endregion

        #region Métodos:

        #region Públicos

        /// <summary>
        /// Copies the workplace name and code into the snapshot fields. A null centre leaves
        /// everything unchanged and still returns this instance. The stored CodigoCentro is what
        /// ObtenerCentro later uses to pick a workplace from EmpresaLaboral.Centros, so that lookup
        /// depends on both this call and WithEmpresa.
        /// </summary>
        internal Sueldo WithCentro(Centro centro)
        {
            if (centro == null)
            {
                return this;
            }

            this.Centro = centro.Nombre;
            this.CodigoCentro = centro.Codigo;

            if (centro.ConfiguracionSeguridadSocial != null)
            {
                // Takes the company's contribution account code of the General type; both flags
                // are passed as false. The field is left unchanged when the centre has no
                // ConfiguracionSeguridadSocial.
                this.NumeroAfiliacionSeguridadSocialEmpresa = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
            }

            return this;
        }


        /// <summary>
        /// Adds an item and links it back to this object. A null item throws ArgumentNullException,
        /// and an item the list already contains is ignored without triggering Actualizar.
        /// </summary>
        public void AnyadirConcepto(Concepto concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            if (this.Conceptos == null)
            {
                this.Conceptos = new List<Concepto>();
            }

            // Duplicate detection relies on the list's Contains, so it follows whatever equality
            // Concepto uses.
            if (!this.Conceptos.Contains(concepto))
            {
                this.Conceptos.Add(concepto);
                // The back-reference is set before Actualizar runs, so the recalculation sees the
                // new item already linked to this object.
                concepto.Sueldo = this;
                this.Actualizar();
            }
        }


        /// <summary>
        /// Stores the EmpresaLaboral and, when it wraps an Empresa, also copies that Empresa and
        /// its NombreEmpresa. The argument must not be null, since empresa.Empresa is read without
        /// a check. When the inner Empresa is null, the earlier Empresa and NombreEmpresa values
        /// are kept.
        /// </summary>
        internal Sueldo WithEmpresa(EmpresaLaboral empresa)
        {
            this.EmpresaLaboral = empresa;
            if (empresa.Empresa != null)
            {
                this.Empresa = empresa.Empresa;
                this.NombreEmpresa = empresa.Empresa.NombreEmpresa;
            }

            return this;
        }


        /// <summary>
        /// Copies the worker's identity, address, category, job and contract data into the snapshot
        /// fields. Both the worker and the record are required and throw ArgumentNullException when
        /// null. Alta stays null unless imprimirFechaAlta is true.
        /// </summary>
        internal Sueldo WithTrabajador(Trabajador trabajador, Ficha ficha, bool imprimirFechaAlta = false)
        {
            if (trabajador == null)
            {
                throw new ArgumentNullException("trabajador");
            }
            if (ficha == null)
            {
                throw new ArgumentNullException("ficha");
            }

            this.Trabajador = trabajador;
            this.Ficha = ficha;
            this.Nombre = trabajador.Nombre;
            // The worker's NifCif fills NifNie; NifNieTrabajador later returns this same value.
            this.NifNie = trabajador.NifCif;
            this.NumeroAfiliacionSeguridadSocialTrabajador = trabajador.NAF;

            if (ficha.DatosIdentificacion != null)
            {
                // The address and category steps that follow only run when the record has
                // identification data, so those fields keep earlier values otherwise.
                this.Matricula = ficha.DatosIdentificacion.NumeroMatricula;

                Domicilio domicilio = ficha.DatosIdentificacion.Domicilio;
                if (domicilio != null)
                {
                    this.DomicilioTrabajador = domicilio.ComponerDireccion();
                    this.CodigoPostalTrabajador = domicilio.CodigoPostal;
                    // A missing Poblacion or Provincia becomes an empty string rather than null.
                    this.LocalidadTrabajador = domicilio.Poblacion != null ? domicilio.Poblacion.Nombre : string.Empty;
                    this.ProvinciaTrabajador = domicilio.Provincia != null ? domicilio.Provincia.Nombre : string.Empty;
                }

                if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                {
                    this.Categoria = (ficha.DatosIdentificacion.CategoriaConvenio != null) ? ficha.DatosIdentificacion.CategoriaConvenio.Descripcion : string.Empty;
                }

                // Free-text PuestoTrabajo wins when it is not empty. Otherwise the description of
                // the PuestoDeTrabajo entry is used, and null is used when neither exists. For
                // example, an empty text with an entry described as Clerk yields Clerk.
                this.PuestoTrabajo = (!string.IsNullOrEmpty(ficha.DatosIdentificacion.PuestoTrabajo)) ? ficha.DatosIdentificacion.PuestoTrabajo : ((ficha.DatosIdentificacion.PuestoDeTrabajo != null) ? ficha.DatosIdentificacion.PuestoDeTrabajo.Descripcion : null);
            }

            if (ficha.DatosContrato != null)
            {
                this.Antiguedad = ficha.DatosContrato.FechaAntiguedad;
                this.Alta = imprimirFechaAlta ? ficha.DatosContrato.FechaAlta : null;

                // Tarifa is read through .Value, so it must hold a value whenever DatosContrato
                // exists. If its underlying type is not an integer, Convert.ToInt32 rounds to the
                // nearest whole number instead of truncating.
                this.Tarifa = Convert.ToInt32(ficha.DatosContrato.Tarifa.Value);
            }

            return this;
        }


        /// <summary>
        /// Records a debt discount and adds the item it produces. A null discount is ignored
        /// silently, unlike AnyadirConcepto, which throws.
        /// </summary>
        internal void AnyadirDescuento(DescuentoDeuda descuentoDeuda, CalculoNominaBase calculoNomina)
        {
            if (descuentoDeuda == null)
            {
                return;
            }

            if (this.Descuentos == null)
            {
                this.Descuentos = new List<DescuentoDeuda>();
            }

            // The amount is accumulated only when the discount is stored for the first time, so
            // repeating the call with the same DescuentoDeuda does not count its Importe twice.
            if (!this.Descuentos.Contains(descuentoDeuda))
            {
                this.Descuentos.Add(descuentoDeuda);
                this.ImporteDescontadoDeudas += descuentoDeuda.Importe;
            }

            // CrearConcepto runs on every call, repeats included. Whether a repeat adds a second
            // item depends on whether it returns an instance that Conceptos already contains.
            var concepto = descuentoDeuda.CrearConcepto(this, calculoNomina);
            if (concepto != null)
            {
                this.AnyadirConcepto(concepto);
            }
        }


        /// <summary>
        /// Obtención del centro del sueldo
        /// </summary>
        private Centro ObtenerCentro()
        {
            // Picks the workplace this record refers to. The default is the company's MainCentro,
            // and it is replaced by the entry in Centros whose Codigo equals CodigoCentro. For
            // example, with main "01", CodigoCentro "03" and "03" present in Centros, that entry
            // is returned. If "03" is absent, the main workplace is kept. Without an
            // EmpresaLaboral the result is null.
            Centro centro = null;
            if (this.EmpresaLaboral != null)
            {
                centro = this.EmpresaLaboral.MainCentro;
                if (this.EmpresaLaboral.MainCentro != null && this.CodigoCentro != this.EmpresaLaboral.MainCentro.Codigo && this.EmpresaLaboral.Centros != null && this.EmpresaLaboral.Centros.Count > 0)
                {
                    var tmpCentro = this.EmpresaLaboral.Centros.Where(x => x.Codigo == this.CodigoCentro).FirstOrDefault();
                    if (tmpCentro != null)
                    {
                        centro = tmpCentro;
                    }
                }
            }

            return centro;
        }

        /// <summary>
        /// Obtención del domicilio social del sueldo
        /// </summary>
        public Domicilio ObtenerDomicilioSocial()
        {
            // Shared by LocalidadCentro, ProvinciaCentro and CodigoPostalCentro. It returns null
            // when there is no workplace, no addresses, or no address whose DomicilioSocial.Id is
            // "SOC".
            var centro = this.ObtenerCentro();
            Domicilio domicilioSocial = null;
            if (centro != null && centro.Domicilios != null && centro.Domicilios.Count > 0)
            {
                domicilioSocial = centro.Domicilios.Where(x => x.DomicilioSocial.Id == "SOC").FirstOrDefault();
            }

            return domicilioSocial;
        }

        public bool ConCambioManual
        {
            get
            {
                return this.conCambioManual;
            }
            set
            {
                this.conCambioManual = value;
            }
        }

        public decimal LimiteMaximoCC { get; set; }

        public decimal LimiteMaximoCP { get; set; }

        /// <summary>
        /// Filled only by AnyadirTramo, and only with Tramos that report bases. EsTramoAlta and the
        /// GetTramos* queries read it and treat a null list as empty.
        /// </summary>
        public virtual IList<Tramo> Tramos { get; set; }

        public TipoLiquidacionEnum? TipoLiquidacion { get; set; }

        public bool? EsTrabajadorDirectivo { get; set; }

        public bool? EsTrabajadorFormacion { get; set; }

        public bool? EsTrabajadorClero { get; set; }

        public bool? TieneIncapacidadTemporal { get; set; }

        public bool? TieneHorasFormacion { get; set; }

        /// <summary>
        /// Añádir un tramo
        /// </summary>
        /// <param name="tramo"></param>
        public void AnyadirTramo(Tramo tramo)
        {
            if (tramo == null)
            {
                throw new ArgumentNullException("tramo");
            }

            // Tramos flagged EsVacacionesNoDisfrutadas skip the period check, so they may lie
            // outside FechaInicio to FechaFin.
            if (!tramo.EsVacacionesNoDisfrutadas)
            {
                // A Tramo starting before the record or ending after it is dropped silently. For
                // example, with a record covering days 1 to 31, a Tramo running from day 25 to day
                // 2 of the next month is not added.
                if (tramo.FechaInicio < this.FechaInicio)
                {
                    return;
                }

                if (tramo.FechaFin > this.FechaFin)
                {
                    return;
                }
            }

            if (this.Tramos == null)
            {
                this.Tramos = new List<Tramo>();
            }

            if (!this.Tramos.Contains(tramo))
            {
                // WithSueldo runs before TieneBases is checked, so a Tramo rejected for having no
                // bases is still linked to this record.
                tramo.WithSueldo(this);
                if (tramo.TieneBases())
                {
                    this.Tramos.Add(tramo);
                }
            }
        }

        /// <summary>
        /// CCC para el fichero de RLC / RNT
        /// </summary>
        public string CccFicheroBases()
        {
            // Needs a worker and throws ArgumentNullException naming Trabajador without one. It
            // passes the record's Ficha and period to the worker's CccBases.
            if (this.Trabajador == null)
            {
                throw new ArgumentNullException("Trabajador");
            }

            return this.Trabajador.CccBases(this.Ficha, this.FechaInicio, this.FechaFin);
        }

        /// <summary>
        /// Regimen para el fichero de bases
        /// </summary>
        public string RegimenFicheroBases()
        {
            // Same guard as CccFicheroBases; the regime depends only on the worker and the
            // record's Ficha.
            if (this.Trabajador == null)
            {
                throw new ArgumentNullException("Trabajador");
            }

            return this.Trabajador.RegimenBases(this.Ficha);
        }

        /// <summary>
        /// Añadir bonificacion
        /// </summary>
        internal void AnyadirBonificacion(BonificacionNomina bonificacion, IList<Tramo> tramos, CalculoNominaBase calculo = null)
        {
            // A null bonus is ignored silently.
            if (bonificacion == null)
            {
                return;
            }

            if (this.Bonificaciones == null)
            {
                this.Bonificaciones = new List<BonificacionNomina>();
            }

            // A new bonus is stored and Actualizar runs before any Tramo work. The splitting and
            // spreading below still run when the bonus was already stored.
            if (!this.Bonificaciones.Contains(bonificacion))
            {
                this.Bonificaciones.Add(bonificacion);
                this.Actualizar();
            }

            if (tramos != null && tramos.Count > 0)
            {
                // The window starts at the earliest Tramo start. It ends at the end of the day of
                // FechaFin of the Tramo that starts last, which is not necessarily the Tramo that
                // ends last.
                var fechaInicio = tramos.OrderBy(x => x.FechaInicio).First().FechaInicio;
                var fechaFin = tramos.OrderByDescending(x => x.FechaInicio).First().FechaFin.EndOfDay();

                // A bonus reaching outside that window stops here. It stays in Bonificaciones, but
                // no Tramo is split or credited.
                if (bonificacion.Inicio < fechaInicio || bonificacion.Fin > fechaFin)
                {
                    return;
                }

                //Implementar rotura de tramos obligatoria si la bonificacion es a trabajadores o por garantia juvenil
                if (bonificacion.Tipo == TipoBonificacionEnum.Trabajador || bonificacion.Tipo == TipoBonificacionEnum.GarantiaJuvenil)
                {
                    // Trabajador and GarantiaJuvenil bonuses split the Tramos at the bonus's first
                    // and last day, so later steps can handle the bonused part on its own.
                    this.RomperTramos(bonificacion, tramos, calculo);
                }

                //Si la bonificacion es de contingencias comunes será obligatorio partir el tramo en 2 por el dia de inicio y fin
                //Y asociará la bonificacion al tramo del día anterior o posterior del fin y el dia de inicio correspondientemente
                if (bonificacion.Tipo == TipoBonificacionEnum.Formacion || bonificacion.Tipo == TipoBonificacionEnum.FormacionDistancia || bonificacion.Tipo == TipoBonificacionEnum.Tutoria)
                {
                    if (tramos != null)
                    {
                        // Only worked Tramos count: Alta, plus the three *_Trabajado partial
                        // types. They are sorted by start so the last one in the list is the
                        // latest.
                        var tramosOrdenados = tramos.Where(x => x.TipoTramo == TipoTramoEnum.Alta || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).OrderBy(x => x.FechaInicio).ToList();
                        if (tramos != null)
                        {
                            //Calculadas para el redondeo					
                            var totalCotizacion = tramosOrdenados.Sum(x => x.DiasCotizados).Safe();
                            if (totalCotizacion > 0)
                            {
                                // Tracks how many bonus days are still unassigned, so the last
                                // Tramo can take whatever remains.
                                var totalPagarRestante = bonificacion.Cantidad;
                                foreach (var tramo in tramosOrdenados)
                                {
                                    //bonificacion tramo
                                    var diasBonificarTramo = (bonificacion.Cantidad / totalCotizacion * tramo.DiasCotizados.Safe()).RedondearCeiling();
                                    // Amount per bonus day. For example, Importe 100 over Cantidad
                                    // 10 gives 10. Cantidad must be non-zero, because decimal
                                    // division by zero throws.
                                    var bonificacionDia = bonificacion.Importe / bonificacion.Cantidad;
                                    // The last worked Tramo receives the remaining days instead of
                                    // its rounded share, so the days handed out add up exactly to
                                    // Cantidad.
                                    if (tramosOrdenados.IndexOf(tramo) == tramosOrdenados.Count - 1)
                                    {
                                        diasBonificarTramo = totalPagarRestante;
                                    }

                                    // Credits the Tramo with its days and their amount at the
                                    // per-day rate, under the bonus type.
                                    tramo.WithBonificacion(bonificacion.Tipo, diasBonificarTramo, diasBonificarTramo * bonificacionDia);
                                    totalPagarRestante = totalPagarRestante - diasBonificarTramo;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits Tramos of the matching liquidation type at the bonus start and at the day after
        /// the bonus end.
        /// </summary>
        private void RomperTramos(BonificacionNomina bonificacion, IList<Tramo> tramos, CalculoNominaBase calculo)
        {
            if (tramos != null)
            {
                // Ordinary records use L00 and ReciboFiniquito uses L13; Tramos of any other
                // liquidation type are never split here.
                TipoLiquidacionEnum tipoLiquidacion = TipoLiquidacionEnum.L00;
                if (this is ReciboFiniquito)
                {
                    tipoLiquidacion = TipoLiquidacionEnum.L13;
                }

                // Selects Tramos that the bonus start falls strictly inside. A Tramo starting
                // exactly on that day needs no split. The filter runs over a copy, so changes
                // Romper makes to the list do not alter this pass.
                var tramosAnteriores = tramos.ToList().Where(x => x.TipoLiquidacion == tipoLiquidacion && bonificacion.Inicio > x.FechaInicio && bonificacion.Inicio < x.FechaFin);
                this.RomperTramosAfectados(tramosAnteriores, bonificacion.Inicio.StartOfDay(), calculo);

                // Built only after the first split has run, from a fresh copy of the list.
                // Splitting at the start of the following day keeps the bonus's last day in the
                // earlier piece.
                var tramosPosteriores = tramos.ToList().Where(x => x.TipoLiquidacion == tipoLiquidacion && bonificacion.Fin > x.FechaInicio && bonificacion.Fin < x.FechaFin);
                this.RomperTramosAfectados(tramosPosteriores, bonificacion.Fin.AddDays(1).StartOfDay(), calculo);
            }
        }

        /// <summary>
        /// Calls Romper on each selected Tramo at the same break date; a null sequence does
        /// nothing.
        /// </summary>
        private void RomperTramosAfectados(IEnumerable<Tramo> tramos, DateTime fechaRuptura, CalculoNominaBase calculo)
        {
            if (tramos == null)
            {
                return;
            }

            foreach (Tramo tramoHerido in tramos)
            {
                tramoHerido.Romper(fechaRuptura, calculo);
            }
        }

        /// <summary>
        /// Metodo para bonificar concepto teniendo en cuenta su proporcion en la bonificacion
        /// </summary>		
        internal void BonificarConcepto(decimal proporcion, decimal porcentaje, string codigoConcepto, BonificacionNomina bonificacionNomina, Bonificacion bonificacion, CalculoNominaBase calculoNominaBase, decimal cuotaBonificacion, decimal? cuota, decimal bcc, decimal bcp, TipoDiaBonificadoEnum tipoDiaBonificacion)
        {
            // Only the first item with the given code is bonused. Without such an item, no line is
            // created.
            Concepto concepto = this.Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);

            if (concepto == null)
            {
                return;
            }

            // The amount returned by GetImporteCotizadoBaseMinima is taken out of both the total
            // base and this Tramo's base, unless the bonus is for Discapacitados. The base class
            // returns 0 here, so only subclass overrides change the result.
            decimal importeCotizadoCoefReductor = bonificacion.Discapacitados ? 0 : this.GetImporteCotizadoBaseMinima();

            if (concepto.Tipo == TipoConceptoEnum.PorcentajeBCC)
            {
                decimal totalBCC = this.GetBCCTotal() - importeCotizadoCoefReductor;
                // Scales the share by this Tramo's part of the total base. For example, with a
                // total of 2000, bcc 500 and nothing removed, porcentajeBCC is 0.25, so a
                // proporcion of 0.8 becomes 0.2. A non-positive total sets the share to 0.
                decimal porcentajeBCC = totalBCC > 0 ? (bcc - importeCotizadoCoefReductor) / totalBCC : 0;

                proporcion = proporcion * porcentajeBCC;
            }

            if (concepto.Tipo == TipoConceptoEnum.PorcentajeBCP)
            {
                // Same scaling for BCP-based items. Items of any other type keep the proporcion
                // they came with.
                decimal totalBCP = this.GetBCPTotal() - importeCotizadoCoefReductor;
                decimal porcentajeBCP = totalBCP > 0 ? (bcp - importeCotizadoCoefReductor) / totalBCP : 0;

                proporcion = proporcion * porcentajeBCP;
            }

            // This overload passes the Bonificacion's ExoneracionCuotasTotal. The two-proportion
            // overload passes the BonificacionNomina's value instead.
            var linea = concepto.AnyadirBonificacion(proporcion, porcentaje, calculoNominaBase, cuotaBonificacion, cuota, bonificacion, bonificacion.ExoneracionCuotasTotal);
            if (linea != null)
            {
                // The line is tagged with the kind of day before it is attached, and it is
                // attached only when AnyadirBonificacion returns a line.
                linea.WithTipoDiaBonificacion(tipoDiaBonificacion);

                bonificacionNomina.AnyadirLineaBonificacion(linea);
            }
        }

        /// <summary>
        /// Metodo para bonificar concepto teniendo en cuenta su proporcion en la bonificacion
        /// </summary>		
        internal void BonificarConcepto(decimal proporcionBCC, decimal proporcionBCP, decimal porcentajeBonificar, string codigoConcepto, BonificacionNomina bonificacionNomina, Bonificacion bonificacion, CalculoNominaBase calculoNominaBase, decimal cuotaBonificacion, decimal? cuota, decimal bcc, decimal bcp, TipoDiaBonificadoEnum tipoDiaBonificado)
        {
            // Variant that takes separate BCC and BCP proportions; it also looks up only the first
            // item with the code.
            Concepto concepto = this.Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);

            if (concepto == null)
            {
                return;
            }

            // Only BCC- or BCP-percentage items can be bonused this way. Any other type throws
            // InvalidOperationException with a translated message.
            if (concepto.Tipo != TipoConceptoEnum.PorcentajeBCC && concepto.Tipo != TipoConceptoEnum.PorcentajeBCP)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoBonificarConceptoXNoBBCoBCP"));
            }

            decimal proporcion = 0;
            decimal importeCotizadoCoefReductor = bonificacion.Discapacitados ? 0 : this.GetImporteCotizadoBaseMinima();
            if (concepto.Tipo == TipoConceptoEnum.PorcentajeBCC)
            {
                decimal totalBCC = this.GetBCCTotal() - importeCotizadoCoefReductor;
                // The share is proporcionBCC × bcc divided by GetBCCTotal minus the amount removed
                // for the minimum base. For example, 0.5 × 1000 / 2000 gives 0.25. A non-positive
                // total gives 0.
                proporcion = totalBCC > 0 ? (proporcionBCC * bcc) / totalBCC : 0;
            }
            if (concepto.Tipo == TipoConceptoEnum.PorcentajeBCP)
            {
                decimal totalBCP = this.GetBCPTotal() - importeCotizadoCoefReductor;
                proporcion = totalBCP > 0 ? (proporcionBCP * bcp) / totalBCP : 0;
            }

            var linea = concepto.AnyadirBonificacion(proporcion, porcentajeBonificar, calculoNominaBase, cuotaBonificacion, cuota, bonificacion, bonificacionNomina.ExoneracionCuotasTotal);
            if (linea != null)
            {
                linea.WithTipoDiaBonificacion(tipoDiaBonificado);
                bonificacionNomina.AnyadirLineaBonificacion(linea);
            }
        }

        /// <summary>
        /// Virtual, so subclasses can change which bases count as the total that BonificarConcepto
        /// divides by.
        /// </summary>
        public virtual decimal GetBCCTotal()
        {
            return this.BCCEnAlta.Safe() + this.BCCIncapacidadTemporal.Safe();
        }

        /// <summary>
        /// Metodo que devuelve el importe menos la base minima para bonificaciones menos que todos los trabajadores sean discapacitados
        /// </summary>
        public virtual decimal GetImporteCotizadoBaseMinima()
        {
            // Base version returns 0, so no amount is removed unless a subclass overrides this.
            return 0;
        }

        public virtual decimal GetBCPTotal()
        {
            return this.BCPEnAlta.Safe() + this.BCPIncapacidadTemporal.Safe();
        }

        /// <summary>
        /// Metodo para bonificar concepto sin tener en cuenta importe bonificar
        /// </summary>
        internal void BonificarConcepto(decimal totalBonificacion, string codigoConcepto, BonificacionNomina bonificacionNomina, CalculoNominaBase calculoNominaBase, decimal proporcion, decimal cuotaBonificacion, decimal? cuota, Bonificacion bonificacion)
        {
            // Variant with no type check and no share arithmetic. Everything, including the
            // optional cuota, is handed to the item's AnyadirBonificacionTarifa.
            Concepto concepto = this.Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);

            if (concepto == null)
            {
                return;
            }

            var linea = concepto.AnyadirBonificacionTarifa(totalBonificacion, calculoNominaBase, proporcion, cuotaBonificacion, cuota, bonificacion);
            if (linea != null)
            {
                bonificacionNomina.AnyadirLineaBonificacion(linea);
            }
        }

        /// <summary>
        /// Metodo para bonificar concepto valor fijo sin tener en cuenta importe bonificar
        /// </summary>
        internal void BonificarConceptoValorFijo(decimal totalBonificacion, string codigoConcepto, BonificacionNomina bonificacionNomina, CalculoNominaBase calculoNominaBase, decimal proporcion, decimal cuotaBonificacion, Bonificacion bonificacion)
        {
            // Like the Tarifa variant, but it calls AnyadirBonificacionValorFijo and takes no
            // cuota.
            Concepto concepto = this.Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);

            if (concepto == null)
            {
                return;
            }

            var linea = concepto.AnyadirBonificacionValorFijo(totalBonificacion, calculoNominaBase, proporcion, cuotaBonificacion, bonificacion);
            if (linea != null)
            {
                bonificacionNomina.AnyadirLineaBonificacion(linea);
            }
        }

        public decimal ImporteExentoPernoctacionEspanya { get; set; }

        public decimal ImporteExentoPernoctacionExtranjero { get; set; }

        public decimal ImporteExentoNoPernoctacionEspanya { get; set; }

        public decimal ImporteExentoNoPernoctacionExtranjero { get; set; }

        public bool Refundir { get; set; }

        #region TDS

        #region Concepto Salarial Trabajador + Concepto Salarial Empresa
        /// <summary>
        /// Devolver el importe de los conceptos salariales que cotizan en contingencias comunes
        /// </summary>
        public decimal GetImporteConceptosCotizan()
        {
            // Needs Conceptos, Ficha.DatosConceptosSalariales and the agreement in
            // Ficha.DatosIdentificacion to be set. Every worker-level entry searched must also
            // have a ConceptoSalarialMaestro, since this lookup does not check it.
            IList<ConceptoSalarialNomina> conceptosSalariales = this.Conceptos.OfType<ConceptoSalarialNomina>().ToList();
            decimal importeConceptoCotizan = 0;
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                {
                    bool cotizaPorConcepto = false;
                    // A worker-level entry takes precedence. The agreement is consulted only when
                    // the worker has no entry with the same code. Codes match on the string form
                    // of the numeric Codigo.
                    ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                    if (conceptoSalarialTrabajador != null)
                    {
                        cotizaPorConcepto = conceptoSalarialTrabajador.ContigenciasComunesTrabajadorOrCentro;
                    }
                    else
                    {
                        ConceptoSalarialConvenio cctoConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                        if (cctoConvenio != null)
                        {
                            cotizaPorConcepto = cctoConvenio.ContigenciasComunes != null && cctoConvenio.ContigenciasComunes.Value;
                        }
                    }
                    // En el caso de Nómina, Reciboilido, ReciboPagaExtra, ReciboFiniquito o Atraso, que son ya cálculo y se pueden importar los importes de los conceptos salariales 131 o
                    // En el caso de que el concepto del sueldo sea un 132, 133, 134, 135, 136 o 137, cotiza el total creado
                    if ((((this is Nomina || this is ReciboFiniquito || this is Atraso) && conceptoSalarial.Codigo == "131") || (conceptoSalarial.Codigo == "132" || conceptoSalarial.Codigo == "133" || conceptoSalarial.Codigo == "134" || conceptoSalarial.Codigo == "135" || conceptoSalarial.Codigo == "136" || conceptoSalarial.Codigo == "137")))
                    {
                        cotizaPorConcepto = true;
                    }

                    if (cotizaPorConcepto)
                    {
                        // Only Devengo is summed here; deductions are ignored.
                        importeConceptoCotizan += conceptoSalarial.Devengo;
                    }
                }
            }

            return importeConceptoCotizan;
        }

        /// <summary>
        /// Devolver el bruto de los conceptos salariales que cotizan en contingencias comunes
        /// </summary>
        public decimal GetImporteBrutoContingenciasComunes()
        {
            // Sums items that pass CotizaContigenciasComunes with its defaults: no CRA overtime
            // and no master-list fallback.
            decimal importeConceptoCotizan = 0;
            if (this.Conceptos != null)
            {
                foreach (ConceptoSalarialNomina conceptoSalarial in this.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                {
                    if (this.CotizaContigenciasComunes(conceptoSalarial))
                    {
                        // Each counted item adds Devengo minus Deduccion. For example, 1000 earned
                        // with 50 deducted adds 950.
                        importeConceptoCotizan += (conceptoSalarial.Devengo + (-1 * conceptoSalarial.Deduccion));
                    }
                }
            }

            // Prorated amounts are added whatever the items are: ImporteProrrata for a Nomina and
            // ImporteProrrataAtraso for an Atraso. Other record types add nothing.
            if (this is Nomina)
            {
                Nomina nomina = this as Nomina;
                importeConceptoCotizan += nomina.ImporteProrrata;
            }
            else if (this is Atraso)
            {
                Atraso atraso = this as Atraso;
                importeConceptoCotizan += atraso.ImporteProrrataAtraso;
            }

            return importeConceptoCotizan;
        }

        /// <summary>
        /// Devolver el importe de la deducción del concepto indicado si existe
        /// </summary>		
        public decimal GetDto(IList<ConceptoSalarialNomina> conceptosSalariales, ConceptosNominaEnum conceptosNominaEnum)
        {
            decimal dto = 0;
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // The enum's integer value is turned into the item code. For example, a member
                // with value 131 matches the code "131". Only the first match is used, and 0 is
                // returned when none matches.
                ConceptoSalarialNomina conceptoSalarial = conceptosSalariales.Where(x => x.Codigo == ((int)conceptosNominaEnum).ToString()).FirstOrDefault();
                if (conceptoSalarial != null)
                {
                    dto = conceptoSalarial.Deduccion;
                }
            }

            return dto;
        }

        public decimal GetAportacion(IList<ConceptoAportacionEmpresa> conceptos, ConceptosNominaEnum conceptosNominaEnum)
        {
            decimal dto = 0;
            if (conceptos != null && conceptos.Count > 0)
            {
                // Same lookup as GetDto, but over company contribution items, returning
                // Aportacion.
                ConceptoAportacionEmpresa conceptoSalarial = conceptos.Where(x => x.Codigo == ((int)conceptosNominaEnum).ToString()).FirstOrDefault();
                if (conceptoSalarial != null)
                {
                    dto = conceptoSalarial.Aportacion;
                }
            }

            return dto;
        }

        public bool EsVariableIRPF(ConceptoSalarialNomina conceptoSalarial)
        {
            bool variableIRPF = false;
            // An item is variable for IRPF only when it is both marked variable and taxed, whether
            // at worker level or in the agreement. No forced codes apply here.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                variableIRPF = conceptoSalarialTrabajador.VariableIRPFTrabajadorOrCentro && conceptoSalarialTrabajador.TributaIRPFTrabajadorOrCentro;
            }
            else
            {
                ConceptoSalarialConvenio cctoConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (cctoConvenio != null)
                {
                    variableIRPF = cctoConvenio.VariableIRPF.Safe() && cctoConvenio.TributaIRPF.Safe();
                }
            }

            return variableIRPF;
        }

        /// <summary>
        /// Resolves in three steps: the worker's entry, then the agreement, then the optional
        /// master list, which is used only when neither earlier level has the code. With isCRA
        /// true, overtime flags also make an item count.
        /// </summary>
        public bool CotizaContigenciasComunes(ConceptoSalarialNomina conceptoSalarial, bool isCRA = false, IList<Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.ConceptoSalarial> conceptosMaestros = null)
        {
            bool cotiza = false;

            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                cotiza = conceptoSalarialTrabajador.ContigenciasComunesTrabajadorOrCentro || (isCRA && (conceptoSalarialTrabajador.HorasExtraNormalesTrabajadorOrCentro || conceptoSalarialTrabajador.HorasExtraEstructuralesTrabajadorOrCentro));
            }
            else
            {
                ConceptoSalarialConvenio conceptoSalarialConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    cotiza = (conceptoSalarialConvenio.ContigenciasComunes != null && conceptoSalarialConvenio.ContigenciasComunes.Value) || (isCRA && conceptoSalarialConvenio.EsHoraExtra());
                }
                else
                {
                    if (conceptosMaestros != null)
                    {
                        var conceptoMaestro = conceptosMaestros.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                        if (conceptoMaestro != null)
                        {
                            cotiza = (conceptoMaestro.ContigenciasComunes != null && conceptoMaestro.ContigenciasComunes.Value) || (isCRA && conceptoMaestro.EsHoraExtra());
                        }
                    }
                }
            }

            //En el caso de Nómina, Reciboilido, ReciboPagaExtra, ReciboFiniquito o Atraso, que son ya cálculo y se pueden importar los importes de los conceptos salariales 131 o
            // En el caso de que el concepto del sueldo sea un 132, 133, 134, 135, 136 o 137, cotiza el total creado
            if ((((this is Nomina || this is ReciboFiniquito || this is Atraso) && conceptoSalarial.Codigo == "131") || (conceptoSalarial.Codigo == "132" || conceptoSalarial.Codigo == "133" || conceptoSalarial.Codigo == "134" || conceptoSalarial.Codigo == "135" || conceptoSalarial.Codigo == "136" || conceptoSalarial.Codigo == "137")))
            {
                cotiza = true;
            }

            return cotiza;
        }

        public bool CotizaContigenciasProfesionales(ConceptoSalarialNomina conceptoSalarial)
        {
            var cotiza = false;

            // Unlike common contingencies, overtime always counts here without an isCRA switch,
            // and there is no master-list fallback.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                cotiza = conceptoSalarialTrabajador.ContingenciasProfesionalesTrabajadorOrCentro || conceptoSalarialTrabajador.HorasExtraNormalesTrabajadorOrCentro || conceptoSalarialTrabajador.HorasExtraEstructuralesTrabajadorOrCentro;
            }
            else
            {
                var conceptoSalarialConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    var cotizaConcepto = conceptoSalarialConvenio.ContingenciasProfesionales != null && conceptoSalarialConvenio.ContingenciasProfesionales.Value;
                    cotiza = cotizaConcepto || conceptoSalarialConvenio.EsHoraExtra();
                }
            }

            // The forced codes are the same as for common contingencies.
            if ((((this is Nomina || this is ReciboFiniquito || this is Atraso) && conceptoSalarial.Codigo == "131") || (conceptoSalarial.Codigo == "132" || conceptoSalarial.Codigo == "133" || conceptoSalarial.Codigo == "134" || conceptoSalarial.Codigo == "135" || conceptoSalarial.Codigo == "136" || conceptoSalarial.Codigo == "137")))
            {
                cotiza = true;
            }

            return cotiza;
        }

        public bool TributaIRPF(ConceptoSalarialNomina conceptoSalarial)
        {
            bool tributa = false;

            // Taxed means marked taxable, not paid in kind and not a company pension contribution.
            // All three must hold at whichever level supplies the entry.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                tributa = conceptoSalarialTrabajador.TributaIRPFTrabajadorOrCentro && !conceptoSalarialTrabajador.PagoEnEspecieTrabajadorOrCentro && !conceptoSalarialTrabajador.AportacionesEmpresaFondosPensionesTrabajadorOrCentro;
            }
            else
            {
                ConceptoSalarialConvenio conceptoSalarialConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    tributa = conceptoSalarialConvenio.TributaIRPF != null && conceptoSalarialConvenio.TributaIRPF.Value && !(conceptoSalarialConvenio.PagoEnEspecie != null && conceptoSalarialConvenio.PagoEnEspecie.Value) && !(conceptoSalarialConvenio.AportacionesEmpresaFondosPensiones != null && conceptoSalarialConvenio.AportacionesEmpresaFondosPensiones.Value);
                }
            }

            // En el caso de Nómina, ReciboIliquido, ReciboPagaExtra, ReciboFiniquito o Atraso, que son ya cálculo y se pueden importar los importes de los conceptos salariales 131, 142, 149, 152 o
            // En el caso de que el concepto del sueldo sea un 132, 133, 134, 135, 136 o 137, tributa el total creado
            // En el caso de que el concepto del sueldo sea 46, 47, 48, 50, 51, 52 o 56, tributa el total creado
            if ((((this is Nomina || this is ReciboPagaExtra || this is ReciboFiniquito || this is Atraso) && conceptoSalarial.Codigo == "131") ||
                    (conceptoSalarial.Codigo == "132" || conceptoSalarial.Codigo == "133" || conceptoSalarial.Codigo == "134" || conceptoSalarial.Codigo == "135" || conceptoSalarial.Codigo == "136" || conceptoSalarial.Codigo == "137" || 
                        conceptoSalarial.Codigo == "46" || conceptoSalarial.Codigo == "47" || conceptoSalarial.Codigo == "48" || conceptoSalarial.Codigo == "50" || conceptoSalarial.Codigo == "51" ||
                            conceptoSalarial.Codigo == "52" || conceptoSalarial.Codigo == "56")))
            {
                tributa = true;
            }

            return tributa;
        }

        public bool TributaIRPFEnEspecie(ConceptoSalarialNomina conceptoSalarial)
        {
            bool tributa = false;

            // This lookup does not check ConceptoSalarialMaestro for null, so every worker-level
            // entry searched must have one. The agreement fallback needs both the in-kind and the
            // taxed flags.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                tributa = conceptoSalarialTrabajador.TributaIRPFEnEspecieTrabajadorOrCentro;
            }
            else
            {
                ConceptoSalarialConvenio cctoConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (cctoConvenio != null)
                {
                    tributa = cctoConvenio.PagoEnEspecie.Safe() && cctoConvenio.TributaIRPF.Safe();
                }
            }

            return tributa;
        }

        public bool PagoValoresEnEspecie(ConceptoSalarialNomina conceptoSalarial)
        {
            bool tributa = false;

            // True when the item is marked as paid in kind, regardless of whether it is taxed.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                tributa = conceptoSalarialTrabajador.PagoEnEspecieTrabajadorOrCentro;
            }
            else
            {
                ConceptoSalarialConvenio conceptoSalarialConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    tributa = conceptoSalarialConvenio.PagoEnEspecie.Safe();
                }
            }

            return tributa;
        }

        public bool IsPlanPension(ConceptoSalarialNomina conceptoSalarial)
        {
            bool planPension = false;

            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                // At worker level the pension flag comes from the master item, not from a worker
                // or centre override.
                planPension = conceptoSalarialTrabajador.ConceptoSalarialMaestro.PlanPensiones;
            }
            else
            {
                ConceptoSalarialConvenio conceptoSalarialConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    planPension = conceptoSalarialConvenio.PlanPensiones;
                }
            }

            return planPension;
        }

        public bool NoImprimible(ConceptoSalarialNomina conceptoSalarial)
        {
            bool noImprimible = false;

            // Only the agreement is consulted; a worker-level entry has no effect on printability.
            ConceptoSalarialConvenio conceptoSalarialConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialConvenio != null)
            {
                noImprimible = conceptoSalarialConvenio.NoImprimible;
            }

            return noImprimible;
        }

        public bool PagoValoresEnEspecieNoTributan(ConceptoSalarialNomina conceptoSalarial)
        {
            bool tributa = false;
            // Clave L codes for which in-kind, untaxed items are still reported as not matching.
            IList<string> codigosRetribucionesOtrasClaveL = new List<string> { "01", "05", "25", "26" };

            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                // Matches items paid in kind that are not taxed.
                tributa = conceptoSalarialTrabajador.PagoEnEspecieTrabajadorOrCentro && !conceptoSalarialTrabajador.TributaIRPFTrabajadorOrCentro;
                // Existe una excepción con las retribuciones en especie tipo Planes Pensiones, de las cuales se incluyen en clave L aunque no tributan, y no se deben de mostrar en la sección de Otras Retribuciones
                if (conceptoSalarialTrabajador.ConceptoSalarialMaestro.OtrasRetribucionesClaveL != null && codigosRetribucionesOtrasClaveL.Contains(conceptoSalarialTrabajador.ConceptoSalarialMaestro.OtrasRetribucionesClaveL.Codigo))
                {
                    tributa = false;
                }
            }
            else
            {
                ConceptoSalarialConvenio cctoConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (cctoConvenio != null)
                {
                    tributa = cctoConvenio.PagoEnEspecie.Safe() && !cctoConvenio.TributaIRPF.Safe();
                }
            }

            return tributa;
        }

        public IList<ConceptoSalarialNomina> GetConceptosValoresEnEspecie()
        {
            // Keeps the order of Conceptos. Every item is checked with PagoValoresEnEspecie, taxed
            // or not.
            IList<ConceptoSalarialNomina> conceptosSalariales = this.Conceptos.OfType<ConceptoSalarialNomina>().ToList();
            IList<ConceptoSalarialNomina> conceptosValoresEspecie = new List<ConceptoSalarialNomina>();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                {
                    if (this.PagoValoresEnEspecie(conceptoSalarial))
                    {
                        conceptosValoresEspecie.Add(conceptoSalarial);
                    }
                }
            }

            return conceptosValoresEspecie;
        }

        public virtual IList<ConceptoSalarialNomina> GetConceptosPlanPension()
        {
            // Returns an empty list when Conceptos is null, unlike the other GetConceptos*
            // filters, which need it set.
            IList<ConceptoSalarialNomina> conceptosPlanPension = new List<ConceptoSalarialNomina>();
            if (Conceptos != null)
            {
                IList<ConceptoSalarialNomina> conceptosSalariales = this.Conceptos.OfType<ConceptoSalarialNomina>().ToList();
                if (conceptosSalariales != null && conceptosSalariales.Count > 0)
                {
                    foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                    {
                        if (this.IsPlanPension(conceptoSalarial))
                        {
                            conceptosPlanPension.Add(conceptoSalarial);
                        }
                    }
                }
            }

            return conceptosPlanPension;
        }

        /// <summary>
        /// Metodo que busca los conceptos salariales que son aportacion empresa planes de pension y se devuelven en un List
        /// </summary>
        public IList<ConceptoSalarialNomina> GetConceptosPlanPensionEmpresa()
        {
            List<ConceptoSalarialNomina> conceptosPlanPension = new List<ConceptoSalarialNomina>();
            var conceptosSalariales = this.GetConceptosPlanPension();
            // Needs Ficha.DatosParametros to be set. An item can appear more than once if several
            // plans, or several company-type entries, point to its code.
            if (this.Ficha.DatosParametros.PlanesPension != null && this.Ficha.DatosParametros.PlanesPension.Count > 0)
            {
                foreach (PlanPensionTrabajador planPensionTrabajador in this.Ficha.DatosParametros.PlanesPension)
                {
                    if (planPensionTrabajador != null && planPensionTrabajador.PlanPensionEmpresa != null && planPensionTrabajador.PlanPensionEmpresa.PlanPension != null && planPensionTrabajador.PlanPensionEmpresa.PlanPension.Conceptos != null)
                    {
                        foreach (Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.ConceptoSalarialPlanPension conceptoPlan in planPensionTrabajador.PlanPensionEmpresa.PlanPension.Conceptos)
                        {
                            if (conceptoPlan.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa)
                            {
                                // Matches on the string form of the plan entry's numeric code,
                                // only among items already flagged as pension items.
                                List<ConceptoSalarialNomina> lista = conceptosSalariales.Where(x => x.Codigo == conceptoPlan.ConceptoSalarial.Codigo.ToString()).ToList();
                                if (lista != null && lista.Count > 0)
                                {
                                    conceptosPlanPension.AddRange(lista);
                                }
                            }
                        }
                    }
                }
            }

            return conceptosPlanPension;
        }

        public virtual IList<ConceptoSalarialNomina> GetConceptosValoresEnEspecieNoTributanNoPlanPension()
        {
            IList<ConceptoSalarialNomina> conceptosSalariales = this.Conceptos.OfType<ConceptoSalarialNomina>().ToList();
            IList<ConceptoSalarialNomina> conceptosValoresEspecieNoTributanNoPP = new List<ConceptoSalarialNomina>();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                {
                    // Keeps items that are paid in kind and untaxed, and that are not pension
                    // items.
                    if (this.PagoValoresEnEspecieNoTributan(conceptoSalarial) && !this.IsPlanPension(conceptoSalarial))
                    {
                        conceptosValoresEspecieNoTributanNoPP.Add(conceptoSalarial);
                    }
                }
            }

            return conceptosValoresEspecieNoTributanNoPP;
        }

        public IList<ConceptoSalarialNomina> GetConceptosNoImprimibles()
        {
            IList<ConceptoSalarialNomina> conceptosSalariales = this.Conceptos.OfType<ConceptoSalarialNomina>().ToList();
            IList<ConceptoSalarialNomina> conceptosNoImprimibles = new List<ConceptoSalarialNomina>();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                {
                    // Uses NoImprimible, so only the agreement's flag decides which items are
                    // returned.
                    if (this.NoImprimible(conceptoSalarial))
                    {
                        conceptosNoImprimibles.Add(conceptoSalarial);
                    }
                }
            }

            return conceptosNoImprimibles;
        }

        public bool MarcaDieta(ConceptoSalarialNomina conceptoSalarial)
        {
            bool marcaDieta = false;

            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                // Any one of the four allowance flags at worker level is enough to mark the item.
                marcaDieta = conceptoSalarialTrabajador.DietaPernoctacionExtranjeroTrabajadorOrCentro ||
					conceptoSalarialTrabajador.DietasConPernoctacionEnEspanyaTrabajadorOrCentro ||
					conceptoSalarialTrabajador.DietaSinPernoctacionEspanyaTrabajadorOrCentro ||
					conceptoSalarialTrabajador.DietaSinPernoctacionExtranjeroTrabajadorOrCentro;
            }
            else
            {
                ConceptoSalarialConvenio cctoConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (cctoConvenio != null)
                {
                    // Any of the four agreement allowance flags marks the item as an allowance.
                    marcaDieta = cctoConvenio.DietaPernoctacionExtranjero.Safe() || cctoConvenio.DietaPernoctacionEspaña.Safe() || cctoConvenio.DietaSinPernoctacionEspaña.Safe() || cctoConvenio.DietaSinPernoctacionExtranjero.Safe();
                }
            }

            return marcaDieta;
        }

        public decimal GetImporteDietaKilometraje()
        {
            IList<ConceptoSalarialNomina> conceptosSalariales = this.Conceptos.OfType<ConceptoSalarialNomina>().ToList();
            decimal dtos = 0;
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                {
                    // Computed for every item, since the test below may need it even when the
                    // flags already match.
                    string codigoCRA = conceptoSalarial.CodigoCRA(this);
                    // An item counts when it is an allowance, is mileage, has code "34", or has
                    // one of the listed CRA codes. Its Devengo is then added once, however many
                    // conditions it meets.
                    if (this.MarcaDieta(conceptoSalarial) || this.MarcaKilometraje(conceptoSalarial) ||
                        conceptoSalarial.Codigo == "34" ||
                        codigoCRA == "0042" ||
                        codigoCRA == "0043" ||
                        codigoCRA == "0044" ||
                        codigoCRA == "0045" ||
                        codigoCRA == "0046" ||
                        codigoCRA == "0047" ||
                        codigoCRA == "0048" ||
                        codigoCRA == "0049" ||
                        codigoCRA == "0050" ||
						codigoCRA == "0062")
                    {
                        dtos += conceptoSalarial.Devengo;
                    }
                }
            }

            return dtos;
        }

        public bool MarcaKilometraje(ConceptoSalarialNomina conceptoSalarial)
        {
            bool marcaKilometraje = false;

            ConceptoSalarialTrabajador conceptoSalarialTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                // Worker-level mileage flag first, then the agreement's Kilometraje.
                marcaKilometraje = conceptoSalarialTrabajador.KilometrajeTrabajadorOrCentro;
            }
            else
            {
                ConceptoSalarialConvenio cctoConvenio = Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (cctoConvenio != null)
                {
                    marcaKilometraje = cctoConvenio.Kilometraje.Safe();
                }
            }

            return marcaKilometraje;
        }

        #endregion

        #region Periodos 
        		
		/// <summary>
		/// True when fechaRef lies in any worked Tramo: Alta or one of the three *_Trabajado
		/// partial types. Range inclusion follows the Between extension.
		/// </summary>
		internal bool EsTramoAlta(DateTime fechaRef)
		{			
			var esTramoAlta = false;
			if (Tramos != null)
			{
				esTramoAlta = Tramos.Where(x => x.TipoTramo == TipoTramoEnum.Alta || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).Any(x => fechaRef.Between(x.FechaInicio, x.FechaFin));
			}

			return esTramoAlta;
		}

		/// <summary>
		/// Adds up, for one Tramo and item code, the bonused amount from each overlapping bonus. A
		/// bonus overlaps when the Tramo's start or its end lies within the bonus's Inicio to Fin.
		/// </summary>
		internal decimal GetCuotaBonificada(Tramo tramo, string codigoConcepto, bool esAlta)		
		{			
			var cuota = default(decimal);			
			if (Bonificaciones != null)
			{
				foreach (var bonificacion in Bonificaciones.Where(x => tramo.FechaInicio.Between(x.Inicio, x.Fin) || tramo.FechaFin.Between(x.Inicio, x.Fin)).ToList())
				{					
					// Bonuses with ExoneracionCuotas or AplicaContingenciasComunesExceptoIT
					// contribute nothing here.
					if (!bonificacion.ExoneracionCuotas && !bonificacion.AplicaContingenciasComunesExceptoIT)
					{						
						// Working Tramos use the bonus's working-day count and leave Tramos its
						// leave-day count; a count of zero skips the bonus.
						var totalBonificado = esAlta ? bonificacion.DiasAltaBonificados : bonificacion.DiasBajaBonificados;
						if (bonificacion.Lineas != null && bonificacion.Lineas.Count > 0)
						{
							foreach (var linea in bonificacion.Lineas)
							{
								if (linea.Concepto != null && linea.Concepto.Codigo == codigoConcepto && totalBonificado > 0)
								{
									var dias = tramo.DiasCotizados.Safe();									
									// Days are capped at the bonus's total, so one Tramo never
									// takes more than the whole line.
									if (tramo.DiasCotizados > totalBonificado)
									{
										dias = totalBonificado;
									}

									// Per-day amount times days. For example, a line of 90 over 30
									// bonused days and a 10-day Tramo gives 30. A 40-day Tramo is
									// capped at 30 days and gives 90.
									cuota = cuota + ((linea.Importe / totalBonificado) * dias);
								}
							}
						}
					}
				}
			}

			return cuota;
		}

		/// <summary>
		/// Totals the bonused amount of one item over working Tramos fully inside the range. With
		/// exoneracionCuotas true, nothing is summed.
		/// </summary>
		internal decimal GetCuotaBonificadaAlta(DateTime desde, DateTime hasta, ConceptosNominaEnum concepto, bool exoneracionCuotas)
		{			
			var totalBonificacion = default(decimal);			
			if (!exoneracionCuotas)
			{				
				// The end is stretched to the end of its day, so Tramos ending later on the last
				// day still qualify.
				var tramosAlta = this.GetTramosAlta(desde, hasta.EndOfDay());
				foreach (var tramo in tramosAlta)
				{
					if (tramo.DiasCotizados.Safe() > 0)
					{
						// Only Tramos with cotized days are considered. Redondear is applied once,
						// to the total, not per Tramo.
						totalBonificacion += this.GetCuotaBonificada(tramo, ((int)concepto).ToString(), true);
					}
				}
			}

			return totalBonificacion.Redondear();
		}

		internal decimal GetCuotaBonificadaBajaIT(DateTime desde, DateTime hasta, ConceptosNominaEnum concepto, bool exoneracionCuotas)
		{			
			var totalBonificacion = default(decimal);			
			if (!exoneracionCuotas)
			{				
				// Same as the working-Tramo total, but over leave Tramos and using each bonus's
				// leave-day count.
				var tramosBajaIT = this.GetTramosBajaIT(desde, hasta.EndOfDay());
				foreach (var tramo in tramosBajaIT)
				{
					if (tramo.DiasCotizados.Safe() > 0)
					{
						totalBonificacion += this.GetCuotaBonificada(tramo, ((int)concepto).ToString(), false);
					}
				}
			}

			return totalBonificacion.Redondear();
		}

		internal decimal GetCuotaBonificadaBajaERE(DateTime desde, DateTime hasta, ConceptosNominaEnum concepto)
		{			
			var totalBonificacion = default(decimal);			
			var tramosBajaERE = this.GetTramosBajaERE(desde, hasta.EndOfDay());			
			foreach (var tramo in tramosBajaERE)
			{				
				if (tramo.DiasCotizados.Safe() > 0)
				{					
					totalBonificacion += 0;
				}
			}

			return totalBonificacion.Redondear();
		}

		/// <summary>
		/// Keeps Tramos lying wholly within desde to hasta whose main or partial type is Alta. A
		/// null Tramos list gives a new empty list so callers can always iterate.
		/// </summary>
		internal IList<Tramo> GetTramosAlta(DateTime desde, DateTime hasta)
		{			
			if (Tramos != null)
			{
				return Tramos.Where(x => x.FechaInicio >= desde && x.FechaFin <= hasta && (x.TipoTramo == TipoTramoEnum.Alta || (x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.Alta))).ToList();
			}

			return new List<Tramo>();
		}

		internal IList<Tramo> GetTramosBajaIT(DateTime desde, DateTime hasta)
		{
			if (Tramos != null)
			{
				// Leave types are matched on either the main or the partial type.
				// MaternidadParcial_Trabajado and RiesgoEmbarazoParcial_Trabajado appear here as
				// well as in the worked set used by EsTramoAlta.
				return Tramos.Where(x => x.FechaInicio >= desde && x.FechaFin <= hasta && (
					x.TipoTramo == TipoTramoEnum.EnfermedadEmpresa ||
					x.TipoTramo == TipoTramoEnum.EnfermedadINSS ||
					x.TipoTramo == TipoTramoEnum.EnfermedadINSS75 ||
					x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto ||
					x.TipoTramo == TipoTramoEnum.Maternidad  ||
					x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado ||
					x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || 
					x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || 
					(x.TipoTramoParcial.HasValue && (
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.EnfermedadEmpresa ||
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.EnfermedadINSS ||
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.EnfermedadINSS75 ||
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.EnfermedadPagoDirecto ||
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.Maternidad ||
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.MaternidadParcial_Trabajado ||
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.RiesgoEmbarazo || 
					x.TipoTramoParcial.GetValueOrDefault() == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)))).ToList();
			}

			return new List<Tramo>();
		}

        internal IList<Tramo> GetTramosBajaERE(DateTime desde, DateTime hasta)
        {
            if (Tramos != null)
            {
                // Keeps partial and total ERE Tramos wholly within the range, and returns an empty
                // list when Tramos is null.
                return Tramos.Where(x => x.FechaInicio >= desde && x.FechaFin <= hasta && (x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.ERETotal)).ToList();
            }

            return new List<Tramo>();
        }
        #endregion Periodos

        /// <summary>
        /// Nomina, ReciboPagaExtra and ReciboFiniquito use the period start, unless the Ficha is
        /// IsSalariosTramitacion, in which case they use the creation date. Every other record type
        /// uses the creation date. The Ficha must be set for the first group.
        /// </summary>
        public DateTime GetPeriodoDevengo()
        {
            var fecha = new DateTime();
            if (this is Nomina || this is ReciboPagaExtra || this is ReciboFiniquito)
            {
                fecha = this.FechaInicio;

                //En el caso de trámite el periodo de devengo es lo que se elegió al crear la nómina, al revés de Alta o Regularizacion, que el periodo de cálculo sera forzado
                if (Ficha.IsSalariosTramitacion)
                {
                    fecha = this.FechaCreacion;
                }
            }
            else
            {
                fecha = this.FechaCreacion;
            }

            return fecha;
        }

        public IList<ConceptoAportacionEmpresa> GetAportacionesEmpresa()
        {
            // Each listed subclass returns its own AportacionesEmpresa. Any other record type gets
            // a new empty list.
            if (this is Nomina)
            {
                return (this as Nomina).AportacionesEmpresa;
            }
            else if (this is ReciboFiniquito)
            {
                return (this as ReciboFiniquito).AportacionesEmpresa;
            }
            else if (this is Atraso)
            {
                return (this as Atraso).AportacionesEmpresa;
            }
            else if (this is Liquidacion)
            {
                return (this as Liquidacion).AportacionesEmpresa;
            }

            return new List<ConceptoAportacionEmpresa>();
        }

        public int GetNumeroITs()
        {
            // Counts VariacionPeriodoIT entries only for a Nomina with calculation data and
            // variations; every other case returns 0.
            if (this is Nomina && this.DatosCalculoNomina != null && this.DatosCalculoNomina.Variaciones != null)
            {
                return this.DatosCalculoNomina.Variaciones.ToList().OfType<VariacionPeriodoIT>().Count();
            }

            return 0;
        }
        #endregion
        #endregion
        #endregion

    }
}
