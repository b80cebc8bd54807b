/*
 * Keeps one worker's amounts for a year and month as nullable decimals behind notifying
 * properties, so that a screen can edit a copy and compare it with a kept original. Each amount
 * setter writes its backing field first and then raises its Cambiado flag. When the amount feeds
 * one of the six derived totals, the setter next raises all six totals, and it raises its own name
 * last. The totals, the Cambiado flags and TieneAlgunaModificacion are recomputed on every read
 * rather than stored. Original must be set before binding for the flags to compare anything.
 * GetTotalAcumulado adds nearly every amount into one decimal, apart from the six totals.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Mapped from the AcumuladoIRPF entity. An instance is either an original record, with
    /// Original null, or a copy that keeps its original in Original. Every Cambiado flag compares a
    /// field of this copy with the matching property of the original, and on an original record all
    /// of them are false.
    /// </summary>
    [MapFrom(typeof(AcumuladoIRPF))]

    public class AcumuladoIRPFDto : BaseDto
    {
        #region Campos

        /// <summary>
        /// These fields are the raw storage for the amounts. Getters hand them out through
        /// SafeEmpty(), but the setters' equality checks and the Cambiado flags read the fields
        /// themselves, not what the getters return.
        /// </summary>
        decimal? descuentosSeguridadSocial;
        decimal? reduccionesIrregulares;
        /// <summary>
        /// No Total and not GetTotalAcumulado reads this field. Only the IRPF property and
        /// CambiadoIRPF use it.
        /// </summary>
        decimal? iRPF;
        /// <summary>
        /// First part of TotalPercepcionesDinerarias, and also added by GetTotalAcumulado.
        /// </summary>
        decimal? retribuciones;
        decimal? retenciones;
        /// <summary>
        /// First part of TotalValoracionPercepcionesEnEspecie. It is stored apart from enEspecie
        /// further down, which no Total reads.
        /// </summary>
        decimal? valoracionEnEspecie;
        decimal? ingresoACuentaEnEspecie;
        /// <summary>
        /// This field and iLTIngresosACuentaRepercutidos are the only two parts of
        /// TotalIngresosACuentaRepercutidos.
        /// </summary>
        decimal? ingresoRepercutidoEnEspecie;
        decimal? pagasExtraPercepcionesDinerarias;
        decimal? pagasExtraRetencionesDinerarias;
        /// <summary>
        /// Each of the five ILT fields feeds exactly one Total: cash, withholdings, in-kind
        /// valuation, payments on account and passed-on payments, in that order.
        /// </summary>
        decimal? iLTPercepcionesDinerarias;
        decimal? iLTRetencionesDinerarias;
        decimal? iLTValoracionPercepcionesEnEspecie;
        decimal? iLTIngresosACuenta;
        decimal? iLTIngresosACuentaRepercutidos;
        /// <summary>
        /// Current arrears: the five concepts each feed one Total, and
        /// TotalDescuentosSeguridadSocial reads the discount among them through its property.
        /// </summary>
        decimal? atrasosActualPercepcionesDinerarias;
        decimal? atrasosActualRetencionesDinerarias;
        decimal? atrasosActualDescuentoSegSocial;
        decimal? atrasosActualValoracionEnEspecie;
        decimal? atrasosActualIngresoACuenta;
        /// <summary>
        /// Previous-year arrears come in numbered slots _1 to _4 with the same five concepts each.
        /// Slots _1 to _3 feed the Totals, and slot _4 is read only by GetTotalAcumulado and its
        /// own flags.
        /// </summary>
        decimal? atrasosAnterior_1PercepcionesDinerarias;
        decimal? atrasosAnterior_1RetencionesDinerarias;
        decimal? atrasosAnterior_1DescuentoSegSocial;
        decimal? atrasosAnterior_1ValoracionEnEspecie;
        decimal? atrasosAnterior_1IngresoACuenta;
        decimal? atrasosAnterior_2PercepcionesDinerarias;
        decimal? atrasosAnterior_2RetencionesDinerarias;
        decimal? atrasosAnterior_2DescuentoSegSocial;
        decimal? atrasosAnterior_2ValoracionEnEspecie;
        decimal? atrasosAnterior_2IngresoACuenta;
        decimal? atrasosAnterior_3PercepcionesDinerarias;
        decimal? atrasosAnterior_3RetencionesDinerarias;
        decimal? atrasosAnterior_3DescuentoSegSocial;
        decimal? atrasosAnterior_3ValoracionEnEspecie;
        decimal? atrasosAnterior_3IngresoACuenta;
        /// <summary>
        /// The five _4 fields have setters that do not call RecargarTotales, since no Total reads
        /// them.
        /// </summary>
        decimal? atrasosAnterior_4PercepcionesDinerarias;
        decimal? atrasosAnterior_4RetencionesDinerarias;
        decimal? atrasosAnterior_4DescuentoSegSocial;
        decimal? atrasosAnterior_4ValoracionEnEspecie;
        decimal? atrasosAnterior_4IngresoACuenta;
        /// <summary>
        /// From here down to premiosIngresoRepercutidoEnEspecie, no amount is read by any of the
        /// six Totals, and their setters skip RecargarTotales.
        /// </summary>
        decimal? dietasGastosViajes;
        decimal? indemnizacionDespido;
        decimal? aportacionEmpresaRD4392007;
        decimal? primerCicloEducacionInfantil;
        decimal? educacionCentrosAutorizados;
        decimal? otrasRetribucionesImporte;
        /// <summary>
        /// A reference rather than an amount. The setter stores whatever object it is given, and
        /// changes made later inside that object raise no notification from this class.
        /// </summary>
        SubClavePercepcionIrpfDto otrasRetribucionesImporteSubclaveClaveL;
        decimal? enEspecie;
        decimal? aportacionEmpresaPlanesPensiones;
        decimal? aportaconEmpresaMutuaPreSoc;
        decimal? derechosPasivosMutualidad;
        /// <summary>
        /// Has its own Cambiado flag but is not added by GetTotalAcumulado, unlike
        /// descuentosEmbargos on the next line.
        /// </summary>
        decimal? descuentosPrestamos;
        decimal? descuentosEmbargos;
        decimal? cDImagen;
        decimal? retenDImagen;
        decimal? cDImagenEnEspecie;
        /// <summary>
        /// Storage separate from ingresoACuentaEnEspecie above. The two are written, read and
        /// compared independently, and only the other one feeds TotalIngresosACuenta.
        /// </summary>
        decimal? imgresoACuentaEnEspecie;
        decimal? ingresoRepercutidoCDImagenEnEspecie;
        /// <summary>
        /// Premios group: five amounts, none read by a Total and all added by GetTotalAcumulado.
        /// </summary>
        decimal? premios;
        decimal? retenPremios;
        decimal? premiosEnEspecie;
        decimal? premiosImgresoACuentaEnEspecie;
        decimal? premiosIngresoRepercutidoEnEspecie;
        /// <summary>
        /// The contract data and flags from here to the end of the fields are not compared with the
        /// original.
        /// </summary>
        ContratoDto contrato;
        /// <summary>
        /// Nullable counts. The setters use lifted comparison, so null and 0 are different states
        /// and moving between them notifies.
        /// </summary>
        private int? duracionContratoMeses;
        private int? duracionContratoDias;
        /// <summary>
        /// Booleans start false. Like the strings below, they are never compared with Original.
        /// </summary>
        private bool contratoTiempoParcial;
        private bool noDeclarar111;
        private bool noDeclarar190;
        private bool noDeclarar216;
        private bool noDeclarar296;
        /// <summary>
        /// Strings start null, and their setters compare content, not references.
        /// </summary>
        private string nIF;
        private string nombreTrabajador;
        private string tipoPercepcion;
        #endregion Campos

        #region Propiedades

        /// <summary>
        /// Trabajador and IdTrabajador are independent auto-properties, so setting one does not
        /// update the other.
        /// </summary>
        public TrabajadorDto Trabajador { get; set; }

        public int IdTrabajador { get; set; }

        public int IdFicha { get; set; }

        /// <summary>
        /// Plain auto-property. It raises no notification, so a change after binding is not pushed
        /// to the screen, and no range is checked.
        /// </summary>
        public int Anyo { get; set; }

        /// <summary>
        /// No check keeps the value inside a month range, and changing it raises nothing.
        /// </summary>
        public int Mes { get; set; }

        /// <summary>
        /// Editable alone does not allow changes; EsModificable also requires an original.
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Set on its own; nothing here keeps it in step with Mes.
        /// </summary>
        public string MesString { get; set; }

        /// <summary>
        /// Plain auto-property. EsOriginal, the Cambiado flags and TieneAlgunaModificacion look
        /// only at Original, so setting IdOriginal alone changes none of them.
        /// </summary>
        public int? IdOriginal { get; set; }

        /// <summary>
        /// Null means this instance is itself the original. This is a plain auto-property with no
        /// notification, so assigning it after the screen is bound does not re-raise the Cambiado
        /// flags that depend on it.
        /// </summary>
        [Ralrolio.Core.Domain.Entities.ExplicitExpansionAttribute]
        public AcumuladoIRPFDto Original { get; set; }

        /// <summary>
        /// True when there is nothing to compare against. In that case every Cambiado flag and
        /// TieneAlgunaModificacion return false.
        /// </summary>
        public Boolean EsOriginal
        {
            // Checks only the reference held here. Whether Original has an Original of its own is
            // never looked at, so comparison reaches one level only.
            get
            {
                return Original == null;
            }
        }
        /// <summary>
        /// Editing needs both a copy that carries its original and Editable set. An original record
        /// is never modifiable, whatever Editable holds.
        /// </summary>
        public Boolean EsModificable
        {
            // Recomputed on each read from two auto-properties that raise nothing, so a bound
            // screen sees a new value only when something else makes it reread.
            get
            {
                return !EsOriginal && Editable;
            }
        }

        /// <summary>
        /// Recomputed on every read from the stored parts, with nothing cached. Each part goes
        /// through Safe() before adding. Example: Retribuciones 1200,
        /// PagasExtraPercepcionesDinerarias 600 and AtrasosActualPercepcionesDinerarias 50, with
        /// the other parts zero, give 1850. The _4 arrears slot is not added here, though
        /// GetTotalAcumulado counts it.
        /// </summary>
        public decimal? TotalPercepcionesDinerarias {
            get {
                // The parts are read through their getters, so each one passes through SafeEmpty()
                // and then Safe(). The cast turns the sum into decimal? before SafeEmpty() is
                // applied, the same call every amount getter ends with.
                return ((decimal?)(Retribuciones.Safe() + PagasExtraPercepcionesDinerarias.Safe() + ILTPercepcionesDinerarias.Safe() + AtrasosActualPercepcionesDinerarias.Safe() + AtrasosAnterior_1PercepcionesDinerarias.Safe() + AtrasosAnterior_2PercepcionesDinerarias.Safe() + AtrasosAnterior_3PercepcionesDinerarias.Safe())).SafeEmpty();
            }
            // The assigned value is discarded. Assigning anything only raises the change
            // notification, which makes the screen reread the sum.
            set { NotifyOfPropertyChange("TotalPercepcionesDinerarias"); }
        }

        /// <summary>
        /// Same shape as TotalPercepcionesDinerarias, over the withholding parts. Example:
        /// Retenciones 180 and PagasExtraRetencionesDinerarias 90, with the other parts zero, give
        /// 270. The _4 arrears slot is not added.
        /// </summary>
        public decimal? TotalRetencionesDinerarias
        {
            get
            {
                // Reads its parts through their properties, as the cash total does. Withholdings
                // from CDImagen and Premios are not among them.
                return ((decimal?)(Retenciones.Safe() + PagasExtraRetencionesDinerarias.Safe() + ILTRetencionesDinerarias.Safe() + AtrasosActualRetencionesDinerarias.Safe() + AtrasosAnterior_1RetencionesDinerarias.Safe() + AtrasosAnterior_2RetencionesDinerarias.Safe() + AtrasosAnterior_3RetencionesDinerarias.Safe())).SafeEmpty();
            }
            // As with the other totals, the incoming value is ignored, and the assignment only
            // prompts the screen to reread the sum.
            set
            {
                // RecargarTotales raises this same name through a lambda, so a rename has to keep
                // this string and that lambda pointing at the same property.
                NotifyOfPropertyChange("TotalRetencionesDinerarias");
            }
        }

        /// <summary>
        /// Sum of the in-kind valuations. Unlike the cash totals, it has no extra-pay part.
        /// Example: ValoracionEnEspecie 300 and ILTValoracionPercepcionesEnEspecie 40, with the
        /// other parts zero, give 340.
        /// </summary>
        public decimal? TotalValoracionPercepcionesEnEspecie
        {
            // Includes the current arrears and previous-year slots _1 to _3.
            // AtrasosAnterior_4ValoracionEnEspecie, EnEspecie, CDImagenEnEspecie and
            // PremiosEnEspecie are left out.
            get
            {
                return ((decimal?)(ValoracionEnEspecie.Safe() + ILTValoracionPercepcionesEnEspecie.Safe() + AtrasosActualValoracionEnEspecie.Safe() + AtrasosAnterior_1ValoracionEnEspecie.Safe() + AtrasosAnterior_2ValoracionEnEspecie.Safe() + AtrasosAnterior_3ValoracionEnEspecie.Safe())).SafeEmpty();
            }
            set
            {
                NotifyOfPropertyChange("TotalValoracionPercepcionesEnEspecie");
            }
        }

        /// <summary>
        /// Starts from IngresoACuentaEnEspecie. ImgresoACuentaEnEspecie and
        /// PremiosImgresoACuentaEnEspecie are separate properties and are not part of any Total.
        /// </summary>
        public decimal? TotalIngresosACuenta
        {
            get
            {
                // Example: IngresoACuentaEnEspecie 20 and ILTIngresosACuenta 5, with the other
                // parts zero, give 25. A change to ImgresoACuentaEnEspecie leaves it at 25.
                return ((decimal?)(IngresoACuentaEnEspecie.Safe() + ILTIngresosACuenta.Safe() + AtrasosActualIngresoACuenta.Safe() + AtrasosAnterior_1IngresoACuenta.Safe() + AtrasosAnterior_2IngresoACuenta.Safe() + AtrasosAnterior_3IngresoACuenta.Safe())).SafeEmpty();
            }
            set
            {
                NotifyOfPropertyChange("TotalIngresosACuenta");
            }
        }

        /// <summary>
        /// Has only two parts, the monthly amount and its ILT counterpart, because the arrears
        /// slots carry no field for this concept.
        /// </summary>
        public decimal? TotalIngresosACuentaRepercutidos
        {
            get
            {
                // Example: IngresoRepercutidoEnEspecie 12 and ILTIngresosACuentaRepercutidos 3
                // give 15. IngresoRepercutidoCDImagenEnEspecie and
                // PremiosIngresoRepercutidoEnEspecie are separate properties and do not enter.
                return ((decimal?)(IngresoRepercutidoEnEspecie.Safe() + ILTIngresosACuentaRepercutidos.Safe())).SafeEmpty();
            }
            set
            {
                NotifyOfPropertyChange("TotalIngresosACuentaRepercutidos");
            }
        }

        /// <summary>
        /// The previous-year arrears are read from the backing fields, while the current-month
        /// parts are read through the properties. Example: DescuentosSeguridadSocial 63.50 and
        /// AtrasosActualDescuentoSegSocial 6.50, with the other parts zero, give 70.
        /// </summary>
        public decimal? TotalDescuentosSeguridadSocial
        {
            // Slot _4, DescuentosPrestamos and DescuentosEmbargos are not part of this sum.
            get
            {
                // Because the previous-year parts come straight from the fields, they skip
                // SafeEmpty() and only go through Safe(), unlike the two parts read through
                // properties.
                return ((decimal?)(DescuentosSeguridadSocial.Safe() + AtrasosActualDescuentoSegSocial.Safe() + atrasosAnterior_1DescuentoSegSocial.Safe() + atrasosAnterior_2DescuentoSegSocial.Safe() + atrasosAnterior_3DescuentoSegSocial.Safe())).SafeEmpty();
            }
            set
            {
                NotifyOfPropertyChange("TotalDescuentosSeguridadSocial");
            }
        }

        /// <summary>
        /// Raises all six totals whichever part changed, so a total that shares no part with the
        /// change is simply reread unchanged. Callers write the backing field first, so the screen
        /// rereads sums that already hold the new value.
        /// </summary>
        private void RecargarTotales() {
            // The order of these six calls does not change what the screen reads, since each
            // getter recomputes from the current fields. A new Total must be added here, or no
            // setter will refresh it.
            NotifyOfPropertyChange(() => TotalPercepcionesDinerarias);
            NotifyOfPropertyChange(() => TotalRetencionesDinerarias);
            NotifyOfPropertyChange(() => TotalValoracionPercepcionesEnEspecie);
            NotifyOfPropertyChange(() => TotalIngresosACuenta);
            NotifyOfPropertyChange(() => TotalIngresosACuentaRepercutidos);
            NotifyOfPropertyChange(() => TotalDescuentosSeguridadSocial);
        }

        /// <summary>
        /// Unlike most setters, this one has no equality check. Every assignment, even of the same
        /// value, raises the flag, the six totals and the property itself.
        /// </summary>
        public decimal? DescuentosSeguridadSocial {
            get {
                // CambiadoDescuentosSeguridadSocial compares the raw field, not the value this
                // getter returns.
                return this.descuentosSeguridadSocial.SafeEmpty();
            }
            set {
                this.descuentosSeguridadSocial = value;
                // The flag compares the field with the original, so it is raised only after the
                // field is written. Raising it before the write would let the screen read the
                // previous state.
                NotifyOfPropertyChange(() => CambiadoDescuentosSeguridadSocial);
                // This amount is a part of TotalDescuentosSeguridadSocial, so the totals are
                // raised here, even though that is the only one whose value can move.
                RecargarTotales();
                // The string must match the property name exactly. A rename that misses it leaves
                // the bound value on screen unchanged. The lambda forms above are checked by the
                // compiler.
                NotifyOfPropertyChange("DescuentosSeguridadSocial");
            }
        }

        /// <summary>
        /// Not part of any Total, so this setter raises only its flag and itself. Like
        /// DescuentosSeguridadSocial, it notifies on every assignment.
        /// </summary>
        public decimal? ReduccionesIrregulares
        {
            get
            {
                return this.reduccionesIrregulares.SafeEmpty();
            }
            set
            {
                // GetTotalAcumulado still adds this amount, but it is a method and not a notifying
                // property, so there is nothing to raise for it.
                this.reduccionesIrregulares = value;
                NotifyOfPropertyChange(() => CambiadoReduccionesIrregulares);
                NotifyOfPropertyChange("ReduccionesIrregulares");
            }
        }

        /// <summary>
        /// Not part of any Total, so no RecargarTotales here.
        /// </summary>
        public decimal? IRPF
        {
            get
            {
                // The setter check and CambiadoIRPF both work on the raw field, not on what this
                // getter returns.
                return this.iRPF.SafeEmpty();
            }
            set
            {
                // The check compares with the raw backing field using lifted nullable comparison,
                // so going from null to 0 counts as a change and notifies, because null != 0 is
                // true. Going from 0 back to 0 does not.
                if (value != this.iRPF)
                {
                    this.iRPF = value;
                    // IRPF enters neither a Total nor GetTotalAcumulado, so this flag and
                    // TieneAlgunaModificacion are the only places where an edit to it shows.
                    NotifyOfPropertyChange(() => CambiadoIRPF);
                    NotifyOfPropertyChange("IRPF");
                }
            }
        }

        /// <summary>
        /// Feeds TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? Retribuciones
        {
            get
            {
                return this.retribuciones.SafeEmpty();
            }
            set
            {
                if (value != this.retribuciones) {
                    // The field is written first, then the notifications are raised.
                    // CambiadoRetribuciones and the totals read the field when the screen reacts.
                    this.retribuciones = value;
                    NotifyOfPropertyChange(() => CambiadoRetribuciones);
                    // Example: Retribuciones moving from 1000 to 1200, with
                    // PagasExtraPercepcionesDinerarias 600 and the other parts zero, makes
                    // TotalPercepcionesDinerarias reread as 1800 instead of 1600.
                    RecargarTotales();
                    NotifyOfPropertyChange("Retribuciones");
                }
            }
        }

        /// <summary>
        /// Feeds TotalRetencionesDinerarias.
        /// </summary>
        public decimal? Retenciones
        {
            get
            {
                return this.retenciones.SafeEmpty();
            }
            set
            {
                // Lifted comparison: 150 to 150 raises nothing, while null to 150 or 150 to null
                // raises the flag, the totals and the property.
                if (value != this.retenciones) {
                    this.retenciones = value;
                    NotifyOfPropertyChange(() => CambiadoRetenciones);
                    // Example: Retenciones moving from 180 to 200, with
                    // PagasExtraRetencionesDinerarias 90 and the other parts zero, makes
                    // TotalRetencionesDinerarias reread as 290.
                    RecargarTotales();
                    NotifyOfPropertyChange("Retenciones");
                }
            }
        }

        /// <summary>
        /// Feeds TotalValoracionPercepcionesEnEspecie.
        /// </summary>
        public decimal? ValoracionEnEspecie
        {
            get
            {
                return this.valoracionEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.valoracionEnEspecie) {
                    this.valoracionEnEspecie = value;
                    // The flag compares current values and keeps no memory of edits. If the
                    // original holds 300, setting 350 makes it true, and setting 300 again makes
                    // it false.
                    NotifyOfPropertyChange(() => CambiadoValoracionEnEspecie);
                    // Example: ValoracionEnEspecie moving from 300 to 350, with
                    // ILTValoracionPercepcionesEnEspecie 40 and the other parts zero, makes the
                    // in-kind total reread as 390.
                    RecargarTotales();
                    NotifyOfPropertyChange("ValoracionEnEspecie");
                }
            }
        }

        /// <summary>
        /// Feeds TotalIngresosACuenta.
        /// </summary>
        public decimal? IngresoACuentaEnEspecie
        {
            get
            {
                return this.ingresoACuentaEnEspecie.SafeEmpty();
            }
            set
            {
                // The check compares only with this field. ImgresoACuentaEnEspecie is a different
                // field and is not consulted.
                if (value != this.ingresoACuentaEnEspecie) {
                    this.ingresoACuentaEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoIngresoACuentaEnEspecie);
                    // Example: 20 moving to 30, with ILTIngresosACuenta 5 and the other parts
                    // zero, makes TotalIngresosACuenta reread as 35.
                    RecargarTotales();
                    NotifyOfPropertyChange("IngresoACuentaEnEspecie");
                }
            }
        }

        /// <summary>
        /// Feeds TotalIngresosACuentaRepercutidos.
        /// </summary>
        public decimal? IngresoRepercutidoEnEspecie
        {
            get
            {
                return this.ingresoRepercutidoEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.ingresoRepercutidoEnEspecie) {
                    this.ingresoRepercutidoEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoIngresoRepercutidoEnEspecie);
                    // Example: 12 moving to 0, with ILTIngresosACuentaRepercutidos 3, makes
                    // TotalIngresosACuentaRepercutidos reread as 3.
                    RecargarTotales();
                    NotifyOfPropertyChange("IngresoRepercutidoEnEspecie");
                }
            }
        }

        /// <summary>
        /// Feeds TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? PagasExtraPercepcionesDinerarias
        {
            get
            {
                return this.pagasExtraPercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                // Clearing a value to null notifies, because null differs from any number under
                // this check.
                if (value != this.pagasExtraPercepcionesDinerarias) {
                    this.pagasExtraPercepcionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoPagasExtraPercepcionesDinerarias);
                    // Example: Retribuciones 1200 with this amount at 600, and the other parts
                    // zero, give a TotalPercepcionesDinerarias of 1800.
                    RecargarTotales();
                    NotifyOfPropertyChange("PagasExtraPercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Feeds TotalRetencionesDinerarias.
        /// </summary>
        public decimal? PagasExtraRetencionesDinerarias
        {
            get
            {
                return this.pagasExtraRetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.pagasExtraRetencionesDinerarias) {
                    this.pagasExtraRetencionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoPagasExtraRetencionesDinerarias);
                    // Extra-pay withholdings enter TotalRetencionesDinerarias. No in-kind total
                    // has an extra-pay part to match.
                    RecargarTotales();
                    NotifyOfPropertyChange("PagasExtraRetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Feeds TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? ILTPercepcionesDinerarias
        {
            get
            {
                return this.iLTPercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.iLTPercepcionesDinerarias) {
                    this.iLTPercepcionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoILTPercepcionesDinerarias);
                    // Example: Retribuciones 1000 with this amount set to 200, and the other parts
                    // zero, make TotalPercepcionesDinerarias reread as 1200.
                    RecargarTotales();
                    NotifyOfPropertyChange("ILTPercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Feeds TotalRetencionesDinerarias.
        /// </summary>
        public decimal? ILTRetencionesDinerarias
        {
            get
            {
                return this.iLTRetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.iLTRetencionesDinerarias) {
                    this.iLTRetencionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoILTRetencionesDinerarias);
                    // Example: Retenciones 150 plus this 30, with the other parts zero, make
                    // TotalRetencionesDinerarias 180.
                    RecargarTotales();
                    NotifyOfPropertyChange("ILTRetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Feeds TotalValoracionPercepcionesEnEspecie.
        /// </summary>
        public decimal? ILTValoracionPercepcionesEnEspecie
        {
            get
            {
                return this.iLTValoracionPercepcionesEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.iLTValoracionPercepcionesEnEspecie) {
                    this.iLTValoracionPercepcionesEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoILTValoracionPercepcionesEnEspecie);
                    // Only TotalValoracionPercepcionesEnEspecie reads this amount. The other five
                    // totals are raised too and reread with unchanged values.
                    RecargarTotales();
                    NotifyOfPropertyChange("ILTValoracionPercepcionesEnEspecie");
                }
            }
        }

        /// <summary>
        /// Feeds TotalIngresosACuenta.
        /// </summary>
        public decimal? ILTIngresosACuenta
        {
            get
            {
                return this.iLTIngresosACuenta.SafeEmpty();
            }
            set
            {
                if (value != this.iLTIngresosACuenta) {
                    this.iLTIngresosACuenta = value;
                    NotifyOfPropertyChange(() => CambiadoILTIngresosACuenta);
                    // Sits in TotalIngresosACuenta beside IngresoACuentaEnEspecie, and
                    // GetTotalAcumulado adds both as well.
                    RecargarTotales();
                    NotifyOfPropertyChange("ILTIngresosACuenta");
                }
            }
        }

        /// <summary>
        /// Feeds TotalIngresosACuentaRepercutidos.
        /// </summary>
        public decimal? ILTIngresosACuentaRepercutidos
        {
            get
            {
                return this.iLTIngresosACuentaRepercutidos.SafeEmpty();
            }
            set
            {
                if (value != this.iLTIngresosACuentaRepercutidos) {
                    this.iLTIngresosACuentaRepercutidos = value;
                    NotifyOfPropertyChange(() => CambiadoILTIngresosACuentaRepercutidos);
                    // One of just two parts of its total, so the total moves one for one with it:
                    // going from 3 to 5 adds 2.
                    RecargarTotales();
                    NotifyOfPropertyChange("ILTIngresosACuentaRepercutidos");
                }
            }
        }

        /// <summary>
        /// Feeds TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? AtrasosActualPercepcionesDinerarias
        {
            get
            {
                return this.atrasosActualPercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosActualPercepcionesDinerarias) {
                    this.atrasosActualPercepcionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosActualPercepcionesDinerarias);
                    // Example: Retribuciones 1200, PagasExtraPercepcionesDinerarias 600 and this
                    // amount 50 give 1850. Raising this amount to 80 rereads the total as 1880.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosActualPercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Feeds TotalRetencionesDinerarias.
        /// </summary>
        public decimal? AtrasosActualRetencionesDinerarias
        {
            get
            {
                return this.atrasosActualRetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosActualRetencionesDinerarias) {
                    this.atrasosActualRetencionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosActualRetencionesDinerarias);
                    // Among the totals, only TotalRetencionesDinerarias reads this amount, though
                    // all six are raised.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosActualRetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Feeds TotalDescuentosSeguridadSocial.
        /// </summary>
        public decimal? AtrasosActualDescuentoSegSocial
        {
            get
            {
                return this.atrasosActualDescuentoSegSocial.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosActualDescuentoSegSocial) {
                    this.atrasosActualDescuentoSegSocial = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosActualDescuentoSegSocial);
                    // TotalDescuentosSeguridadSocial reads this part through its property, while
                    // it reads the previous-year discount slots from their fields.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosActualDescuentoSegSocial");
                }
            }
        }

        /// <summary>
        /// Feeds TotalValoracionPercepcionesEnEspecie.
        /// </summary>
        public decimal? AtrasosActualValoracionEnEspecie
        {
            get
            {
                return this.atrasosActualValoracionEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosActualValoracionEnEspecie) {
                    this.atrasosActualValoracionEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosActualValoracionEnEspecie);
                    // Example: ValoracionEnEspecie 300 plus this 20, with the other parts zero,
                    // give a TotalValoracionPercepcionesEnEspecie of 320.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosActualValoracionEnEspecie");
                }
            }
        }

        /// <summary>
        /// Feeds TotalIngresosACuenta.
        /// </summary>
        public decimal? AtrasosActualIngresoACuenta
        {
            get
            {
                return this.atrasosActualIngresoACuenta.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosActualIngresoACuenta) {
                    this.atrasosActualIngresoACuenta = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosActualIngresoACuenta);
                    // Example: IngresoACuentaEnEspecie 20 plus this 4, with the other parts zero,
                    // give a TotalIngresosACuenta of 24.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosActualIngresoACuenta");
                }
            }
        }

        /// <summary>
        /// Read by TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? AtrasosAnterior_1PercepcionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_1PercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_1PercepcionesDinerarias) {
                    this.atrasosAnterior_1PercepcionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_1PercepcionesDinerarias);
                    // Slots _1 to _3 refresh the totals from their setters. Slot _4 does not,
                    // because no total reads it.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_1PercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Read by TotalRetencionesDinerarias.
        /// </summary>
        public decimal? AtrasosAnterior_1RetencionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_1RetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_1RetencionesDinerarias) {
                    this.atrasosAnterior_1RetencionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_1RetencionesDinerarias);
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_1RetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Read by TotalDescuentosSeguridadSocial through its backing field.
        /// </summary>
        public decimal? AtrasosAnterior_1DescuentoSegSocial
        {
            get
            {
                return this.atrasosAnterior_1DescuentoSegSocial.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_1DescuentoSegSocial) {
                    this.atrasosAnterior_1DescuentoSegSocial = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_1DescuentoSegSocial);
                    // TotalDescuentosSeguridadSocial reads the field written just above, so
                    // raising the totals after the write yields the new sum.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_1DescuentoSegSocial");
                }
            }
        }

        /// <summary>
        /// Read by TotalValoracionPercepcionesEnEspecie.
        /// </summary>
        public decimal? AtrasosAnterior_1ValoracionEnEspecie
        {
            get
            {
                return this.atrasosAnterior_1ValoracionEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_1ValoracionEnEspecie) {
                    this.atrasosAnterior_1ValoracionEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_1ValoracionEnEspecie);
                    // Example: this 10 on top of ValoracionEnEspecie 300, with the other parts
                    // zero, makes the in-kind total 310.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_1ValoracionEnEspecie");
                }
            }
        }

        /// <summary>
        /// Read by TotalIngresosACuenta.
        /// </summary>
        public decimal? AtrasosAnterior_1IngresoACuenta
        {
            get
            {
                return this.atrasosAnterior_1IngresoACuenta.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_1IngresoACuenta) {
                    this.atrasosAnterior_1IngresoACuenta = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_1IngresoACuenta);
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_1IngresoACuenta");
                }
            }
        }

        /// <summary>
        /// Read by TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? AtrasosAnterior_2PercepcionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_2PercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_2PercepcionesDinerarias) {
                    this.atrasosAnterior_2PercepcionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_2PercepcionesDinerarias);
                    // Same order as the other slots: field, then flag, then totals, then the
                    // property name.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_2PercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Read by TotalRetencionesDinerarias.
        /// </summary>
        public decimal? AtrasosAnterior_2RetencionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_2RetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_2RetencionesDinerarias) {
                    this.atrasosAnterior_2RetencionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_2RetencionesDinerarias);
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_2RetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Read by TotalDescuentosSeguridadSocial through its backing field.
        /// </summary>
        public decimal? AtrasosAnterior_2DescuentoSegSocial
        {
            get
            {
                return this.atrasosAnterior_2DescuentoSegSocial.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_2DescuentoSegSocial) {
                    this.atrasosAnterior_2DescuentoSegSocial = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_2DescuentoSegSocial);
                    // Example: DescuentosSeguridadSocial 63.50 with this slot at 4, and the other
                    // parts zero, make TotalDescuentosSeguridadSocial 67.50.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_2DescuentoSegSocial");
                }
            }
        }

        /// <summary>
        /// Read by TotalValoracionPercepcionesEnEspecie.
        /// </summary>
        public decimal? AtrasosAnterior_2ValoracionEnEspecie
        {
            get
            {
                return this.atrasosAnterior_2ValoracionEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_2ValoracionEnEspecie) {
                    this.atrasosAnterior_2ValoracionEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_2ValoracionEnEspecie);
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_2ValoracionEnEspecie");
                }
            }
        }

        /// <summary>
        /// Read by TotalIngresosACuenta.
        /// </summary>
        public decimal? AtrasosAnterior_2IngresoACuenta
        {
            get
            {
                return this.atrasosAnterior_2IngresoACuenta.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_2IngresoACuenta) {
                    this.atrasosAnterior_2IngresoACuenta = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_2IngresoACuenta);
                    // Example: with every other part of TotalIngresosACuenta zero, setting this
                    // slot to 7 makes the total read 7.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_2IngresoACuenta");
                }
            }
        }

        /// <summary>
        /// Read by TotalPercepcionesDinerarias.
        /// </summary>
        public decimal? AtrasosAnterior_3PercepcionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_3PercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_3PercepcionesDinerarias) {
                    this.atrasosAnterior_3PercepcionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_3PercepcionesDinerarias);
                    // Slot _3 is the last numbered slot that any Total adds.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_3PercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Read by TotalRetencionesDinerarias.
        /// </summary>
        public decimal? AtrasosAnterior_3RetencionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_3RetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_3RetencionesDinerarias) {
                    this.atrasosAnterior_3RetencionesDinerarias = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_3RetencionesDinerarias);
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_3RetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// Read by TotalDescuentosSeguridadSocial through its backing field.
        /// </summary>
        public decimal? AtrasosAnterior_3DescuentoSegSocial
        {
            get
            {
                return this.atrasosAnterior_3DescuentoSegSocial.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_3DescuentoSegSocial) {
                    this.atrasosAnterior_3DescuentoSegSocial = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_3DescuentoSegSocial);
                    // Raised after the write, as in slots _1 and _2, so the discount total
                    // includes this field's new value.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_3DescuentoSegSocial");
                }
            }
        }

        /// <summary>
        /// Read by TotalValoracionPercepcionesEnEspecie.
        /// </summary>
        public decimal? AtrasosAnterior_3ValoracionEnEspecie
        {
            get
            {
                return this.atrasosAnterior_3ValoracionEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_3ValoracionEnEspecie) {
                    this.atrasosAnterior_3ValoracionEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_3ValoracionEnEspecie);
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_3ValoracionEnEspecie");
                }
            }
        }

        /// <summary>
        /// Read by TotalIngresosACuenta.
        /// </summary>
        public decimal? AtrasosAnterior_3IngresoACuenta
        {
            get
            {
                return this.atrasosAnterior_3IngresoACuenta.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_3IngresoACuenta) {
                    this.atrasosAnterior_3IngresoACuenta = value;
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_3IngresoACuenta);
                    // Example: slot _3 at 2 plus AtrasosAnterior_1IngresoACuenta 3, with the other
                    // parts zero, give a TotalIngresosACuenta of 5.
                    RecargarTotales();
                    NotifyOfPropertyChange("AtrasosAnterior_3IngresoACuenta");
                }
            }
        }

        /// <summary>
        /// The _4 slot is read by no Total. It is counted only by GetTotalAcumulado and compared by
        /// its own Cambiado flag.
        /// </summary>
        public decimal? AtrasosAnterior_4PercepcionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_4PercepcionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_4PercepcionesDinerarias) {
                    this.atrasosAnterior_4PercepcionesDinerarias = value;
                    // No RecargarTotales call, because no Total reads slot _4. GetTotalAcumulado
                    // is a method, so it picks up the new amount the next time it is called.
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_4PercepcionesDinerarias);
                    NotifyOfPropertyChange("AtrasosAnterior_4PercepcionesDinerarias");
                }
            }
        }

        /// <summary>
        /// The _4 slot is read by no Total. It is counted only by GetTotalAcumulado and compared by
        /// its own Cambiado flag.
        /// </summary>
        public decimal? AtrasosAnterior_4RetencionesDinerarias
        {
            get
            {
                return this.atrasosAnterior_4RetencionesDinerarias.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_4RetencionesDinerarias) {
                    this.atrasosAnterior_4RetencionesDinerarias = value;
                    // Example: slot _4 at 30 leaves TotalRetencionesDinerarias unchanged, but it
                    // adds 30 to GetTotalAcumulado.
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_4RetencionesDinerarias);
                    NotifyOfPropertyChange("AtrasosAnterior_4RetencionesDinerarias");
                }
            }
        }

        /// <summary>
        /// The _4 slot is read by no Total, including TotalDescuentosSeguridadSocial.
        /// </summary>
        public decimal? AtrasosAnterior_4DescuentoSegSocial
        {
            get
            {
                return this.atrasosAnterior_4DescuentoSegSocial.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_4DescuentoSegSocial) {
                    this.atrasosAnterior_4DescuentoSegSocial = value;
                    // Raising no total matches TotalDescuentosSeguridadSocial stopping at slot _3.
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_4DescuentoSegSocial);
                    NotifyOfPropertyChange("AtrasosAnterior_4DescuentoSegSocial");
                }
            }
        }

        /// <summary>
        /// The _4 slot is read by no Total.
        /// </summary>
        public decimal? AtrasosAnterior_4ValoracionEnEspecie
        {
            get
            {
                return this.atrasosAnterior_4ValoracionEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_4ValoracionEnEspecie) {
                    this.atrasosAnterior_4ValoracionEnEspecie = value;
                    // Only the flag and the property are raised. The in-kind total does not
                    // include slot _4.
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_4ValoracionEnEspecie);
                    NotifyOfPropertyChange("AtrasosAnterior_4ValoracionEnEspecie");
                }
            }
        }

        /// <summary>
        /// The _4 slot is read by no Total.
        /// </summary>
        public decimal? AtrasosAnterior_4IngresoACuenta
        {
            get
            {
                return this.atrasosAnterior_4IngresoACuenta.SafeEmpty();
            }
            set
            {
                if (value != this.atrasosAnterior_4IngresoACuenta) {
                    this.atrasosAnterior_4IngresoACuenta = value;
                    // Same pattern as the other _4 setters: flag, then name, and no totals.
                    NotifyOfPropertyChange(() => CambiadoAtrasosAnterior_4IngresoACuenta);
                    NotifyOfPropertyChange("AtrasosAnterior_4IngresoACuenta");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? DietasGastosViajes
        {
            get
            {
                return this.dietasGastosViajes.SafeEmpty();
            }
            set
            {
                if (value != this.dietasGastosViajes) {
                    this.dietasGastosViajes = value;
                    // Only the flag and the property are raised. A caller of GetTotalAcumulado
                    // sees the new amount on its next call.
                    NotifyOfPropertyChange(() => CambiadoDietasGastosViajes);
                    NotifyOfPropertyChange("DietasGastosViajes");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? IndemnizacionDespido
        {
            get
            {
                return this.indemnizacionDespido.SafeEmpty();
            }
            set
            {
                if (value != this.indemnizacionDespido) {
                    this.indemnizacionDespido = value;
                    // Same pattern as DietasGastosViajes: the check, the write, the flag, the
                    // name.
                    NotifyOfPropertyChange(() => CambiadoIndemnizacionDespido);
                    NotifyOfPropertyChange("IndemnizacionDespido");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? AportacionEmpresaRD4392007
        {
            get
            {
                return this.aportacionEmpresaRD4392007.SafeEmpty();
            }
            set
            {
                if (value != this.aportacionEmpresaRD4392007) {
                    this.aportacionEmpresaRD4392007 = value;
                    // Example: moving from 0 to 100 turns CambiadoAportacionEmpresaRD4392007 true
                    // when the original holds 0, and adds 100 to GetTotalAcumulado.
                    NotifyOfPropertyChange(() => CambiadoAportacionEmpresaRD4392007);
                    NotifyOfPropertyChange("AportacionEmpresaRD4392007");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? PrimerCicloEducacionInfantil
        {
            get
            {
                return this.primerCicloEducacionInfantil.SafeEmpty();
            }
            set
            {
                if (value != this.primerCicloEducacionInfantil) {
                    this.primerCicloEducacionInfantil = value;
                    // Not part of any Total, so no totals are raised.
                    NotifyOfPropertyChange(() => CambiadoPrimerCicloEducacionInfantil);
                    NotifyOfPropertyChange("PrimerCicloEducacionInfantil");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? EducacionCentrosAutorizados
        {
            get
            {
                return this.educacionCentrosAutorizados.SafeEmpty();
            }
            set
            {
                if (value != this.educacionCentrosAutorizados) {
                    this.educacionCentrosAutorizados = value;
                    // The flag is raised before the name, following the same order as every amount
                    // setter.
                    NotifyOfPropertyChange(() => CambiadoEducacionCentrosAutorizados);
                    NotifyOfPropertyChange("EducacionCentrosAutorizados");
                }
            }
        }

        /// <summary>
        /// The amount is tracked against the original, but its subkey below is not.
        /// </summary>
        public decimal? OtrasRetribucionesImporte
        {
            get
            {
                return this.otrasRetribucionesImporte.SafeEmpty();
            }
            set
            {
                if (value != this.otrasRetribucionesImporte) {
                    this.otrasRetribucionesImporte = value;
                    // Changing the amount leaves OtrasRetribucionesImporteSubclaveClaveL as it
                    // was. The two are set separately.
                    NotifyOfPropertyChange(() => CambiadoOtrasRetribucionesImporte);
                    NotifyOfPropertyChange("OtrasRetribucionesImporte");
                }
            }
        }

        /// <summary>
        /// object.Equals(a, b) treats two nulls as equal and one null as different before it calls
        /// the instance Equals, so clearing an already empty value raises nothing. No Cambiado flag
        /// covers this value, so changing it alone leaves TieneAlgunaModificacion false.
        /// </summary>
        public SubClavePercepcionIrpfDto OtrasRetribucionesImporteSubclaveClaveL
        {
            get { return otrasRetribucionesImporteSubclaveClaveL; }
            set
            {
                if (Equals(value, otrasRetribucionesImporteSubclaveClaveL)) return;
                // The reference is stored as given, and later changes inside that object raise
                // nothing from this class.
                otrasRetribucionesImporteSubclaveClaveL = value;
                // Only the name is raised, because no Cambiado flag exists for this value.
                NotifyOfPropertyChange("OtrasRetribucionesImporteSubclaveClaveL");
            }
        }

        /// <summary>
        /// Separate from ValoracionEnEspecie and outside every Total.
        /// </summary>
        public decimal? EnEspecie
        {
            get
            {
                return this.enEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.enEspecie) {
                    // Stored apart from valoracionEnEspecie, so a change here moves
                    // GetTotalAcumulado but leaves TotalValoracionPercepcionesEnEspecie as it was.
                    this.enEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoEnEspecie);
                    NotifyOfPropertyChange("EnEspecie");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? AportacionEmpresaPlanesPensiones
        {
            get
            {
                return this.aportacionEmpresaPlanesPensiones.SafeEmpty();
            }
            set
            {
                if (value != this.aportacionEmpresaPlanesPensiones) {
                    this.aportacionEmpresaPlanesPensiones = value;
                    // Example: the original holding 50 and this copy set to 60 make
                    // CambiadoAportacionEmpresaPlanesPensiones read true.
                    NotifyOfPropertyChange(() => CambiadoAportacionEmpresaPlanesPensiones);
                    NotifyOfPropertyChange("AportacionEmpresaPlanesPensiones");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? AportaconEmpresaMutuaPreSoc
        {
            get
            {
                return this.aportaconEmpresaMutuaPreSoc.SafeEmpty();
            }
            set
            {
                if (value != this.aportaconEmpresaMutuaPreSoc) {
                    this.aportaconEmpresaMutuaPreSoc = value;
                    // Same pattern as the other amounts outside the Totals: the check, the write,
                    // the flag, the name.
                    NotifyOfPropertyChange(() => CambiadoAportaconEmpresaMutuaPreSoc);
                    NotifyOfPropertyChange("AportaconEmpresaMutuaPreSoc");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? DerechosPasivosMutualidad
        {
            get
            {
                return this.derechosPasivosMutualidad.SafeEmpty();
            }
            set
            {
                if (value != this.derechosPasivosMutualidad) {
                    this.derechosPasivosMutualidad = value;
                    // Example: moving from null to 0 notifies under the lifted check, even when
                    // the original holds 0 and the flag stays false.
                    NotifyOfPropertyChange(() => CambiadoDerechosPasivosMutualidad);
                    NotifyOfPropertyChange("DerechosPasivosMutualidad");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It has its own Cambiado flag.
        /// </summary>
        public decimal? DescuentosPrestamos
        {
            get
            {
                return this.descuentosPrestamos.SafeEmpty();
            }
            set
            {
                if (value != this.descuentosPrestamos) {
                    // Flagged and counted by TieneAlgunaModificacion, but GetTotalAcumulado does
                    // not add it, so a change here never moves that sum.
                    this.descuentosPrestamos = value;
                    NotifyOfPropertyChange(() => CambiadoDescuentosPrestamos);
                    NotifyOfPropertyChange("DescuentosPrestamos");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? DescuentosEmbargos
        {
            get
            {
                return this.descuentosEmbargos.SafeEmpty();
            }
            set
            {
                if (value != this.descuentosEmbargos) {
                    // Unlike DescuentosPrestamos, GetTotalAcumulado adds this amount.
                    this.descuentosEmbargos = value;
                    NotifyOfPropertyChange(() => CambiadoDescuentosEmbargos);
                    NotifyOfPropertyChange("DescuentosEmbargos");
                }
            }
        }

        /// <summary>
        /// This group and the Premios group below sit outside every Total.
        /// </summary>
        public decimal? CDImagen
        {
            get
            {
                return this.cDImagen.SafeEmpty();
            }
            set
            {
                if (value != this.cDImagen) {
                    // Five properties, CDImagen through IngresoRepercutidoCDImagenEnEspecie, share
                    // this pattern: equality check, write, flag, name, and no totals.
                    this.cDImagen = value;
                    NotifyOfPropertyChange(() => CambiadoCDImagen);
                    NotifyOfPropertyChange("CDImagen");
                }
            }
        }

        public decimal? RetenDImagen
        {
            get
            {
                return this.retenDImagen.SafeEmpty();
            }
            set
            {
                if (value != this.retenDImagen) {
                    // Not part of TotalRetencionesDinerarias, though GetTotalAcumulado adds it.
                    this.retenDImagen = value;
                    NotifyOfPropertyChange(() => CambiadoRetenDImagen);
                    NotifyOfPropertyChange("RetenDImagen");
                }
            }
        }

        public decimal? CDImagenEnEspecie
        {
            get
            {
                return this.cDImagenEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.cDImagenEnEspecie) {
                    // Not read by TotalValoracionPercepcionesEnEspecie. Only GetTotalAcumulado and
                    // its flag see it.
                    this.cDImagenEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoCDImagenEnEspecie);
                    NotifyOfPropertyChange("CDImagenEnEspecie");
                }
            }
        }

        /// <summary>
        /// Distinct from IngresoACuentaEnEspecie. Only that other property feeds
        /// TotalIngresosACuenta.
        /// </summary>
        public decimal? ImgresoACuentaEnEspecie
        {
            get
            {
                return this.imgresoACuentaEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.imgresoACuentaEnEspecie) {
                    // Writes imgresoACuentaEnEspecie, never ingresoACuentaEnEspecie, so
                    // TotalIngresosACuenta is unaffected.
                    this.imgresoACuentaEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoImgresoACuentaEnEspecie);
                    NotifyOfPropertyChange("ImgresoACuentaEnEspecie");
                }
            }
        }

        public decimal? IngresoRepercutidoCDImagenEnEspecie
        {
            get
            {
                return this.ingresoRepercutidoCDImagenEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.ingresoRepercutidoCDImagenEnEspecie) {
                    // Separate from IngresoRepercutidoEnEspecie, so
                    // TotalIngresosACuentaRepercutidos is unaffected.
                    this.ingresoRepercutidoCDImagenEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoIngresoRepercutidoCDImagenEnEspecie);
                    NotifyOfPropertyChange("IngresoRepercutidoCDImagenEnEspecie");
                }
            }
        }

        /// <summary>
        /// Outside every Total. It only reaches GetTotalAcumulado and its Cambiado flag.
        /// </summary>
        public decimal? Premios
        {
            get
            {
                return this.premios.SafeEmpty();
            }
            set
            {
                if (value != this.premios) {
                    // The Premios group follows the CDImagen pattern: five properties, each with
                    // its own flag and all added by GetTotalAcumulado.
                    this.premios = value;
                    NotifyOfPropertyChange(() => CambiadoPremios);
                    NotifyOfPropertyChange("Premios");
                }
            }
        }

        public decimal? RetenPremios
        {
            get
            {
                return this.retenPremios.SafeEmpty();
            }
            set
            {
                if (value != this.retenPremios) {
                    // Not part of TotalRetencionesDinerarias.
                    this.retenPremios = value;
                    NotifyOfPropertyChange(() => CambiadoRetenPremios);
                    NotifyOfPropertyChange("RetenPremios");
                }
            }
        }

        public decimal? PremiosEnEspecie
        {
            get
            {
                return this.premiosEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.premiosEnEspecie) {
                    this.premiosEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoPremiosEnEspecie);
                    NotifyOfPropertyChange("PremiosEnEspecie");
                }
            }
        }

        public decimal? PremiosImgresoACuentaEnEspecie
        {
            get
            {
                return this.premiosImgresoACuentaEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.premiosImgresoACuentaEnEspecie) {
                    // Distinct from IngresoACuentaEnEspecie and from ImgresoACuentaEnEspecie, and
                    // no Total reads it.
                    this.premiosImgresoACuentaEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoPremiosImgresoACuentaEnEspecie);
                    NotifyOfPropertyChange("PremiosImgresoACuentaEnEspecie");
                }
            }
        }

        public decimal? PremiosIngresoRepercutidoEnEspecie
        {
            get
            {
                return this.premiosIngresoRepercutidoEnEspecie.SafeEmpty();
            }
            set
            {
                if (value != this.premiosIngresoRepercutidoEnEspecie) {
                    // Separate from the two passed-on amounts that make up
                    // TotalIngresosACuentaRepercutidos.
                    this.premiosIngresoRepercutidoEnEspecie = value;
                    NotifyOfPropertyChange(() => CambiadoPremiosIngresoRepercutidoEnEspecie);
                    NotifyOfPropertyChange("PremiosIngresoRepercutidoEnEspecie");
                }
            }
        }

        /// <summary>
        /// Compared with ==, unlike the subkey above, which uses Equals. Not compared with the
        /// original, so it never marks the record as modified.
        /// </summary>
        public ContratoDto Contrato
        {
            get { return contrato; }
            set
            {
                if (contrato == value) return;
                contrato = value;
                // Setting another contract does not touch DuracionContratoMeses,
                // DuracionContratoDias or ContratoTiempoParcial. Those are kept separately.
                NotifyOfPropertyChange("Contrato");
            }
        }

        /// <summary>
        /// Nullable int comparison, so replacing null with 0 counts as a change and notifies.
        /// </summary>
        public int? DuracionContratoMeses
        {
            get { return duracionContratoMeses; }
            set
            {
                if (value == duracionContratoMeses) return;
                duracionContratoMeses = value;
                NotifyOfPropertyChange("DuracionContratoMeses");
            }
        }

        public int? DuracionContratoDias
        {
            get { return duracionContratoDias; }
            set
            {
                // Independent of DuracionContratoMeses. Nothing converts between the two, so both
                // can hold values at once.
                if (value == duracionContratoDias) return;
                duracionContratoDias = value;
                NotifyOfPropertyChange("DuracionContratoDias");
            }
        }

        /// <summary>
        /// A plain notifying flag that is not compared with the original.
        /// </summary>
        public bool ContratoTiempoParcial
        {
            get { return contratoTiempoParcial; }
            set
            {
                if (value == contratoTiempoParcial) return;
                // Toggling this does not clear or fill the duration fields.
                contratoTiempoParcial = value;
                NotifyOfPropertyChange("ContratoTiempoParcial");
            }
        }

        /// <summary>
        /// The four NoDeclarar flags are plain notifying booleans. None is compared with the
        /// original or counted by TieneAlgunaModificacion.
        /// </summary>
        public bool NoDeclarar111
        {
            get { return noDeclarar111; }
            // Each NoDeclarar setter stores and notifies only on a real change, and the four flags
            // are independent of one another and of the amounts.
            set { if (value != noDeclarar111) { noDeclarar111 = value; NotifyOfPropertyChange("NoDeclarar111"); } }
        }

        public bool NoDeclarar190
        {
            get { return noDeclarar190; }
            set { if (value != noDeclarar190) { noDeclarar190 = value; NotifyOfPropertyChange("NoDeclarar190"); } }
        }

        public bool NoDeclarar216
        {
            get { return noDeclarar216; }
            set { if (value != noDeclarar216) { noDeclarar216 = value; NotifyOfPropertyChange("NoDeclarar216"); } }
        }

        public bool NoDeclarar296
        {
            get { return noDeclarar296; }
            set { if (value != noDeclarar296) { noDeclarar296 = value; NotifyOfPropertyChange("NoDeclarar296"); } }
        }

        public bool CambiadoDescuentosSeguridadSocial
        {
            // Example: original 63.50 and this copy 70 give true. The original side is read
            // through its getter, so it passes SafeEmpty() and then Safe(), while this side
            // applies Safe() to the raw field.
            get { return Original != null && Original.DescuentosSeguridadSocial.Safe() != descuentosSeguridadSocial.Safe(); }
        }

        public bool CambiadoReduccionesIrregulares
        {
            // Example: original 0 and this copy 0 give false, and setting this copy to 10 gives
            // true.
            get { return Original != null && Original.ReduccionesIrregulares.Safe() != reduccionesIrregulares.Safe(); }
        }

        /// <summary>
        /// Safe() is applied to both sides, so the flag reflects the values after Safe(), not
        /// whether the stored nullables are identical. It is false whenever Original is null.
        /// </summary>
        public bool CambiadoIRPF
        {
            get { return Original != null && Original.IRPF.Safe() != iRPF.Safe(); }
        }

        /// <summary>
        /// Computed on each read, so it changes on screen only when a setter raises it. The
        /// Retribuciones setter does that.
        /// </summary>
        public bool CambiadoRetribuciones
        {
            get { return Original != null && Original.Retribuciones.Safe() != retribuciones.Safe(); }
        }

        public bool CambiadoRetenciones
        {
            // The original side is read live, so editing Original.Retenciones also changes this
            // flag, though nothing raises it on this copy.
            get { return Original != null && Original.Retenciones.Safe() != retenciones.Safe(); }
        }

        public bool CambiadoValoracionEnEspecie
        {
            // Example: original 300 and copy 350 give true, and a copy back at 300 gives false.
            get { return Original != null && Original.ValoracionEnEspecie.Safe() != valoracionEnEspecie.Safe(); }
        }

        public bool CambiadoIngresoACuentaEnEspecie
        {
            // Compares IngresoACuentaEnEspecie on both sides. ImgresoACuentaEnEspecie has its own
            // flag.
            get { return Original != null && Original.IngresoACuentaEnEspecie.Safe() != ingresoACuentaEnEspecie.Safe(); }
        }

        public bool CambiadoIngresoRepercutidoEnEspecie
        {
            get { return Original != null && Original.IngresoRepercutidoEnEspecie.Safe() != ingresoRepercutidoEnEspecie.Safe(); }
        }

        public bool CambiadoPagasExtraPercepcionesDinerarias
        {
            // Example: original 600 and copy 600 give false even when other amounts differ, since
            // each flag looks at one amount.
            get { return Original != null && Original.PagasExtraPercepcionesDinerarias.Safe() != pagasExtraPercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoPagasExtraRetencionesDinerarias
        {
            get { return Original != null && Original.PagasExtraRetencionesDinerarias.Safe() != pagasExtraRetencionesDinerarias.Safe(); }
        }

        public bool CambiadoILTPercepcionesDinerarias
        {
            get { return Original != null && Original.ILTPercepcionesDinerarias.Safe() != iLTPercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoILTRetencionesDinerarias
        {
            get { return Original != null && Original.ILTRetencionesDinerarias.Safe() != iLTRetencionesDinerarias.Safe(); }
        }

        public bool CambiadoILTValoracionPercepcionesEnEspecie
        {
            get { return Original != null && Original.ILTValoracionPercepcionesEnEspecie.Safe() != iLTValoracionPercepcionesEnEspecie.Safe(); }
        }

        public bool CambiadoILTIngresosACuenta
        {
            get { return Original != null && Original.ILTIngresosACuenta.Safe() != iLTIngresosACuenta.Safe(); }
        }

        public bool CambiadoILTIngresosACuentaRepercutidos
        {
            get { return Original != null && Original.ILTIngresosACuentaRepercutidos.Safe() != iLTIngresosACuentaRepercutidos.Safe(); }
        }

        /// <summary>
        /// Same pattern as the flags above: false without an original, otherwise the two sides are
        /// compared after Safe().
        /// </summary>
        public bool CambiadoAtrasosActualPercepcionesDinerarias
        {
            get { return Original != null && Original.AtrasosActualPercepcionesDinerarias.Safe() != atrasosActualPercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosActualRetencionesDinerarias
        {
            // Example: original 20 and copy 25 give true, and TotalRetencionesDinerarias shows the
            // 5 difference too.
            get { return Original != null && Original.AtrasosActualRetencionesDinerarias.Safe() != atrasosActualRetencionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosActualDescuentoSegSocial
        {
            get { return Original != null && Original.AtrasosActualDescuentoSegSocial.Safe() != this.atrasosActualDescuentoSegSocial.Safe(); }
        }

        public bool CambiadoAtrasosActualValoracionEnEspecie
        {
            get { return Original != null && Original.AtrasosActualValoracionEnEspecie.Safe() != atrasosActualValoracionEnEspecie.Safe(); }
        }

        public bool CambiadoAtrasosActualIngresoACuenta
        {
            get { return Original != null && Original.AtrasosActualIngresoACuenta.Safe() != atrasosActualIngresoACuenta.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_1PercepcionesDinerarias
        {
            get { return Original != null && Original.AtrasosAnterior_1PercepcionesDinerarias.Safe() != atrasosAnterior_1PercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_1RetencionesDinerarias
        {
            get { return Original != null && Original.AtrasosAnterior_1RetencionesDinerarias.Safe() != atrasosAnterior_1RetencionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_1DescuentoSegSocial
        {
            // This side reads the raw field, the same field TotalDescuentosSeguridadSocial adds.
            get { return Original != null && Original.AtrasosAnterior_1DescuentoSegSocial.Safe() != atrasosAnterior_1DescuentoSegSocial.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_1ValoracionEnEspecie
        {
            get { return Original != null && Original.AtrasosAnterior_1ValoracionEnEspecie.Safe() != atrasosAnterior_1ValoracionEnEspecie.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_1IngresoACuenta
        {
            get { return Original != null && Original.AtrasosAnterior_1IngresoACuenta.Safe() != atrasosAnterior_1IngresoACuenta.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_2PercepcionesDinerarias
        {
            get { return Original != null && Original.AtrasosAnterior_2PercepcionesDinerarias.Safe() != atrasosAnterior_2PercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_2RetencionesDinerarias
        {
            get { return Original != null && Original.AtrasosAnterior_2RetencionesDinerarias.Safe() != atrasosAnterior_2RetencionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_2DescuentoSegSocial
        {
            get { return Original != null && Original.AtrasosAnterior_2DescuentoSegSocial.Safe() != atrasosAnterior_2DescuentoSegSocial.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_2ValoracionEnEspecie
        {
            get { return Original != null && Original.AtrasosAnterior_2ValoracionEnEspecie.Safe() != atrasosAnterior_2ValoracionEnEspecie.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_2IngresoACuenta
        {
            get { return Original != null && Original.AtrasosAnterior_2IngresoACuenta.Safe() != atrasosAnterior_2IngresoACuenta.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_3PercepcionesDinerarias
        {
            get { return Original != null && Original.AtrasosAnterior_3PercepcionesDinerarias.Safe() != atrasosAnterior_3PercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_3RetencionesDinerarias
        {
            // Same comparison written with this. on the field; the result does not depend on that.
            get { return Original != null && Original.AtrasosAnterior_3RetencionesDinerarias.Safe() != this.atrasosAnterior_3RetencionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_3DescuentoSegSocial
        {
            get { return Original != null && Original.AtrasosAnterior_3DescuentoSegSocial.Safe() != atrasosAnterior_3DescuentoSegSocial.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_3ValoracionEnEspecie
        {
            get { return Original != null && Original.AtrasosAnterior_3ValoracionEnEspecie.Safe() != atrasosAnterior_3ValoracionEnEspecie.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_3IngresoACuenta
        {
            get { return Original != null && Original.AtrasosAnterior_3IngresoACuenta.Safe() != atrasosAnterior_3IngresoACuenta.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_4PercepcionesDinerarias
        {
            // Slot _4 is in no Total, yet a change here still makes TieneAlgunaModificacion true.
            get { return Original != null && Original.AtrasosAnterior_4PercepcionesDinerarias.Safe() != atrasosAnterior_4PercepcionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_4RetencionesDinerarias
        {
            get { return Original != null && Original.AtrasosAnterior_4RetencionesDinerarias.Safe() != atrasosAnterior_4RetencionesDinerarias.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_4DescuentoSegSocial
        {
            get { return Original != null && Original.AtrasosAnterior_4DescuentoSegSocial.Safe() != atrasosAnterior_4DescuentoSegSocial.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_4ValoracionEnEspecie
        {
            get { return Original != null && Original.AtrasosAnterior_4ValoracionEnEspecie.Safe() != atrasosAnterior_4ValoracionEnEspecie.Safe(); }
        }

        public bool CambiadoAtrasosAnterior_4IngresoACuenta
        {
            get { return Original != null && Original.AtrasosAnterior_4IngresoACuenta.Safe() != atrasosAnterior_4IngresoACuenta.Safe(); }
        }

        public bool CambiadoDietasGastosViajes
        {
            get { return Original != null && Original.DietasGastosViajes.Safe() != this.dietasGastosViajes.Safe(); }
        }

        public bool CambiadoIndemnizacionDespido
        {
            // Example: with no original, the && stops at the null check and returns false without
            // reading any amount.
            get { return Original != null && Original.IndemnizacionDespido.Safe() != this.indemnizacionDespido.Safe(); }
        }

        public bool CambiadoAportacionEmpresaRD4392007
        {
            get { return Original != null && Original.AportacionEmpresaRD4392007.Safe() != this.aportacionEmpresaRD4392007.Safe(); }
        }

        public bool CambiadoPrimerCicloEducacionInfantil
        {
            get { return Original != null && Original.PrimerCicloEducacionInfantil.Safe() != this.primerCicloEducacionInfantil.Safe(); }
        }

        public bool CambiadoEducacionCentrosAutorizados
        {
            get { return Original != null && Original.EducacionCentrosAutorizados.Safe() != this.educacionCentrosAutorizados.Safe(); }
        }

        public bool CambiadoOtrasRetribucionesImporte
        {
            // Compares only the amount. A different subkey with the same amount reads false.
            get { return Original != null && Original.OtrasRetribucionesImporte.Safe() != this.otrasRetribucionesImporte.Safe(); }
        }

        public bool CambiadoEnEspecie
        {
            get { return Original != null && Original.EnEspecie.Safe() != this.enEspecie.Safe(); }
        }

        public bool CambiadoAportacionEmpresaPlanesPensiones
        {
            get { return Original != null && Original.AportacionEmpresaPlanesPensiones.Safe() != this.aportacionEmpresaPlanesPensiones.Safe(); }
        }

        public bool CambiadoAportaconEmpresaMutuaPreSoc
        {
            get { return Original != null && Original.AportaconEmpresaMutuaPreSoc.Safe() != this.aportaconEmpresaMutuaPreSoc.Safe(); }
        }

        public bool CambiadoDerechosPasivosMutualidad
        {
            get { return Original != null && Original.DerechosPasivosMutualidad.Safe() != this.derechosPasivosMutualidad.Safe(); }
        }

        public bool CambiadoDescuentosPrestamos
        {
            // Counted by TieneAlgunaModificacion even though GetTotalAcumulado leaves this amount
            // out.
            get { return Original != null && Original.DescuentosPrestamos.Safe() != this.descuentosPrestamos.Safe(); }
        }

        public bool CambiadoDescuentosEmbargos
        {
            get { return Original != null && Original.DescuentosEmbargos.Safe() != this.descuentosEmbargos.Safe(); }
        }

        public bool CambiadoCDImagen
        {
            get { return Original != null && Original.CDImagen.Safe() != this.cDImagen.Safe(); }
        }

        public bool CambiadoRetenDImagen
        {
            get { return Original != null && Original.RetenDImagen.Safe() != this.retenDImagen.Safe(); }
        }

        public bool CambiadoCDImagenEnEspecie
        {
            get { return Original != null && Original.CDImagenEnEspecie.Safe() != this.cDImagenEnEspecie.Safe(); }
        }

        public bool CambiadoImgresoACuentaEnEspecie
        {
            // Compares ImgresoACuentaEnEspecie on both sides, not IngresoACuentaEnEspecie.
            get { return Original != null && Original.ImgresoACuentaEnEspecie.Safe() != this.imgresoACuentaEnEspecie.Safe(); }
        }

        public bool CambiadoIngresoRepercutidoCDImagenEnEspecie
        {
            get { return Original != null && Original.IngresoRepercutidoCDImagenEnEspecie.Safe() != this.ingresoRepercutidoCDImagenEnEspecie.Safe(); }
        }

        public bool CambiadoPremios
        {
            get { return Original != null && Original.Premios.Safe() != this.premios.Safe(); }
        }

        public bool CambiadoPremiosEnEspecie
        {
            get { return Original != null && Original.PremiosEnEspecie.Safe() != this.premiosEnEspecie.Safe(); }
        }

        public bool CambiadoRetenPremios
        {
            get { return Original != null && Original.RetenPremios.Safe() != this.retenPremios.Safe(); }
        }

        public bool CambiadoPremiosImgresoACuentaEnEspecie
        {
            get { return Original != null && Original.PremiosImgresoACuentaEnEspecie.Safe() != this.premiosImgresoACuentaEnEspecie.Safe(); }
        }

        public bool CambiadoPremiosIngresoRepercutidoEnEspecie
        {
            // Last term of the chain in TieneAlgunaModificacion.
            get { return Original != null && Original.PremiosIngresoRepercutidoEnEspecie.Safe() != this.premiosIngresoRepercutidoEnEspecie.Safe(); }
        }

        /// <summary>
        /// True when at least one amount differs from Original. Only the amounts are checked, so
        /// Contrato, the contract durations, ContratoTiempoParcial, the NoDeclarar flags,
        /// OtrasRetribucionesImporteSubclaveClaveL, NIF, NombreTrabajador and TipoPercepcion never
        /// make it true. On an original record every term is false, so the result is false. ||
        /// stops at the first true term.
        /// </summary>
        public bool TieneAlgunaModificacion() {
            // Every Cambiado flag in this class appears in the chain, so a new flag counts only
            // once it is added here. The order of the terms changes how many flags are read, not
            // the result.
            return
                CambiadoDescuentosSeguridadSocial || CambiadoReduccionesIrregulares ||
                CambiadoIRPF || CambiadoRetribuciones || CambiadoRetenciones ||
                CambiadoValoracionEnEspecie || CambiadoIngresoACuentaEnEspecie || CambiadoIngresoRepercutidoEnEspecie ||
                CambiadoPagasExtraPercepcionesDinerarias || CambiadoPagasExtraRetencionesDinerarias ||
                CambiadoILTPercepcionesDinerarias || CambiadoILTRetencionesDinerarias || CambiadoILTValoracionPercepcionesEnEspecie || CambiadoILTIngresosACuenta || CambiadoILTIngresosACuentaRepercutidos ||
                CambiadoAtrasosActualPercepcionesDinerarias || CambiadoAtrasosActualRetencionesDinerarias || CambiadoAtrasosActualDescuentoSegSocial || CambiadoAtrasosActualValoracionEnEspecie || CambiadoAtrasosActualIngresoACuenta ||
                CambiadoAtrasosAnterior_1PercepcionesDinerarias || CambiadoAtrasosAnterior_1RetencionesDinerarias || CambiadoAtrasosAnterior_1DescuentoSegSocial || CambiadoAtrasosAnterior_1ValoracionEnEspecie || CambiadoAtrasosAnterior_1IngresoACuenta ||
                CambiadoAtrasosAnterior_2PercepcionesDinerarias || CambiadoAtrasosAnterior_2RetencionesDinerarias || CambiadoAtrasosAnterior_2DescuentoSegSocial || CambiadoAtrasosAnterior_2ValoracionEnEspecie || CambiadoAtrasosAnterior_2IngresoACuenta ||
                CambiadoAtrasosAnterior_3PercepcionesDinerarias || CambiadoAtrasosAnterior_3RetencionesDinerarias || CambiadoAtrasosAnterior_3DescuentoSegSocial || CambiadoAtrasosAnterior_3ValoracionEnEspecie || CambiadoAtrasosAnterior_3IngresoACuenta ||
                CambiadoAtrasosAnterior_4PercepcionesDinerarias || CambiadoAtrasosAnterior_4RetencionesDinerarias || CambiadoAtrasosAnterior_4DescuentoSegSocial || CambiadoAtrasosAnterior_4ValoracionEnEspecie || CambiadoAtrasosAnterior_4IngresoACuenta ||
                CambiadoDietasGastosViajes || CambiadoIndemnizacionDespido || CambiadoAportacionEmpresaRD4392007 || CambiadoPrimerCicloEducacionInfantil || CambiadoEducacionCentrosAutorizados ||
                CambiadoOtrasRetribucionesImporte || CambiadoEnEspecie || CambiadoAportacionEmpresaPlanesPensiones || CambiadoAportaconEmpresaMutuaPreSoc || CambiadoDerechosPasivosMutualidad || CambiadoDescuentosPrestamos || CambiadoDescuentosEmbargos ||
                CambiadoCDImagen || CambiadoRetenDImagen || CambiadoCDImagenEnEspecie || CambiadoImgresoACuentaEnEspecie || CambiadoIngresoRepercutidoCDImagenEnEspecie ||
                CambiadoPremios || CambiadoPremiosEnEspecie || CambiadoRetenPremios || CambiadoPremiosImgresoACuentaEnEspecie || CambiadoPremiosIngresoRepercutidoEnEspecie;
        }

        /// <summary>
        /// A plain sum of the amounts listed, adding income, withholdings and discounts alike, so
        /// it is not a net pay figure. Example: Retribuciones 1000 and Retenciones 150, with every
        /// other amount zero, give 1150. Amounts of opposite sign can cancel, so a result of zero
        /// does not prove that every amount is zero.
        /// </summary>
        public decimal GetTotalAcumulado() {
            // IRPF and DescuentosPrestamos are the two flagged amounts this sum leaves out. Unlike
            // the six totals, it counts slot _4: AtrasosAnterior_4PercepcionesDinerarias 25, with
            // every other amount zero, gives 25 here while TotalPercepcionesDinerarias stays 0. It
            // returns a plain decimal and raises no notification, so callers must call it again
            // after edits.
            return
            DescuentosSeguridadSocial.Safe() + ReduccionesIrregulares.Safe() +
            Retribuciones.Safe() + Retenciones.Safe() + ValoracionEnEspecie.Safe() + IngresoACuentaEnEspecie.Safe() + IngresoRepercutidoEnEspecie.Safe()
            + PagasExtraPercepcionesDinerarias.Safe() + PagasExtraRetencionesDinerarias.Safe()
            + ILTPercepcionesDinerarias.Safe() + ILTRetencionesDinerarias.Safe() + ILTValoracionPercepcionesEnEspecie.Safe() + ILTIngresosACuenta.Safe() + ILTIngresosACuentaRepercutidos.Safe()
            + AtrasosActualPercepcionesDinerarias.Safe() + AtrasosActualRetencionesDinerarias.Safe() + AtrasosActualDescuentoSegSocial.Safe() + AtrasosActualValoracionEnEspecie.Safe() + AtrasosActualIngresoACuenta.Safe()
            + AtrasosAnterior_1PercepcionesDinerarias.Safe() + AtrasosAnterior_1RetencionesDinerarias.Safe() + AtrasosAnterior_1DescuentoSegSocial.Safe() + AtrasosAnterior_1ValoracionEnEspecie.Safe() + AtrasosAnterior_1IngresoACuenta.Safe()
            + AtrasosAnterior_2PercepcionesDinerarias.Safe() + AtrasosAnterior_2RetencionesDinerarias.Safe() + AtrasosAnterior_2DescuentoSegSocial.Safe() + AtrasosAnterior_2ValoracionEnEspecie.Safe() + AtrasosAnterior_2IngresoACuenta.Safe()
            + AtrasosAnterior_3PercepcionesDinerarias.Safe() + AtrasosAnterior_3RetencionesDinerarias.Safe() + AtrasosAnterior_3DescuentoSegSocial.Safe() + AtrasosAnterior_3ValoracionEnEspecie.Safe() + AtrasosAnterior_3IngresoACuenta.Safe()
            + AtrasosAnterior_4PercepcionesDinerarias.Safe() + AtrasosAnterior_4RetencionesDinerarias.Safe() + AtrasosAnterior_4DescuentoSegSocial.Safe() + AtrasosAnterior_4ValoracionEnEspecie.Safe() + AtrasosAnterior_4IngresoACuenta.Safe()
            + DietasGastosViajes.Safe() + IndemnizacionDespido.Safe() + AportacionEmpresaRD4392007.Safe() + PrimerCicloEducacionInfantil.Safe() + EducacionCentrosAutorizados.Safe()
            + OtrasRetribucionesImporte.Safe() + EnEspecie.Safe() + AportacionEmpresaPlanesPensiones.Safe() + AportaconEmpresaMutuaPreSoc.Safe() + DerechosPasivosMutualidad.Safe()
            + DescuentosEmbargos.Safe() + CDImagen.Safe() + RetenDImagen.Safe() + CDImagenEnEspecie.Safe() + ImgresoACuentaEnEspecie.Safe() + IngresoRepercutidoCDImagenEnEspecie.Safe()
            + Premios.Safe() + PremiosEnEspecie.Safe() + RetenPremios.Safe() + PremiosImgresoACuentaEnEspecie.Safe() + PremiosIngresoRepercutidoEnEspecie.Safe();
        }

        /// <summary>
        /// string != compares content, so assigning an equal string built elsewhere raises nothing.
        /// </summary>
        public string NIF {
            get { return nIF; }
            set { if (value != nIF) { nIF = value; NotifyOfPropertyChange("NIF"); } }
        }
        public string NombreTrabajador {
            // Stored as given. Nothing here ties it to Trabajador or NIF, so each is set on its
            // own.
            get { return nombreTrabajador; }
            set { if (value != nombreTrabajador) { nombreTrabajador = value; NotifyOfPropertyChange("NombreTrabajador"); } }
        }
        public string TipoPercepcion
        {
            get { return tipoPercepcion; }
            // Assigning null over a set value, or a value over null, counts as a change and
            // notifies.
            set { if (value != tipoPercepcion) { tipoPercepcion = value; NotifyOfPropertyChange("TipoPercepcion"); } }
        }

        #endregion Propiedades
    }
}
