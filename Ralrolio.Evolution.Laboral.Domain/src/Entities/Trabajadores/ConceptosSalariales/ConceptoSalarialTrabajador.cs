/*
 * Models one salary concept assigned to a worker. It links to the master ConceptoSalarial and adds
 * worker-level nullable overrides, entered and reduced amounts, a calculation key, a formula and
 * child concepts. Each ...OrCentro property resolves one flag: it uses the worker override when
 * that has a value and falls back to the master's otherwise. So most of them need
 * ConceptoSalarialMaestro set first, which WithConceptoSalarial or CopiarCaracteristicas do.
 * Part-time reduction keeps state: AplicarReduccionTParcial writes ImporteReducido and sets a
 * private marker, and only after that does Importe return the reduced value. CopiarCaracteristicas
 * moves the master and overrides between instances, and Clone is built on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales
{
    public class ConceptoSalarialTrabajador : Entity
    {
        #region Propiedades

        [Clonable]
        [DomainSignature]
        public virtual ConceptoSalarial ConceptoSalarialMaestro { get; set; }

        /// <summary>
        /// The master salary concept the worker's concept applies, and its id.
        /// </summary>
        public ConceptoSalarial ConceptoSalarial
        {
            // Returns the same reference as ConceptoSalarialMaestro and nothing else. It is
            // read-only, so assignments go through the virtual property or WithConceptoSalarial.
            get { return ConceptoSalarialMaestro; }
        }

        public string Codigo
        {
            // Null when no master is linked. Otherwise it is the master's numeric Codigo as text,
            // so 113 becomes "113".
            get { return ConceptoSalarialMaestro != null ? ConceptoSalarialMaestro.Codigo.ToString() : null; }
        }

        public int? IdConceptoSalarial
        {
            // Casting null to int? gives both branches of the conditional one type. Without a
            // master the id is null rather than 0.
            get { return ConceptoSalarialMaestro != null ? ConceptoSalarialMaestro.Id : (int?)null; }
        }

        [Clonable]
        [DomainSignature]
        public ClaveCalculoConceptoSalarial? ClaveCalculo { get; set; }

        /// <summary>
        /// Importe que introduce el usuario para cada concpeto
        /// </summary>
        public decimal ImporteInformado { get; set; }

        /// <summary>
        /// Importe del concepto salarial para cuando se reducen los salarios en las T.Parciales
        /// </summary>
        public decimal? ImporteReducido { get; set; }

        /// <summary>
        /// Codes of the company, centre and agreement the item was set up under.
        /// </summary>
        public string CodigoEmpresa { get; set; }
        public string CodigoCentro { get; set; }
        public string CodigoConvenio { get; set; }

        public BrutoNetoTrabajador? BrutoNetoTrabajador { get; set; }

        [Clonable]
        public virtual Formula Formula { get; set; }

        /// <summary>
        /// Indica si el concepto del trabajador tiene condiciones especiales
        /// </summary>
        public bool? CondicionesEspeciales { get; protected set; }

        public bool? ConceptoPeriodico { get; protected set; }
        /// <summary>
        /// Dietas can only be set from outside through SetDietas or CopiarCaracteristicas. It is
        /// the override that DietasConPernoctacionEnEspanyaTrabajadorOrCentro reads.
        /// </summary>
        public bool? Dietas { get; protected set; }
        /// <summary>
        /// These three and Kilometraje are plain nullable overrides: null defers to the master flag
        /// of the same name.
        /// </summary>
        public bool? DietaSinPernoctacionEspanya { get; set; }
        public bool? DietaPernoctacionExtranjero { get; set; }
        public bool? DietaSinPernoctacionExtranjero { get; set; }
        public bool? Kilometraje { get; set; }

        [Clonable]
        public virtual IList<ConceptoSalarialTrabajador> ConceptosAsociados { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null unless assigned, and
        /// AddConceptoAsociado does not touch it.
        /// </summary>
        public virtual IList<ConceptoSalarialTrabajador> Parents { get; set; }


        #endregion

        #region Constructores

        /// <summary>
        /// Only this assembly or subclasses can create instances, and Clone uses this constructor.
        /// Only ConceptosAsociados is initialised, so Parents starts null and ImporteInformado
        /// starts at 0.
        /// </summary>
        protected internal ConceptoSalarialTrabajador()
        {
            ConceptosAsociados = new List<ConceptoSalarialTrabajador>();
        }

        #endregion

        public bool HasClaveMensual
        {
            get
            {
                // A null key makes both HasClaveMensual and HasClaveDiaria false. The two lists
                // share no value, and a key such as Y is in neither list, so both are false for it
                // as well.
                if (ClaveCalculo == null) return false;

                return ClaveCalculo == ClaveCalculoConceptoSalarial.K || ClaveCalculo == ClaveCalculoConceptoSalarial.F ||
                       ClaveCalculo == ClaveCalculoConceptoSalarial.W;
            }
        }

        public bool HasClaveDiaria
        {
            get
            {
                if (ClaveCalculo == null) return false;

                return ClaveCalculo == ClaveCalculoConceptoSalarial.D || ClaveCalculo == ClaveCalculoConceptoSalarial.T
                       || ClaveCalculo == ClaveCalculoConceptoSalarial.B || ClaveCalculo == ClaveCalculoConceptoSalarial.V
                       || ClaveCalculo == ClaveCalculoConceptoSalarial.G || ClaveCalculo == ClaveCalculoConceptoSalarial.M
                       || ClaveCalculo == ClaveCalculoConceptoSalarial.Z;
            }
        }

        #region Propiedades calculadas

        /// <summary>
        /// Worker-level overrides of the master's flags. Null means "not overridden", so the
        /// ...OrCentro getters then read the master instead.
        /// </summary>
        public bool? PagoEnEspecieTrabajador { get; set; }
        public bool? HorasExtraEstructuralesTrabajador { get; set; }
        public bool? ContingenciasComunesTrabajador { get; set; }
        public bool? HorasExtraNormalesTrabajador { get; set; }
        public bool? TributaIRPFTrabajador { get; set; }
        public bool? ContingenciasProfesionalesTrabajador { get; set; }
        public bool? AfectaAsuntosPropiosTrabajador { get; set; }
        public bool? AfectaIndemnizacionTrabajador { get; set; }
        public bool? EsDescuentoTrabajador { get; set; }
        public bool? AfectaDiasVacacionesTrabajador { get; set; }
        public bool? TributaIRPFEnEspecieTrabajador { get; set; }
        public bool? CalculoSegundoReciboTrabajador { get; set; }
        public bool? EspeciesLiquidasTrabajador { get; set; }
        public bool? ConceptoInformativoTrabajador { get; set; }
        public bool? VariableIRPFTrabajador { get; set; }
        public bool? ExcluidoReduccionSalarialTrabajador { get; set; }
        public bool? OtrasRetribucionesSinRetencionTrabajador { get; set; }
        public bool? AportacionesEmpresaFondosPensiones { get; set; }

        /// <summary>
        /// Twelve per-month overrides, each read by the matching CalcularMesNNTrabajadorOrCentro
        /// getter.
        /// </summary>
        public bool? CalcularMes01 { get; set; }
        public bool? CalcularMes02 { get; set; }
        public bool? CalcularMes03 { get; set; }
        public bool? CalcularMes04 { get; set; }
        public bool? CalcularMes05 { get; set; }
        public bool? CalcularMes06 { get; set; }
        public bool? CalcularMes07 { get; set; }
        public bool? CalcularMes08 { get; set; }
        public bool? CalcularMes09 { get; set; }
        public bool? CalcularMes10 { get; set; }
        public bool? CalcularMes11 { get; set; }
        public bool? CalcularMes12 { get; set; }

        public bool? ReduccionesIrregularidadTrabajador { get; set; }

        #region Propiedades extensibilidad

        /// <summary>
        /// Every ...OrCentro property below follows the same rule: a worker value, true or false,
        /// wins, and otherwise the master flag is read with null counted as false. For example,
        /// worker null with master true gives true, and worker false with master true gives false.
        /// The master is dereferenced without a check, so a null ConceptoSalarialMaestro with a
        /// null override throws NullReferenceException.
        /// </summary>
        public bool ReduccionesIrregularidadTrabajadorOrCentro
        {
            get
            {
                if (ReduccionesIrregularidadTrabajador.HasValue)
                    return ReduccionesIrregularidadTrabajador.Value;
                return ConceptoSalarialMaestro.ReduccionesIrregularidad == true;
            }
        }

        /// <summary>
        /// First of twelve identical month getters. If CalcularMes01 is null and the master's
        /// CalcularMes01 is also null, the month resolves to false.
        /// </summary>
        public bool CalcularMes01TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes01.HasValue)
                    return CalcularMes01.Value;
                return ConceptoSalarialMaestro.CalcularMes01 == true;
            }
        }
        public bool CalcularMes02TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes02.HasValue)
                    return CalcularMes02.Value;
                return ConceptoSalarialMaestro.CalcularMes02 == true;
            }
        }
        public bool CalcularMes03TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes03.HasValue)
                    return CalcularMes03.Value;
                return ConceptoSalarialMaestro.CalcularMes03 == true;
            }
        }
        public bool CalcularMes04TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes04.HasValue)
                    return CalcularMes04.Value;
                return ConceptoSalarialMaestro.CalcularMes04 == true;
            }
        }
        public bool CalcularMes05TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes05.HasValue)
                    return CalcularMes05.Value;
                return ConceptoSalarialMaestro.CalcularMes05 == true;
            }
        }
        public bool CalcularMes06TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes06.HasValue)
                    return CalcularMes06.Value;
                return ConceptoSalarialMaestro.CalcularMes06 == true;
            }
        }
        public bool CalcularMes07TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes07.HasValue)
                    return CalcularMes07.Value;
                return ConceptoSalarialMaestro.CalcularMes07 == true;
            }
        }
        public bool CalcularMes08TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes08.HasValue)
                    return CalcularMes08.Value;
                return ConceptoSalarialMaestro.CalcularMes08 == true;
            }
        }
        public bool CalcularMes09TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes09.HasValue)
                    return CalcularMes09.Value;
                return ConceptoSalarialMaestro.CalcularMes09 == true;
            }
        }
        public bool CalcularMes10TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes10.HasValue)
                    return CalcularMes10.Value;
                return ConceptoSalarialMaestro.CalcularMes10 == true;
            }
        }
        public bool CalcularMes11TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes11.HasValue)
                    return CalcularMes11.Value;
                return ConceptoSalarialMaestro.CalcularMes11 == true;
            }
        }
        public bool CalcularMes12TrabajadorOrCentro
        {
            get
            {
                if (CalcularMes12.HasValue)
                    return CalcularMes12.Value;
                return ConceptoSalarialMaestro.CalcularMes12 == true;
            }
        }

        public bool HorasExtraEstructuralesTrabajadorOrCentro
        {
            get
            {
                if (HorasExtraEstructuralesTrabajador.HasValue)
                    return HorasExtraEstructuralesTrabajador.Value;
                return ConceptoSalarialMaestro.HorasExtraEstructurales == true;
            }
        }

        public bool PagoEnEspecieTrabajadorOrCentro
        {
            get
            {
                if (PagoEnEspecieTrabajador.HasValue)
                    return PagoEnEspecieTrabajador.Value;
                return ConceptoSalarialMaestro.PagoEnEspecie == true;
            }
        }

        public bool ContingenciasProfesionalesTrabajadorOrCentro
        {
            get
            {
                if (ContingenciasProfesionalesTrabajador.HasValue)
                    return ContingenciasProfesionalesTrabajador.Value;
                return ConceptoSalarialMaestro.ContingenciasProfesionales == true;
            }
        }

        public bool ContigenciasComunesTrabajadorOrCentro
        {
            get
            {
                if (ContingenciasComunesTrabajador.HasValue)
                    return ContingenciasComunesTrabajador.Value;
                return ConceptoSalarialMaestro.ContigenciasComunes == true;
            }
        }

        public bool HorasExtraNormalesTrabajadorOrCentro
        {
            get
            {
                if (HorasExtraNormalesTrabajador.HasValue)
                    return HorasExtraNormalesTrabajador.Value;
                return ConceptoSalarialMaestro.HorasExtraNormales == true;
            }
        }

        public bool TributaIRPFTrabajadorOrCentro
        {
            get
            {
                if (TributaIRPFTrabajador.HasValue)
                    return TributaIRPFTrabajador.Value;
                return ConceptoSalarialMaestro.TributaIRPF == true;
            }
        }

        public bool TributaIRPFEnEspecieTrabajadorOrCentro
        {
            get
            {
                // Does not read the stored TributaIRPFEnEspecieTrabajador override. It is true
                // only when TributaIRPFTrabajadorOrCentro and PagoEnEspecieTrabajadorOrCentro both
                // resolve to true, so a worker TributaIRPF of false blocks it even when the master
                // sets PagoEnEspecie.
                if (TributaIRPFTrabajadorOrCentro && PagoEnEspecieTrabajadorOrCentro)
                    return true;

                return false;
            }
        }

        public bool AfectaAsuntosPropiosTrabajadorOrCentro
        {
            get
            {
                if (AfectaAsuntosPropiosTrabajador.HasValue)
                    return AfectaAsuntosPropiosTrabajador.Value;
                return ConceptoSalarialMaestro.AfectaAsuntosPropios == true;
            }
        }

        public bool AfectaIndemnizacionTrabajadorOrCentro
        {
            get
            {
                if (AfectaIndemnizacionTrabajador.HasValue)
                    return AfectaIndemnizacionTrabajador.Value;
                return ConceptoSalarialMaestro.AfectaIndemnizacion == true;
            }
        }

        public bool EsDescuentoTrabajadorOrCentro
        {
            get
            {
                if (EsDescuentoTrabajador.HasValue)
                    return EsDescuentoTrabajador.Value;

                // Gives the same result as the == true form used elsewhere: a null master value
                // falls through to false.
                if (ConceptoSalarialMaestro.EsDescuento.HasValue)
                    return ConceptoSalarialMaestro.EsDescuento.Value;

                return false;
            }
        }

        public bool AfectaDiasVacacionesTrabajadorOrCentro
        {
            get
            {
                if (AfectaDiasVacacionesTrabajador.HasValue)
                    return AfectaDiasVacacionesTrabajador.Value;
                return ConceptoSalarialMaestro.AfectaDiasVacaciones == true;
            }
        }

        public bool CalculoSegundoReciboTrabajadorOrCentro
        {
            get
            {
                if (CalculoSegundoReciboTrabajador.HasValue)
                    return CalculoSegundoReciboTrabajador.Value;
                return ConceptoSalarialMaestro.CalculoSegundoRecibo == true;
            }
        }

        public bool EspeciesLiquidasTrabajadorOrCentro
        {
            get
            {
                if (EspeciesLiquidasTrabajador.HasValue)
                    return EspeciesLiquidasTrabajador.Value;
                return ConceptoSalarialMaestro.EspeciesLiquidas == true;
            }
        }

        public bool ConceptoInformativoTrabajadorOrCentro
        {
            get
            {
                if (ConceptoInformativoTrabajador.HasValue)
                    return ConceptoInformativoTrabajador.Value;
                return ConceptoSalarialMaestro.ConceptoInformativo == true;
            }
        }

        public bool VariableIRPFTrabajadorOrCentro
        {
            get
            {
                if (VariableIRPFTrabajador.HasValue)
                    return VariableIRPFTrabajador.Value;
                return ConceptoSalarialMaestro.VariableIRPF == true;
            }
        }

        public bool ExcluidoReduccionSalarialTrabajadorOrCentro
        {
            get
            {
                if (ExcluidoReduccionSalarialTrabajador.HasValue)
                    return ExcluidoReduccionSalarialTrabajador.Value;
                return ConceptoSalarialMaestro.ExcluidoReduccionSalarial == true;
            }
        }

        public bool OtrasRetribucionesSinRetencionTrabajadorOrCentro
        {
            get
            {
                if (OtrasRetribucionesSinRetencionTrabajador.HasValue)
                    return OtrasRetribucionesSinRetencionTrabajador.Value;
                // This fallback is not a master boolean. It is true whenever the master's
                // OtrasRetribucionesClaveL is non-null, whatever its value.
                return ConceptoSalarialMaestro.OtrasRetribucionesClaveL != null;
            }
        }

        public bool AportacionesEmpresaFondosPensionesTrabajadorOrCentro
        {
            get
            {
                if (AportacionesEmpresaFondosPensiones.HasValue)
                    return AportacionesEmpresaFondosPensiones.Value;
                return ConceptoSalarialMaestro.AportacionesEmpresaFondosPensiones == true;
            }
        }

        public bool DietasConPernoctacionEnEspanyaTrabajadorOrCentro
        {
            get
            {
                // Reads the Dietas override, not a field named after Espanya. SetDietas makes
                // Dietas true when any of the master's four dieta flags is true, so a master with
                // only DietaPernoctacionExtranjero true also makes this property true once
                // SetDietas has run.
                if (Dietas.HasValue) return Dietas.Value;
                // GetValueOrDefault turns a null master flag into false.
                return ConceptoSalarialMaestro.DietaPernoctacionEspaña.GetValueOrDefault();
            }
        }

        public bool DietaSinPernoctacionEspanyaTrabajadorOrCentro
        {
            get
            {
                if (DietaSinPernoctacionEspanya.HasValue) return DietaSinPernoctacionEspanya.Value;
                return ConceptoSalarialMaestro.DietaSinPernoctacionEspaña.GetValueOrDefault();
            }
        }

        public bool DietaPernoctacionExtranjeroTrabajadorOrCentro
        {
            get
            {
                if (DietaPernoctacionExtranjero.HasValue) return DietaPernoctacionExtranjero.Value;
                return ConceptoSalarialMaestro.DietaPernoctacionExtranjero.GetValueOrDefault();
            }
        }

        public bool DietaSinPernoctacionExtranjeroTrabajadorOrCentro
        {
            get
            {
                if (DietaSinPernoctacionExtranjero.HasValue) return DietaSinPernoctacionExtranjero.Value;
                return ConceptoSalarialMaestro.DietaSinPernoctacionExtranjero.GetValueOrDefault();
            }
        }

        public bool KilometrajeTrabajadorOrCentro
        {
            get
            {
                if (Kilometraje.HasValue) return Kilometraje.Value;
                return ConceptoSalarialMaestro.Kilometraje.GetValueOrDefault();
            }
        }

        #endregion

        #endregion


        #region Métodos

        /// <summary>
        /// Recreates the list if it was set to null, then appends without a duplicate check and
        /// leaves the child's Parents untouched. Returns this so calls can be chained.
        /// </summary>
        public ConceptoSalarialTrabajador AddConceptoAsociado(ConceptoSalarialTrabajador concepto)
        {
            if (concepto == null) throw new ArgumentNullException("concepto");

            if (ConceptosAsociados == null)
            {
                ConceptosAsociados = new List<ConceptoSalarialTrabajador>();
            }

            ConceptosAsociados.Add(concepto);
            return this;
        }

        /// <summary>
        /// Sets Dietas to the OR of the source's four dieta flags, with null counted as false. For
        /// example, only DietaSinPernoctacionExtranjero true gives Dietas true. The source does not
        /// have to be this instance's master.
        /// </summary>
        public ConceptoSalarialTrabajador SetDietas(ConceptoSalarial source)
        {
            if (source == null) throw new ArgumentNullException("source");
            Dietas = source.DietaPernoctacionEspaña.GetValueOrDefault() ||
                     source.DietaPernoctacionExtranjero.GetValueOrDefault() ||
                     source.DietaSinPernoctacionEspaña.GetValueOrDefault() || 
                     source.DietaSinPernoctacionExtranjero.GetValueOrDefault();
            return this;
        }

        public ConceptoSalarialTrabajador WithConceptoSalarial(ConceptoSalarial maestro)
        {
            // Rejecting null means that after this call the ...OrCentro getters can fall back to
            // the master without throwing.
            if (maestro == null) throw new ArgumentNullException("maestro");
            this.ConceptoSalarialMaestro = maestro;
            return this;
        }

        /// <summary>
        /// Marks that the part-time reduction was applied, and Importe returns ImporteReducido only
        /// while it is true. CopiarCaracteristicas does not copy it, so clones and copies start
        /// unmarked.
        /// </summary>
        private bool reducidoTParcial;

        public void AplicarReduccionTParcial(decimal porcentajeReduccionSalarios, bool forzarReduccion = false)
        {
            // Excluded means the worker flag is true, or the worker flag is null and the master
            // flag is true; worker false with master true still reduces. An excluded concept keeps
            // ImporteReducido and the marker unchanged, so Importe stays ImporteInformado unless
            // an earlier call already reduced it.
            if (ExcluidoReduccionSalarialTrabajador.GetValueOrDefault() || ExcluidoReduccionSalarialTrabajadorOrCentro)
                return;
            // Reads ImporteInformado, so a forced repeat of 75 on an entered 1200 gives 900 again,
            // not a compounded cut.
            if (!reducidoTParcial || forzarReduccion)
            {
                // Without forzarReduccion a second call is ignored: 75 and then 50 on an entered
                // 1200 keeps 900. Decimal arithmetic keeps fractions, so 1000 at 33.5 gives 335.
                ImporteReducido = ImporteInformado * porcentajeReduccionSalarios / 100;
                reducidoTParcial = true;
            }
        }

        public decimal Importe
        {
            get
            {
                // A null ClaveCalculo counts as different from Y and so uses the reduced amount.
                // Only key Y keeps the entered amount after a reduction.
                if (reducidoTParcial && ImporteReducido.HasValue && ClaveCalculo != ClaveCalculoConceptoSalarial.Y)
                    return ImporteReducido.Value;
                return ImporteInformado;
            }
        }

        public bool EsHoraExtra()
        {
            // True when either resolved overtime flag holds, and it inherits those getters' need
            // for a master when the overrides are null.
            return HorasExtraEstructuralesTrabajadorOrCentro ||
                   HorasExtraNormalesTrabajadorOrCentro;                 
        }

        public bool EsNocturnidad()
        {
            // Compares only the master's Codigo with a fixed value (9 here, 113 and 115 below).
            // With no master it returns false rather than throwing.
            return ConceptoSalarialMaestro != null && ConceptoSalarialMaestro.Codigo == 9;
        }

        public bool EsFestividad()
        {
            return ConceptoSalarialMaestro != null && ConceptoSalarialMaestro.Codigo == 113;
        }

        public bool EsFestividadNocturna()
        {
            return ConceptoSalarialMaestro != null && ConceptoSalarialMaestro.Codigo == 115;
        }

        public ConceptoSalarialTrabajador CopiarCaracteristicas(ConceptoSalarialTrabajador origen, bool copiarImportesClaveCalculo = false)
        {
            // A null origen changes nothing and still returns this. Otherwise it copies the master
            // reference and all the worker-level flag overrides, including Dietas and the twelve
            // months. It does not copy company, centre and agreement codes, ConceptosAsociados,
            // Parents, CondicionesEspeciales, ConceptoPeriodico or the reduction marker.
            if (origen == null) return this;
            ConceptoSalarialMaestro = origen.ConceptoSalarialMaestro;
            ContingenciasComunesTrabajador = origen.ContingenciasComunesTrabajador;
            ContingenciasProfesionalesTrabajador = origen.ContingenciasProfesionalesTrabajador;
            TributaIRPFEnEspecieTrabajador = origen.TributaIRPFEnEspecieTrabajador;
            TributaIRPFTrabajador = origen.TributaIRPFTrabajador;
            ReduccionesIrregularidadTrabajador = origen.ReduccionesIrregularidadTrabajador;
            HorasExtraEstructuralesTrabajador = origen.HorasExtraEstructuralesTrabajador;
            HorasExtraNormalesTrabajador = origen.HorasExtraNormalesTrabajador;
            PagoEnEspecieTrabajador = origen.PagoEnEspecieTrabajador;
            AfectaAsuntosPropiosTrabajador = origen.AfectaAsuntosPropiosTrabajador;
            AfectaIndemnizacionTrabajador = origen.AfectaIndemnizacionTrabajador;
            EsDescuentoTrabajador = origen.EsDescuentoTrabajador;
            AfectaDiasVacacionesTrabajador = origen.AfectaDiasVacacionesTrabajador;
            CalculoSegundoReciboTrabajador = origen.CalculoSegundoReciboTrabajador;
            EspeciesLiquidasTrabajador = origen.EspeciesLiquidasTrabajador;
            ConceptoInformativoTrabajador = origen.ConceptoInformativoTrabajador;
            VariableIRPFTrabajador = origen.VariableIRPFTrabajador;
            ExcluidoReduccionSalarialTrabajador = origen.ExcluidoReduccionSalarialTrabajador;
            OtrasRetribucionesSinRetencionTrabajador = origen.OtrasRetribucionesSinRetencionTrabajador;

            DietaPernoctacionExtranjero = origen.DietaPernoctacionExtranjero;
            DietaSinPernoctacionEspanya = origen.DietaSinPernoctacionEspanya;
            DietaSinPernoctacionExtranjero = origen.DietaSinPernoctacionExtranjero;
            Dietas = origen.Dietas;
            Kilometraje = origen.Kilometraje;

            
            AportacionesEmpresaFondosPensiones = origen.AportacionesEmpresaFondosPensiones;
            CalcularMes01 = origen.CalcularMes01;
            CalcularMes02 = origen.CalcularMes02;
            CalcularMes03 = origen.CalcularMes03;
            CalcularMes04 = origen.CalcularMes04;
            CalcularMes05 = origen.CalcularMes05;
            CalcularMes06 = origen.CalcularMes06;
            CalcularMes07 = origen.CalcularMes07;
            CalcularMes08 = origen.CalcularMes08;
            CalcularMes09 = origen.CalcularMes09;
            CalcularMes10 = origen.CalcularMes10;
            CalcularMes11 = origen.CalcularMes11;
            CalcularMes12 = origen.CalcularMes12;

            // Amounts, key, BrutoNetoTrabajador and Formula are copied only on request; otherwise
            // the target keeps its own. ImporteReducido is copied but the marker is not, so the
            // target's Importe returns ImporteInformado until AplicarReduccionTParcial runs on it.
            if (copiarImportesClaveCalculo)
            {
                this.ImporteReducido = origen.ImporteReducido;
                this.ImporteInformado = origen.ImporteInformado;
                this.ClaveCalculo = origen.ClaveCalculo;
                this.BrutoNetoTrabajador = origen.BrutoNetoTrabajador;
                this.Formula = origen.Formula;
            }
            return this;
        }

        public ConceptoSalarialTrabajador GetConceptoOriginal(IList<ConceptoSalarialTrabajador> conceptosSalariales)
        {
            // Matches on the master Codigo, not on Id, and returns the first match or null when
            // none matches. This instance and every list item need a master, and a null list makes
            // Where throw ArgumentNullException.
            return conceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo == this.ConceptoSalarialMaestro.Codigo).FirstOrDefault();
        }

        public ConceptoSalarialTrabajador Clone()
        {
            // Builds an unmarked copy through the protected constructor and CopiarCaracteristicas
            // with amounts. ConceptosAsociados starts empty, so child concepts are not carried
            // over.
            var clon = new ConceptoSalarialTrabajador();
            clon.CopiarCaracteristicas(this, true);
            return clon;
        }

        #endregion

        /// <summary>
        /// Example: ImporteInformado 1000 at 80 gives 800. A zero or negative percentage leaves the
        /// old value. Unlike AplicarReduccionTParcial, it ignores the exclusion flags and does not
        /// set the reduced state; both start from the entered amount.
        /// </summary>
        public void ActualizarImporteReducido(decimal porcentajeReduccionSalarios)
        {
            // Importe shows the new value only if AplicarReduccionTParcial has already set the
            // marker; otherwise it keeps returning ImporteInformado.
            if(porcentajeReduccionSalarios > 0)
            ImporteReducido = ImporteInformado * porcentajeReduccionSalarios / 100;
        }
    }
}
