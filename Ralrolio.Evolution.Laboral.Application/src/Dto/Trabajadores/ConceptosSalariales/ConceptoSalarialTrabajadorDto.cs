/*
 * Holds one salary concept as assigned to a worker, bindable through property-change
 * notifications, with a link to the master concept it comes from and a collection of associated
 * concepts of the same type. Most flags come in pairs: a nullable worker override and a read-only
 * *TrabajadorOrCentro property that returns the override when it is set, otherwise the master
 * concept's flag, and false when either is missing. Every flag override setter except
 * ReduccionesIrregularidadTrabajador marks CondicionesEspeciales. Some setters also clear other
 * flags so that conflicting options can't stay on together, as with the four allowance kinds and
 * the informative concept. Changes to ClaveCalculo, BrutoNetoTrabajador and the master concept
 * re-announce the derived properties that read them, so bound views refresh. UnmarkContingencias
 * switches off the contribution and tax flags and tells the user with a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using ClaveCalculoConceptoSalarial = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales
{
    /// <summary>
    /// Mapped from the domain entity ConceptoSalarialTrabajador; the interface ties it to a tree of
    /// associated concepts of its own type, held in ConceptosAsociados.
    /// </summary>
    [MapFrom(typeof(Domain.Entities.Trabajadores.ConceptosSalariales.ConceptoSalarialTrabajador))]
    public class ConceptoSalarialTrabajadorDto : BaseDto
                                                , IConceptoSalarialWithConceptosAsociados<ConceptoSalarialTrabajadorDto>
                                                {

        /// <summary>
        /// Worker-level overrides all follow one rule: null means "not overridden, use the master
        /// concept", while true or false replaces the master's value in the matching
        /// *TrabajadorOrCentro getter.
        /// </summary>
        private bool? dietas;
        private BrutoNetoTrabajador? brutoNetoTrabajador;
        private FormulaDto formula;
        private ClaveCalculoConceptoSalarial? claveCalculo;
        /// <summary>
        /// Non-nullable amount; ImporteNullable wraps it for bindings that need to accept an empty
        /// value.
        /// </summary>
        private decimal importe;
        /// <summary>
        /// Unlike importe, this amount stays null when unset.
        /// </summary>
        private decimal? importeReducido;
        private bool? horasExtraEstructuralesTrabajador;
        private bool? pagoEnEspecieTrabajador;
        private bool? contingenciasComunesTrabajador;
        private bool? horasExtraNormalesTrabajador;
        private bool? tributaIrpfTrabajador;
        private bool? contingenciasProfesionalesTrabajador;
        private bool? afectaAsuntosPropiosTrabajador;
        /// <summary>
        /// Master concept that every *TrabajadorOrCentro getter falls back on when the worker
        /// override is null; it is null until one is chosen.
        /// </summary>
        private ConceptoSalarialDto conceptoSalarialMaestro;
        private bool? afectaDiasVacacionesTrabajador;
        private string codigoEmpresa;
        private string codigoCentro;
        private string codigoConvenio;
        private bool? tributaIrpfEnEspecieTrabajador;
        private bool? calculoSegundoReciboTrabajador;
        private bool? especiesLiquidasTrabajador;
        private bool? aportacionesEmpresaFondosPensiones;
        private bool? dietaSinPernoctacionEspanya;
        private bool? dietaPernoctacionExtranjero;
        private bool? dietaSinPernoctacionExtranjero;
        private bool? conceptoInformativoTrabajador;
        private bool? variableIrpfTrabajador;
        private bool? excluidoReduccionSalarialTrabajador;
        /// <summary>
        /// Per-month overrides for months one to twelve; their resolved values feed
        /// ConceptoPeriodico.
        /// </summary>
        private bool? calcularMes01;
        private bool? calcularMes02;
        private bool? calcularMes03;
        private bool? calcularMes04;
        private bool? calcularMes05;
        private bool? calcularMes06;
        private bool? calcularMes07;
        private bool? calcularMes08;
        private bool? calcularMes09;
        private bool? calcularMes10;
        private bool? calcularMes11;
        private bool? calcularMes12;
        private bool? otrasRetribucionesSinRetencionTrabajador;
        /// <summary>
        /// Plain bool rather than an override: the override setters set it to true, and nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool condicionesEspeciales;
        private bool? reduccionesIrregularidadTrabajador;
        private bool? esDescuentoTrabajador;
        private bool? afectaIndemnizacionTrabajador;
        /// <summary>
        /// Builds the associated-concept collection and hooks the inherited NotifyCollectionChanged
        /// handler, so adding or removing associated concepts is reported through the base DTO.
        /// </summary>
        public ConceptoSalarialTrabajadorDto()
        {
            ConceptosAsociados = new ObservableCollection<ConceptoSalarialTrabajadorDto>();
            // The handler is attached only here; a collection assigned later through the public
            // ConceptosAsociados setter doesn't get this subscription.
            ConceptosAsociados.CollectionChanged += NotifyCollectionChanged;
        }

        /// <summary>
        /// Validation fails with the shown message while no master concept is selected.
        /// </summary>
        [ExplicitExpansion]
        [Required(ErrorMessage = "Debe seleccionar un código de concepto salarial")]
        public ConceptoSalarialDto ConceptoSalarialMaestro
        {
            get { return conceptoSalarialMaestro; }
            set
            {
                // object.Equals defers to the value's own Equals, so assigning an equal instance
                // raises no notifications and leaves the stored reference unchanged.
                if (Equals(value, conceptoSalarialMaestro)) return;
                conceptoSalarialMaestro = value;
                NotifyOfPropertyChange("ConceptoSalarialMaestro");
                // These resolved flags read ConceptoSalarialMaestro whenever the worker override
                // is null, so a new master can change their values; only the seven listed here are
                // re-announced, so a resolved property that must refresh on a master change needs
                // its own line in this list.
                NotifyOfPropertyChange(() => HorasExtraEstructuralesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => ContigenciasComunesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => HorasExtraNormalesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => TributaIRPFTrabajadorOrCentro);
                NotifyOfPropertyChange(() => ContingenciasProfesionalesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => AfectaAsuntosPropiosTrabajadorOrCentro);
                NotifyOfPropertyChange(() => AfectaDiasVacacionesTrabajadorOrCentro);

                // Code and description are read from the master, so they change with it.
                NotifyOfPropertyChange(() => CodigoConceptoSalarial);
                NotifyOfPropertyChange(() => DescripcionConceptoSalarial);           
            }
        }
        /// <summary>
        /// Empty string when there is no master; otherwise the master's Codigo converted with
        /// ToString.
        /// </summary>
        public string CodigoConceptoSalarial { get { return ConceptoSalarialMaestro == null ? string.Empty : ConceptoSalarialMaestro.Codigo.ToString(); } }
        /// <summary>
        /// Empty string when there is no master, otherwise the master's description as stored.
        /// </summary>
        public string DescripcionConceptoSalarial { get { return ConceptoSalarialMaestro == null ? string.Empty : ConceptoSalarialMaestro.Descripcion; } }
        /// <summary>
        /// Validation requires 1 to 5 characters here; the centre code allows 1 to 3 and the
        /// agreement code 1 to 6.
        /// </summary>
        [IsRequired]
        [StringLength(5, MinimumLength = 1)]
        public string CodigoEmpresa
        {
            get { return codigoEmpresa; }
            set
            {
                // This setter has no equality check, so it stores and notifies on every
                // assignment, even of the same value.
                codigoEmpresa = value;
                NotifyOfPropertyChange(()=>CodigoEmpresa);
            }
        }
        [IsRequired]
        [StringLength(3, MinimumLength = 1)]
        public string CodigoCentro
        {
            get { return codigoCentro; }
            set
            {
                if (value == codigoCentro) return;
                codigoCentro = value;
                NotifyOfPropertyChange(() => CodigoCentro); 
            }
        }
        [StringLength(6,MinimumLength = 1)]
        [IsRequired]
        public string CodigoConvenio
        {
            get { return codigoConvenio; }
            set
            {
                if (value == codigoConvenio) return;
                codigoConvenio = value;
                NotifyOfPropertyChange(()=>CodigoConvenio);
            }
        }

        /// <summary>
        /// Calculation key; IsFormula and ConceptosSalarialesAsociadosEnabled both read it, so both
        /// are re-announced whenever it changes.
        /// </summary>
        public ClaveCalculoConceptoSalarial? ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                if (value == claveCalculo) return;
                claveCalculo = value;
                NotifyOfPropertyChange("ClaveCalculo");
                NotifyOfPropertyChange(()=>ConceptosSalarialesAsociadosEnabled);
                NotifyOfPropertyChange(() => IsFormula);
            }
        }

        /// <summary>
        /// Setting Importe directly raises only the "Importe" notification; ImporteNullable isn't
        /// announced from here.
        /// </summary>
        public decimal Importe
        {
            get { return importe; }
            set
            {
                if (value == importe) return;
                importe = value;
                NotifyOfPropertyChange("Importe");
            }
        }

        /// <summary>
        /// Nullable view of Importe: the getter never returns null, and assigning null stores 0, so
        /// a cleared input reads back as 0.
        /// </summary>
        public decimal? ImporteNullable
        {
            get
            {
                return Importe;
            }
            set
            {
                if (value == null)
                    Importe = 0;
                else
                {
                    Importe = value.Value;
                }

                // Raised on every assignment, even when Importe didn't change, because this setter
                // has no equality check of its own.
                NotifyOfPropertyChange("ImporteNullable");
            }
        }

        public decimal? ImporteReducido
        {
            get
            {
                return importeReducido;
            }
            set
            {
                if (value == importeReducido) return;
                importeReducido = value;
                NotifyOfPropertyChange("ImporteReducido");
            }
        }

        /// <summary>
        /// Any value here, whatever it is, enables associated concepts, so
        /// ConceptosSalarialesAsociadosEnabled is re-announced on every change, including a change
        /// to or from null.
        /// </summary>
        public BrutoNetoTrabajador? BrutoNetoTrabajador
        {
            get { return brutoNetoTrabajador; }
            set
            {
                if (value == brutoNetoTrabajador) return;
                brutoNetoTrabajador = value;
                NotifyOfPropertyChange("BrutoNetoTrabajador");
                NotifyOfPropertyChange(() => ConceptosSalarialesAsociadosEnabled);
            }
        }

        /// <summary>
        /// The formula is required only while IsFormula is true, that is while ClaveCalculo equals
        /// Formula; the error text comes from the FormulaRequired resource.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFormula", true, ErrorMessageResourceName = "FormulaRequired")]
        public FormulaDto Formula
        {
            get { return formula; }
            set
            {
                if (value == formula) return;
                formula = value;
                NotifyOfPropertyChange("Formula");
            }
        }

        /// <summary>
        /// False when ClaveCalculo is null or holds any other key.
        /// </summary>
        public bool IsFormula { get { return ClaveCalculo.HasValue && ClaveCalculo.Value ==
            ClaveCalculoConceptoSalarial.Formula; } }

        public bool CondicionesEspeciales
        {
            get { return condicionesEspeciales; }
            set
            {
                if (value == condicionesEspeciales) return;
                condicionesEspeciales = value;
                NotifyOfPropertyChange("CondicionesEspeciales");
            }
        }

        /// <summary>
        /// True unless all twelve resolved months are on. Example: all twelve resolve true, giving
        /// false; month 8 resolves false, giving true; with no master and no overrides every month
        /// resolves false, so it is true.
        /// </summary>
        public bool ConceptoPeriodico
        {
            get
            {
                // The form !(m1 && … && m11) || !m12 equals !(m1 && … && m12) by De Morgan's law,
                // so month 12 counts exactly like the others.
                return !(CalcularMes01TrabajadorOrCentro &&
                         CalcularMes02TrabajadorOrCentro &&
                         CalcularMes03TrabajadorOrCentro &&
                         CalcularMes04TrabajadorOrCentro &&
                         CalcularMes05TrabajadorOrCentro &&
                         CalcularMes06TrabajadorOrCentro &&
                         CalcularMes07TrabajadorOrCentro &&
                         CalcularMes08TrabajadorOrCentro &&
                         CalcularMes09TrabajadorOrCentro &&
                         CalcularMes10TrabajadorOrCentro &&
                         CalcularMes11TrabajadorOrCentro) ||
                         !CalcularMes12TrabajadorOrCentro;
            }
        }

        /// <summary>
        /// Associated concepts of the same type; AggregatesHasChanges looks through them for
        /// pending changes.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<ConceptoSalarialTrabajadorDto> ConceptosAsociados { get; set ; }
        /// <summary>
        /// Plain list with no change notifications; nothing in this class fills or reads it.
        /// </summary>
        public IList<ConceptoSalarialTrabajadorDto> Parents { get; set; }

        /// <summary>
        /// True when the key is ConceptoIRPF or ConceptoQuePervive, or when BrutoNetoTrabajador
        /// holds any value.
        /// </summary>
        public bool ConceptosSalarialesAsociadosEnabled
        {
            get
            {
                // A null key is replaced by the enum's zero value before the lookup, so the result
                // for a null key depends on whether zero is one of the two listed keys.
                return new[] { ClaveCalculoConceptoSalarial.ConceptoIRPF, ClaveCalculoConceptoSalarial.ConceptoQuePervive }.Contains(
                    ClaveCalculo ?? 0) || BrutoNetoTrabajador.HasValue;
            }
        }

        /// <summary>
        /// Besides marking conditions, its resolved value is read by the
        /// TributaIRPFEnEspecieTrabajador setter; changing this flag doesn't re-run that setter's
        /// check.
        /// </summary>
        public bool? PagoEnEspecieTrabajador
        {
            get { return pagoEnEspecieTrabajador; }
            set
            {
                // The guard returns before CondicionesEspeciales is touched, so re-assigning the
                // same value leaves that flag as it was; the same holds for every override setter
                // below.
                if (value == pagoEnEspecieTrabajador) return;
                pagoEnEspecieTrabajador = value;
                NotifyOfPropertyChange("PagoEnEspecieTrabajador");
                // Set after the notification; any change counts as a special condition, including
                // a change back to null.
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Only the override itself is announced here; its resolved counterpart is re-announced
        /// from the ConceptoSalarialMaestro setter, not from this one.
        /// </summary>
        public bool? HorasExtraEstructuralesTrabajador
        {
            get { return horasExtraEstructuralesTrabajador; }
            set
            {
                if (value == horasExtraEstructuralesTrabajador) return;
                horasExtraEstructuralesTrabajador = value;
                NotifyOfPropertyChange("HorasExtraEstructuralesTrabajador");
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// ConceptoInformativoTrabajador and UnmarkContingencias also set this to false through
        /// this setter, so those paths raise its notification and mark CondicionesEspeciales too.
        /// </summary>
        public bool? ContingenciasComunesTrabajador
        {
            get { return contingenciasComunesTrabajador; }
            set
            {
                if (value == contingenciasComunesTrabajador) return;
                contingenciasComunesTrabajador = value;
                NotifyOfPropertyChange("ContingenciasComunesTrabajador");
                CondicionesEspeciales = true;
            }
        }

        public bool? HorasExtraNormalesTrabajador
        {
            get { return horasExtraNormalesTrabajador; }
            set
            {
                if (value == horasExtraNormalesTrabajador) return;
                horasExtraNormalesTrabajador = value;
                NotifyOfPropertyChange("HorasExtraNormalesTrabajador");
                CondicionesEspeciales = true;
            }
        }

        public bool? EsDescuentoTrabajador
        {
            get { return esDescuentoTrabajador; }
            set
            {
                if (value == esDescuentoTrabajador) return;
                esDescuentoTrabajador = value;
                NotifyOfPropertyChange("EsDescuentoTrabajador");
                CondicionesEspeciales = true;
            }
        }

        public bool? AfectaIndemnizacionTrabajador
        {
            get { return afectaIndemnizacionTrabajador; }
            set
            {
                if (value == afectaIndemnizacionTrabajador) return;
                afectaIndemnizacionTrabajador = value;
                NotifyOfPropertyChange("AfectaIndemnizacionTrabajador");
                CondicionesEspeciales = true;
            }
        }
        /// <summary>
        /// ConceptoInformativoTrabajador and UnmarkContingencias set this to false through this
        /// setter, while the en-especie setter writes its field directly to true and notifies by
        /// hand.
        /// </summary>
        public bool? TributaIRPFTrabajador
        {
            get { return tributaIrpfTrabajador; }
            set
            {
                if (value == tributaIrpfTrabajador) return;
                tributaIrpfTrabajador = value;
                NotifyOfPropertyChange("TributaIRPFTrabajador");
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Forced to false by the same two paths as ContingenciasComunesTrabajador.
        /// </summary>
        public bool? ContingenciasProfesionalesTrabajador
        {
            get { return contingenciasProfesionalesTrabajador; }
            set
            {
                if (value == contingenciasProfesionalesTrabajador) return;
                contingenciasProfesionalesTrabajador = value;
                NotifyOfPropertyChange("ContingenciasProfesionalesTrabajador");
                CondicionesEspeciales = true;
            }
        }

        public bool? AfectaAsuntosPropiosTrabajador
        {
            get { return afectaAsuntosPropiosTrabajador; }
            set
            {
                if (value == afectaAsuntosPropiosTrabajador) return;
                afectaAsuntosPropiosTrabajador = value;
                NotifyOfPropertyChange("AfectaAsuntosPropiosTrabajador");
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Unlike the overrides above it, this setter also re-announces its resolved counterpart.
        /// </summary>
        public bool? AfectaDiasVacacionesTrabajador
        {
            get { return afectaDiasVacacionesTrabajador; }
            set
            {
                if (value == afectaDiasVacacionesTrabajador) return;
                afectaDiasVacacionesTrabajador = value;
                NotifyOfPropertyChange("AfectaDiasVacacionesTrabajador");
                NotifyOfPropertyChange(()=>AfectaDiasVacacionesTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// After storing the override, checks whether the resolved en-especie tax flag and the
        /// resolved payment-in-kind flag are both on, and if so moves the tax mark from en-especie
        /// to ordinary IRPF.
        /// </summary>
        public bool? TributaIRPFEnEspecieTrabajador
        {
            get { return tributaIrpfEnEspecieTrabajador; }
            set
            {
                if (value == tributaIrpfEnEspecieTrabajador) return;
                tributaIrpfEnEspecieTrabajador = value;
                NotifyOfPropertyChange("TributaIRPFEnEspecieTrabajador");
                NotifyOfPropertyChange(() => TributaIRPFEnEspecieTrabajadorOrCentro); 
                CondicionesEspeciales = true;
                // Both resolved flags on is not kept. Example: with PagoEnEspecieTrabajador true,
                // or null with the master's PagoEnEspecie true, setting this override to true ends
                // with it false and TributaIRPFTrabajador true.
                if (TributaIRPFEnEspecieTrabajadorOrCentro && PagoEnEspecieTrabajadorOrCentro)
                {
                    // The fields are written directly, bypassing the setters, so no equality
                    // guard, re-entry into this setter or extra CondicionesEspeciales mark
                    // happens; the two notifications below take the setters' place.
                    tributaIrpfEnEspecieTrabajador = false;
                    tributaIrpfTrabajador = true;
                    NotifyOfPropertyChange(() => TributaIRPFEnEspecieTrabajador);
                    NotifyOfPropertyChange(() => TributaIRPFTrabajador); 
                }
            }
        }

        /// <summary>
        /// Same override pattern; it also re-announces CalculoSegundoReciboTrabajadorOrCentro.
        /// </summary>
        public bool? CalculoSegundoReciboTrabajador
        {
            get { return calculoSegundoReciboTrabajador; }
            set
            {
                if (value == calculoSegundoReciboTrabajador) return;
                calculoSegundoReciboTrabajador = value;
                NotifyOfPropertyChange(()=>CalculoSegundoReciboTrabajador);
                NotifyOfPropertyChange(()=>CalculoSegundoReciboTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        public bool? EspeciesLiquidasTrabajador
        {
            get { return especiesLiquidasTrabajador; }
            set
            {
                if (value == especiesLiquidasTrabajador) return;
                especiesLiquidasTrabajador = value;
                NotifyOfPropertyChange(()=>EspeciesLiquidasTrabajador);
                NotifyOfPropertyChange(()=>EspeciesLiquidasTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Follows the same override rule despite lacking the Trabajador suffix; its resolved
        /// counterpart is AportacionesEmpresaFondosPensionesTrabajadorOrCentro.
        /// </summary>
        public bool? AportacionesEmpresaFondosPensiones
        {
            get { return aportacionesEmpresaFondosPensiones; }
            set
            {
                if (value == aportacionesEmpresaFondosPensiones) return;
                aportacionesEmpresaFondosPensiones = value;
                NotifyOfPropertyChange(()=>AportacionesEmpresaFondosPensiones);
                NotifyOfPropertyChange(()=>AportacionesEmpresaFondosPensionesTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// The four allowance overrides exclude each other: setting any one of them to true sets
        /// the other three to false through their setters.
        /// </summary>
        public bool? Dietas
        {
            get { return dietas; }
            set
            {
                if (value == dietas) return;
                dietas = value;

                // Trace for Dietas = true: the three others receive false, their setters store it
                // and raise their own notifications and marks, and because they only cascade on
                // true, nothing calls back into this setter.
                if (dietas != null && dietas.Value)
                {
                    // An explicit false, not null, so these three resolve to false whatever the
                    // master concept says.
                    DietaSinPernoctacionEspanya = false;
                    DietaPernoctacionExtranjero = false;
                    DietaSinPernoctacionExtranjero = false;
                }
                // The field is already updated before the cascade runs, so any handler reacting to
                // the cascade's notifications reads the new Dietas value.
                NotifyOfPropertyChange("Dietas");
                NotifyOfPropertyChange(()=>DietasTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Same exclusion as Dietas, seen from this allowance kind.
        /// </summary>
        public bool? DietaSinPernoctacionEspanya
        {
            get { return dietaSinPernoctacionEspanya; }
            set
            {
                if (value == dietaSinPernoctacionEspanya) return;
                dietaSinPernoctacionEspanya = value;
                if (dietaSinPernoctacionEspanya != null && dietaSinPernoctacionEspanya.Value)
                {
                    // Setting Dietas to false can't cascade back here, because Dietas only clears
                    // the others when set to true.
                    Dietas = false;
                    DietaPernoctacionExtranjero = false;
                    DietaSinPernoctacionExtranjero = false;
                }
                NotifyOfPropertyChange("DietaSinPernoctacionEspanya");
                NotifyOfPropertyChange(()=>DietaSinPernoctacionEspanyaTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Same exclusion as Dietas, seen from this allowance kind.
        /// </summary>
        public bool? DietaPernoctacionExtranjero
        {
            get { return dietaPernoctacionExtranjero; }
            set
            {
                if (value == dietaPernoctacionExtranjero) return;
                dietaPernoctacionExtranjero = value;

                if (dietaPernoctacionExtranjero != null && dietaPernoctacionExtranjero.Value)
                {
                    Dietas = false;
                    DietaSinPernoctacionEspanya = false;
                    DietaSinPernoctacionExtranjero = false;
                }
                NotifyOfPropertyChange(()=>DietaPernoctacionExtranjero);
                NotifyOfPropertyChange(()=>DietaPernoctacionExtranjeroTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Same exclusion as Dietas, seen from this allowance kind.
        /// </summary>
        public bool? DietaSinPernoctacionExtranjero
        {
            get { return dietaSinPernoctacionExtranjero; }
            set
            {
                if (value == dietaSinPernoctacionExtranjero) return;
                dietaSinPernoctacionExtranjero = value;
                if (dietaSinPernoctacionExtranjero != null && dietaSinPernoctacionExtranjero.Value)
                {
                    Dietas = false;
                    DietaSinPernoctacionEspanya = false;
                    DietaPernoctacionExtranjero = false;
                }
                NotifyOfPropertyChange(() => DietaSinPernoctacionExtranjero);
                NotifyOfPropertyChange(()=>DietaSinPernoctacionExtranjeroTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// An informative concept can't count for contributions or tax: setting this to true forces
        /// both contribution overrides and TributaIRPFTrabajador to false, while setting it to
        /// false or null leaves them as they are.
        /// </summary>
        public bool? ConceptoInformativoTrabajador
        {
            get { return conceptoInformativoTrabajador; }
            set
            {
                if (value == conceptoInformativoTrabajador) return;
                conceptoInformativoTrabajador = value;
                NotifyOfPropertyChange(()=>ConceptoInformativoTrabajador);
                NotifyOfPropertyChange(()=>ConceptoInformativoTrabajadorOrCentro);

                // These run after the notifications for this override, so a listener sees
                // ConceptoInformativoTrabajador already true when the three forced changes arrive.
                if (conceptoInformativoTrabajador != null && conceptoInformativoTrabajador.Value)
                {
                    ContingenciasComunesTrabajador = false;
                    ContingenciasProfesionalesTrabajador = false;
                    TributaIRPFTrabajador = false;
                }
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Same override pattern; it also re-announces VariableIRPFTrabajadorOrCentro.
        /// </summary>
        public bool? VariableIRPFTrabajador
        {
            get { return variableIrpfTrabajador; }
            set
            {
                if (value == variableIrpfTrabajador) return;
                variableIrpfTrabajador = value;
                NotifyOfPropertyChange(()=>VariableIRPFTrabajador);
                NotifyOfPropertyChange(()=>VariableIRPFTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Same override pattern; it also re-announces ExcluidoReduccionSalarialTrabajadorOrCentro.
        /// </summary>
        public bool? ExcluidoReduccionSalarialTrabajador
        {
            get { return excluidoReduccionSalarialTrabajador; }
            set
            {
                if (value == excluidoReduccionSalarialTrabajador) return;
                excluidoReduccionSalarialTrabajador = value;
                NotifyOfPropertyChange(()=>ExcluidoReduccionSalarialTrabajador);
                NotifyOfPropertyChange(()=>ExcluidoReduccionSalarialTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// Same override pattern; its resolved counterpart uses a different fallback on the master,
        /// shown further down.
        /// </summary>
        public bool? OtrasRetribucionesSinRetencionTrabajador
        {
            get { return otrasRetribucionesSinRetencionTrabajador; }
            set
            {
                if (value == otrasRetribucionesSinRetencionTrabajador) return;
                otrasRetribucionesSinRetencionTrabajador = value;
                NotifyOfPropertyChange(() => OtrasRetribucionesSinRetencionTrabajador);
                NotifyOfPropertyChange(()=>OtrasRetribucionesSinRetencionTrabajadorOrCentro);
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// The twelve month overrides share this shape and announce only themselves; neither their
        /// resolved counterparts nor ConceptoPeriodico are re-announced from here.
        /// </summary>
        public bool? CalcularMes01
        {
            get { return calcularMes01; }
            set
            {
                if (value == calcularMes01) return;
                calcularMes01 = value;
                NotifyOfPropertyChange("CalcularMes01");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes02
        {
            get { return calcularMes02; }
            set
            {
                if (value == calcularMes02) return;
                calcularMes02 = value;
                NotifyOfPropertyChange("CalcularMes02");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes03
        {
            get { return calcularMes03; }
            set
            {
                if (value == calcularMes03) return;
                calcularMes03 = value;
                NotifyOfPropertyChange("CalcularMes03");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes04
        {
            get { return calcularMes04; }
            set
            {
                if (value == calcularMes04) return;
                calcularMes04 = value;
                NotifyOfPropertyChange("CalcularMes04");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes05
        {
            get { return calcularMes05; }
            set
            {
                if (value == calcularMes05) return;
                calcularMes05 = value;
                NotifyOfPropertyChange("CalcularMes05");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes06
        {
            get { return calcularMes06; }
            set
            {
                if (value == calcularMes06) return;
                calcularMes06 = value;
                NotifyOfPropertyChange("CalcularMes06");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes07
        {
            get { return calcularMes07; }
            set
            {
                if (value == calcularMes07) return;
                calcularMes07 = value;
                NotifyOfPropertyChange("CalcularMes07");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes08
        {
            get { return calcularMes08; }
            set
            {
                if (value == calcularMes08) return;
                calcularMes08 = value;
                NotifyOfPropertyChange("CalcularMes08");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes09
        {
            get { return calcularMes09; }
            set
            {
                if (value == calcularMes09) return;
                calcularMes09 = value;
                NotifyOfPropertyChange("CalcularMes09");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes10
        {
            get { return calcularMes10; }
            set
            {
                if (value == calcularMes10) return;
                calcularMes10 = value;
                NotifyOfPropertyChange("CalcularMes10");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes11
        {
            get { return calcularMes11; }
            set
            {
                if (value == calcularMes11) return;
                calcularMes11 = value;
                NotifyOfPropertyChange("CalcularMes11");
                CondicionesEspeciales = true;
            }
        }

        public bool? CalcularMes12
        {
            get { return calcularMes12; }
            set
            {
                if (value == calcularMes12) return;
                calcularMes12 = value;
                NotifyOfPropertyChange("CalcularMes12");
                CondicionesEspeciales = true;
            }
        }

        /// <summary>
        /// The only flag override in this class that doesn't set CondicionesEspeciales; it
        /// announces its resolved counterpart by name string.
        /// </summary>
        public bool? ReduccionesIrregularidadTrabajador
        {
            get { return reduccionesIrregularidadTrabajador; }
            set
            {
                if (value == reduccionesIrregularidadTrabajador) return;
                reduccionesIrregularidadTrabajador = value;
                NotifyOfPropertyChange("ReduccionesIrregularidadTrabajador");
                NotifyOfPropertyChange("ReduccionesIrregularidadTrabajadorOrCentro");
            }
        }

        /// <summary>
        /// Resolution order shared by every *TrabajadorOrCentro getter: the worker override if it
        /// has a value, else false without a master, else the master's flag with null read as
        /// false. Example: override null and master PagoEnEspecie true gives true; override false
        /// gives false whatever the master holds.
        /// </summary>
        public bool PagoEnEspecieTrabajadorOrCentro
        {
            get
            {
                if (PagoEnEspecieTrabajador.HasValue)
                {
                    return PagoEnEspecieTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.PagoEnEspecie ?? false;
            }
        }

        public bool HorasExtraEstructuralesTrabajadorOrCentro
        {
            get
            {
                if (HorasExtraEstructuralesTrabajador.HasValue)
                {
                    return HorasExtraEstructuralesTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.HorasExtraEstructurales ?? false;
            }
        }

        /// <summary>
        /// Spelled Contigencias, like the master's ContigenciasComunes; bindings must use this
        /// exact name.
        /// </summary>
        public bool ContigenciasComunesTrabajadorOrCentro
        {
            get
            {
                if (ContingenciasComunesTrabajador.HasValue)
                {
                    return ContingenciasComunesTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.ContigenciasComunes ?? false;
            }
        }

        public bool HorasExtraNormalesTrabajadorOrCentro
        {
            get
            {
                if (HorasExtraNormalesTrabajador.HasValue)
                {
                    return HorasExtraNormalesTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.HorasExtraNormales ?? false;
            }
        }

        public bool TributaIRPFTrabajadorOrCentro
        {
            get
            {
                if (TributaIRPFTrabajador.HasValue)
                {
                    // Reads the backing field in the value branch; it holds the same value the
                    // property just checked.
                    return tributaIrpfTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.TributaIRPF ?? false;
            }
        }

        public bool ContingenciasProfesionalesTrabajadorOrCentro
        {
            get
            {
                if (ContingenciasProfesionalesTrabajador.HasValue)
                {
                    return ContingenciasProfesionalesTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.ContingenciasProfesionales ?? false;
            }
        }

        public bool AfectaAsuntosPropiosTrabajadorOrCentro
        {
            get
            {
                if (AfectaAsuntosPropiosTrabajador.HasValue)
                {
                    return AfectaAsuntosPropiosTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.AfectaAsuntosPropios ?? false;
            }
        }

        public bool AfectaDiasVacacionesTrabajadorOrCentro
        {
            get
            {
                if (AfectaDiasVacacionesTrabajador.HasValue)
                {
                    return AfectaDiasVacacionesTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.AfectaDiasVacaciones ?? false;
            }
        }

        /// <summary>
        /// Marked Obsolete, yet the TributaIRPFEnEspecieTrabajador setter still reads it to decide
        /// its correction.
        /// </summary>
        [Obsolete]
        public bool TributaIRPFEnEspecieTrabajadorOrCentro
        {
            get
            {
                if (TributaIRPFEnEspecieTrabajador.HasValue)
                {
                    return TributaIRPFEnEspecieTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.TributaIRPFEnEspecie ?? false;
            }
        }

        public bool CalculoSegundoReciboTrabajadorOrCentro
        {
            get
            {
                if (CalculoSegundoReciboTrabajador.HasValue)
                {
                    return CalculoSegundoReciboTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalculoSegundoRecibo ?? false;
            }
        }

        public bool EspeciesLiquidasTrabajadorOrCentro
        {
            get
            {
                if (EspeciesLiquidasTrabajador.HasValue)
                {
                    return EspeciesLiquidasTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.EspeciesLiquidas ?? false;
            }
        }

        public bool AportacionesEmpresaFondosPensionesTrabajadorOrCentro
        {
            get
            {
                if (AportacionesEmpresaFondosPensiones.HasValue)
                {
                    return AportacionesEmpresaFondosPensiones.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.AportacionesEmpresaFondosPensiones ?? false;
            }
        }

        /// <summary>
        /// The master's property is spelled with ñ, while the worker override uses "ny".
        /// </summary>
        public bool DietaSinPernoctacionEspanyaTrabajadorOrCentro
        {
            get
            {
                if (DietaSinPernoctacionEspanya.HasValue)
                {
                    return DietaSinPernoctacionEspanya.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.DietaSinPernoctacionEspaña ?? false;
            }
        }

        public bool DietaPernoctacionExtranjeroTrabajadorOrCentro
        {
            get
            {
                if (DietaPernoctacionExtranjero.HasValue)
                {
                    return DietaPernoctacionExtranjero.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.DietaPernoctacionExtranjero ?? false;
            }
        }

        public bool DietaSinPernoctacionExtranjeroTrabajadorOrCentro
        {
            get
            {
                if (DietaSinPernoctacionExtranjero.HasValue)
                {
                    return DietaSinPernoctacionExtranjero.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.DietaSinPernoctacionExtranjero ?? false;
            }
        }

        public bool ConceptoInformativoTrabajadorOrCentro
        {
            get
            {
                if (ConceptoInformativoTrabajador.HasValue)
                {
                    return ConceptoInformativoTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.ConceptoInformativo ?? false;
            }
        }

        public bool VariableIRPFTrabajadorOrCentro
        {
            get
            {
                if (VariableIRPFTrabajador.HasValue)
                {
                    return VariableIRPFTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.VariableIRPF ?? false;
            }
        }

        public bool ExcluidoReduccionSalarialTrabajadorOrCentro
        {
            get
            {
                if (ExcluidoReduccionSalarialTrabajador.HasValue)
                {
                    return ExcluidoReduccionSalarialTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.ExcluidoReduccionSalarial ?? false;
            }
        }

        /// <summary>
        /// Falls back differently from the others: without an override it is true when the master's
        /// OtrasRetribucionesClaveL is set at all and false when that is null.
        /// </summary>
        public bool OtrasRetribucionesSinRetencionTrabajadorOrCentro
        {
            get
            {
                if (OtrasRetribucionesSinRetencionTrabajador.HasValue)
                {
                    return OtrasRetribucionesSinRetencionTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.OtrasRetribucionesClaveL != null;
            }
        }

        /// <summary>
        /// Without an override, the Dietas flag falls back on the master's DietaPernoctacionEspaña
        /// flag.
        /// </summary>
        public bool DietasTrabajadorOrCentro
        {
            get
            {
                if (Dietas.HasValue)
                {
                    return Dietas.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.DietaPernoctacionEspaña ?? false;
            }
        }

        public bool ReduccionesIrregularidadTrabajadorOrCentro
        {
            get
            {
                if (ReduccionesIrregularidadTrabajador.HasValue)
                {
                    return ReduccionesIrregularidadTrabajador.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.ReduccionesIrregularidad ?? false;
            }
        }

        /// <summary>
        /// The twelve month getters feed ConceptoPeriodico; with no master and no override a month
        /// resolves false.
        /// </summary>
        public bool CalcularMes01TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes01.HasValue)
                {
                    return CalcularMes01.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes01 ?? false;
            }
        }

        public bool CalcularMes02TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes02.HasValue)
                {
                    return CalcularMes02.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes02 ?? false;
            }
        }

        public bool CalcularMes03TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes03.HasValue)
                {
                    return CalcularMes03.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes03 ?? false;
            }
        }

        public bool CalcularMes04TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes04.HasValue)
                {
                    return CalcularMes04.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes04 ?? false;
            }
        }

        public bool CalcularMes05TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes05.HasValue)
                {
                    return CalcularMes05.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes05 ?? false;
            }
        }

        public bool CalcularMes06TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes06.HasValue)
                {
                    return CalcularMes06.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes06 ?? false;
            }
        }

        public bool CalcularMes07TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes07.HasValue)
                {
                    return CalcularMes07.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes07 ?? false;
            }
        }

        public bool CalcularMes08TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes08.HasValue)
                {
                    return CalcularMes08.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes08 ?? false;
            }
        }

        public bool CalcularMes09TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes09.HasValue)
                {
                    return CalcularMes09.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes09 ?? false;
            }
        }

        public bool CalcularMes10TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes10.HasValue)
                {
                    return CalcularMes10.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes10 ?? false;
            }
        }

        public bool CalcularMes11TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes11.HasValue)
                {
                    return CalcularMes11.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes11 ?? false;
            }
        }

        public bool CalcularMes12TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes12.HasValue)
                {
                    return CalcularMes12.Value;
                }
                if (ConceptoSalarialMaestro == null)
                {
                    return false;
                }
                return ConceptoSalarialMaestro.CalcularMes12 ?? false;
            }
        }

        /// <summary>
        /// Shows the master concept's text when one is selected, so lists display the concept
        /// rather than the DTO type; otherwise falls back to the base representation.
        /// </summary>
        public override string ToString()
        {
            if (ConceptoSalarialMaestro != null)
            {
                return ConceptoSalarialMaestro.ToString();
            }
            return base.ToString();
        }
        
        /// <summary>
        /// True when any associated concept reports HasChangesWithAggregates; false for a null or
        /// empty collection.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get { return ConceptosAsociados != null && ConceptosAsociados.Any(x=>x.HasChangesWithAggregates); }
        }

        /// <summary>
        /// Switches off both contribution overrides and the IRPF override and informs the user,
        /// unless all three are already explicitly false.
        /// </summary>
        public void UnmarkContingencias()
        {
            // The update is skipped only when all three overrides are explicitly false. Example:
            // common false, professional false, IRPF null: the left part is false but IRPF null
            // makes the right part true, so the update runs and the message appears.
            var updateNeeded = !((ContingenciasComunesTrabajador != null && !ContingenciasComunesTrabajador.Value)
                               && (ContingenciasProfesionalesTrabajador != null && !ContingenciasProfesionalesTrabajador.Value))
                               || (TributaIRPFTrabajador == null || TributaIRPFTrabajador.Value);

            if (!updateNeeded)
                return;

            // Written through the setters so each raises its notification and marks
            // CondicionesEspeciales.
            ContingenciasComunesTrabajador = false;
            ContingenciasProfesionalesTrabajador = false;
            TributaIRPFTrabajador = false;
            // Title and message text come from translated resources; the concept's code and
            // description are passed as the format arguments, in that order, and are empty strings
            // without a master.
            var title = ResourceProviderFactory.TranslateLabel("MantenimientoConceptosSalariales");
            var message = string.Format(ResourceProviderFactory.TranslateLabel("DietaPernoctacionMensaje"), CodigoConceptoSalarial, DescripcionConceptoSalarial);
            // Shown only when the three overrides actually changed, since the early return above
            // skips it otherwise.
            DisplayMessagesHelper.ShowMessageBox(title, message);
        }

        /// <summary>
        /// Mileage override of the worker (null follows the centre); like the other overrides it marks
        /// the concept as having special conditions.
        /// </summary>
        private bool? kilometraje;

        /// <summary>
        /// Has no *TrabajadorOrCentro counterpart in this class, so a null value isn't resolved
        /// against the master here.
        /// </summary>
        public bool? Kilometraje
        {
            get { return kilometraje; }
            set
            {
                if (value == kilometraje) return;
                kilometraje = value;
                NotifyOfPropertyChange("Kilometraje");
                CondicionesEspeciales = true;
            }
        }
    }
}
