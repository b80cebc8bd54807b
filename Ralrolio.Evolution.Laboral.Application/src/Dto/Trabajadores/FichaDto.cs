/*
 * Holds one worker's record for editing and binding, grouping contract, IRPF, salary concept,
 * parameter, identification and seniority sections with collections of extra payments, departments
 * and variations. Each settable property stores its value in a backing field and raises a
 * property-change notification, and the collections forward their own change events through
 * NotifyCollectionChanged. Several read-only properties (dates, tariff, category, part-time flag)
 * are derived on each read from the contract and identification sections, and give an empty string
 * or null when those are missing. AggregatesHasChanges and HayCambios ask each loaded section in
 * turn for changes, and HayCambios stores the combined result with SetHasChanges. ToValidate
 * gathers sections to be validated alongside this object, and ComprobarDatos enforces one contract
 * rule by throwing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    [MapFrom(typeof(Ficha))]
    public class FichaDto : BaseDto
    {
        #region Propiedades

        private int numero;

        private string descripcion;

        private string categoria;

        private bool bloqueado;

        private TipoEstadoCivil? estadoCivil;

        /// <summary>
        /// Kept linked back to this record through its FichaQueMeContiene property; the
        /// DatosContrato getter and setter both maintain that link.
        /// </summary>
        private DatosContratoDto datosContrato;

        private DatosIRPFDto datosIrpf;

        private DatosConceptosSalarialesTrabajadorDto datosConceptosSalariales;

        private DatosParametrosDto datosParametros;

        private DatosIdentificacionDto datosIdentificacion;

        /// <summary>
        /// Left null until first read of PagasExtra, whose getter creates and subscribes it;
        /// departamentos follows the same pattern.
        /// </summary>
        private ObservableCollection<PagaExtraTrabajadorDto> pagasExtra;

        private ObservableCollection<DepartamentoAsociadoDto> departamentos;

        /// <summary>
        /// Set by the constructor, so it starts as an empty collection rather than null.
        /// </summary>
        private ObservableCollection<VariacionBaseDto> variaciones;

        /// <summary>
        /// Rewritten by the SalariosTramitacion getter on every read, so it holds the result of the
        /// last scan of Variaciones; HayCambios reads this field directly.
        /// </summary>
        private VariacionSalariosTramitacionDto salariosTramitacion;

        private DatosAntiguedadDto datosAntiguedad;

        private EpigrafeDto actividadEconomica;

		/// <summary>
		/// When this key is set, ImporteFijoVacaciones becomes required through the attribute on
		/// that property.
		/// </summary>
		private ClaveCalculoConceptoSalarial? claveCalculoVacaciones;

		private decimal? importeFijoVacaciones;

        private RazonDuplicacionEnum? razonDuplicacion;

        private bool anyadirConceptosVariablesDelEjercicioAnterior;

        private bool comparacionConSalariosTotalesDelEjercicioAnterior;

        /// <summary>
        /// Subscribes the collection it creates to NotifyCollectionChanged; a collection later
        /// assigned through the Variaciones setter is stored and announced, but that setter does
        /// not subscribe it.
        /// </summary>
        public FichaDto()
        {
            Variaciones = new ObservableCollection<VariacionBaseDto>();
            Variaciones.CollectionChanged += NotifyCollectionChanged;
        }

        /// <summary>
        /// Validated as required and also used by ToString to label the record.
        /// </summary>
        [IsRequired]
        public int Numero
        {
            get { return numero; }
            set
            {
                // Unlike EstadoCivil, this setter raises the notification even when the value is
                // unchanged.
                numero = value;
                NotifyOfPropertyChange("Numero");
            }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                descripcion = value;
                NotifyOfPropertyChange("Descripcion");
            }
        }

        public bool Bloqueado
        {
            get { return bloqueado; }
            set
            {
                bloqueado = value;
                NotifyOfPropertyChange("Bloqueado");
            }
        }

        public string Categoria
        {
            // Derived on each read from the identification section's category through its
            // ToString. This class never raises a change notification under the name Categoria.
            get {
                if (DatosIdentificacion != null && DatosIdentificacion.CategoriaConvenio != null)
                {
                    return DatosIdentificacion.CategoriaConvenio.ToString();
                }
                else
                    return string.Empty;
            }
        }

        public TipoEstadoCivil? EstadoCivil
        {
            get { return estadoCivil; }
            set
            {
                // Object.Equals treats two nulls as equal, so clearing an already empty value
                // raises no notification.
                if (Equals(value, estadoCivil)) return;
                estadoCivil = value;
                NotifyOfPropertyChange("EstadoCivil");
            }
        }

        [ExplicitExpansion]
        public DatosIdentificacionDto DatosIdentificacion
        {
            get { return datosIdentificacion ?? null; }
            set
            {
                if (Equals(value, datosIdentificacion)) return;
                datosIdentificacion = value;
                NotifyOfPropertyChange("DatosIdentificacion");
            }
        }

        [ExplicitExpansion]
        public DatosContratoDto DatosContrato
        {
            get
            {
                // Restores the back-reference on read whenever it is null, so the contract section
                // points at this record whenever it is reached through this property, even if its
                // link was cleared after assignment.
                if (datosContrato != null && datosContrato.FichaQueMeContiene == null)
                {
                    datosContrato.FichaQueMeContiene = this;
                }
                return datosContrato;
            }

            set
            {
                // The notification is raised before the back-reference is set; a null value is
                // accepted and clears the section.
                datosContrato = value;
                NotifyOfPropertyChange("DatosContrato");
                if (datosContrato != null)
                {
                    datosContrato.FichaQueMeContiene = this;
                }
            }
        }

        [ExplicitExpansion]
        public DatosParametrosDto DatosParametros
        {
            get { return datosParametros ?? null; }
            set
            {
                datosParametros = value;
                NotifyOfPropertyChange("DatosParametros");
            }
        }

        public string FechaAlta
        {
            get
            {
                // The '/' in the custom format is the current culture's date separator, so the
                // text uses that separator. A missing contract or date gives an empty string.
                if (DatosContrato != null && DatosContrato.FechaAlta != null)
                    return DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy", CultureInfo.CurrentCulture);
                else
                    return string.Empty;
            }
        }

        public string FechaBaja
        {
            get
            {
                if (DatosContrato != null && DatosContrato.FechaBaja != null)
                    return DatosContrato.FechaBaja.Value.ToString("dd/MM/yyyy", CultureInfo.CurrentCulture);
                else
                    return string.Empty;
            }
        }

        public string Tarifa
        {
            get
            {
                // When RegimenSS is null the helper is still called, with null as the regime, so a
                // tariff without regime is still formatted. Only a missing contract or affiliation
                // block yields an empty string.
                if (DatosContrato != null && DatosContrato.DatosContratoAfiliacion != null)
                    return DatosContrato.DatosContratoAfiliacion.RegimenSS != null ? TarifaToStringInListHelper.GetTarifa(DatosContrato.DatosContratoAfiliacion.RegimenSS.Value, DatosContrato.Tarifa) : TarifaToStringInListHelper.GetTarifa(null, DatosContrato.Tarifa);
                else
                    return string.Empty;
            }
        }

        public bool? TiempoParcial
        {
            // Null means there is no contract section, which is distinct from false, meaning a
            // contract that is not part-time.
            get { return (DatosContrato != null) ? (bool?)DatosContrato.ContratoTiempoParcial : null; }
        }

        [ExplicitExpansion]
        public DatosIRPFDto DatosIrpf
        {
            get
            {
                return datosIrpf;
            }
            set
            {
                datosIrpf = value;
                NotifyOfPropertyChange("DatosIrpf");
            }
        }

        [ExplicitExpansion]
        public DatosConceptosSalarialesTrabajadorDto DatosConceptosSalariales
        {
            get
            {
                return datosConceptosSalariales;
            }
            set
            {
                datosConceptosSalariales = value;
                NotifyOfPropertyChange("DatosConceptosSalariales");
            }
        }

        [ExplicitExpansion]
        public ObservableCollection<PagaExtraTrabajadorDto> PagasExtra
        {
            get 
            {
                // Because this getter creates and subscribes the collection on first read, it
                // never returns null and the read leaves an empty collection in the field.
                if (pagasExtra == null)
                {
                    pagasExtra = new ObservableCollection<PagaExtraTrabajadorDto>();
                    pagasExtra.CollectionChanged += NotifyCollectionChanged;
                }
                return pagasExtra; 
            }
            set 
            {
                pagasExtra = value;
                // Removing the handler before adding it keeps a single subscription when the same
                // collection is assigned again. The value must not be null, since it is
                // dereferenced right after assignment.
                pagasExtra.CollectionChanged -= NotifyCollectionChanged;
                pagasExtra.CollectionChanged += NotifyCollectionChanged;
                NotifyOfPropertyChange("PagasExtra");
            }
        }

        [ExplicitExpansion]
        public ObservableCollection<DepartamentoAsociadoDto> Departamentos
        {
            get
            {
                // Same lazy creation as PagasExtra: the first read creates the collection,
                // subscribes it and stores it.
                if (departamentos == null)
                {
                    departamentos = new ObservableCollection<DepartamentoAsociadoDto>();
                    departamentos.CollectionChanged += NotifyCollectionChanged;
                }
                return departamentos; 
            }
            set 
            {
                departamentos = value;
                departamentos.CollectionChanged -= NotifyCollectionChanged;
                departamentos.CollectionChanged += NotifyCollectionChanged;
                NotifyOfPropertyChange("Departamentos");
            }
        }

        [ExplicitExpansion]
        public ObservableCollection<VariacionBaseDto> Variaciones
        {
            get
            {
                return variaciones;
            }
            set
            {
                // Reference comparison, so assigning the same collection instance raises nothing.
                if (variaciones != value)
                {
                    variaciones = value;

                    NotifyOfPropertyChange("Variaciones");
                }
            }
        }

        [ExplicitExpansion]
        public DatosAntiguedadDto DatosAntiguedad
        {
            get
            {
                return datosAntiguedad;
            }
            set
            {
                if (value == datosAntiguedad) return;
                datosAntiguedad = value;
                NotifyOfPropertyChange("DatosAntiguedad");
            }
        }

        public EpigrafeDto ActividadEconomica
        {
            get
            {
                return actividadEconomica;
            }
            set
            {
                if (Equals(value, actividadEconomica)) return;
                actividadEconomica = value;
                NotifyOfPropertyChange("ActividadEconomica");
            }
        }

        [ExplicitExpansion]
        public VariacionSalariosTramitacionDto SalariosTramitacion
        {
            get
            {
                // Returns the first VariacionSalariosTramitacionDto found in Variaciones. The
                // field is overwritten on each step of the scan, so when the list has entries but
                // none of this type it ends up null. When Variaciones is null or empty, the field
                // is cleared and null is returned.
                salariosTramitacion = null;
                if (Variaciones != null)
                {
                    foreach (var variacion in Variaciones)
                    {
                        salariosTramitacion = variacion as VariacionSalariosTramitacionDto;
                        if (salariosTramitacion != null)
                        {
                            break;
                        }
                    }
                }

                return salariosTramitacion;
            }
        }

        public bool IsSalariosTramitacionOrVariacionCondicionesContrato
        {
            get
            {
                // True when Variaciones contains a VariacionSalariosTramitacionDto, or else when
                // RazonDuplicacion is VariacionCondicionesContrato. For example, with
                // RazonDuplicacion null and no such variation, the result is false. Each read
                // rescans Variaciones.
                return SalariosTramitacion != null              || 
                       (RazonDuplicacion.HasValue               && 
                        RazonDuplicacion.Value == RazonDuplicacionEnum.VariacionCondicionesContrato);
            }
        }

        public bool IsSalariosTramitacion
        {
            // Each read rescans Variaciones through SalariosTramitacion and refreshes its backing
            // field.
            get { return SalariosTramitacion != null; }                 
        }
        
        public override bool AggregatesHasChanges
        {
            get
            {
                // Stops at the first section that reports aggregate changes. Reaching PagasExtra
                // creates its collection if it was never read, which lets HayCambios iterate it
                // afterwards. Reaching SalariosTramitacion refreshes the salariosTramitacion
                // field.
                return (DatosConceptosSalariales != null && DatosConceptosSalariales.HasChangesWithAggregates)
                       || (PagasExtra != null && PagasExtra.Any(x => x.HasChangesWithAggregates))
                       || (DatosIrpf != null && DatosIrpf.HasChangesWithAggregates)
                       || (DatosContrato != null && DatosContrato.HasChangesWithAggregates)
                       || (DatosIdentificacion != null && DatosIdentificacion.HasChangesWithAggregates)
                       || (DatosParametros != null && DatosParametros.HasChangesWithAggregates)
                       || (Variaciones != null && Variaciones.Any(x => x.HasChangesWithAggregates))
                       || (SalariosTramitacion != null && SalariosTramitacion.HasChangesWithAggregates)
                       || (DatosAntiguedad != null && DatosAntiguedad.HasChangesWithAggregates);
            }
        }

        public ClaveCalculoConceptoSalarial? ClaveCalculoVacaciones
        {
            get { return claveCalculoVacaciones; }
            set
            {
                // Nullable comparison: null to null counts as no change, and null to a value
                // counts as a change.
                if (value != claveCalculoVacaciones)
                {
                    claveCalculoVacaciones = value;
                    NotifyOfPropertyChange("ClaveCalculoVacaciones");
                }
            }
        }

        /// <summary>
        /// Validation requires an amount whenever ClaveCalculoVacaciones is not null; the error
        /// text comes from the resource named in the attribute.
        /// </summary>
        [RequiredIfPropertyNotNull("ClaveCalculoVacaciones", ErrorMessageResourceName = "DebeIndicarImporteVacaciones")]
        public decimal? ImporteFijoVacaciones
        {
            get { return importeFijoVacaciones; }
            set
            {
                if (value != importeFijoVacaciones)
                {
                    importeFijoVacaciones = value;
                    NotifyOfPropertyChange("ImporteFijoVacaciones");
                }
            }
        }		

        public RazonDuplicacionEnum? RazonDuplicacion
        {
            get { return razonDuplicacion; }
            set
            {
                if (value != razonDuplicacion)
                {
                    razonDuplicacion = value;
                    NotifyOfPropertyChange("RazonDuplicacion");
                }
            }
        }

        public bool AnyadirConceptosVariablesDelEjercicioAnterior
        {
            get { return anyadirConceptosVariablesDelEjercicioAnterior; }
            set
            {
                if (anyadirConceptosVariablesDelEjercicioAnterior != value)
                {
                    anyadirConceptosVariablesDelEjercicioAnterior = value;
                    NotifyOfPropertyChange("AnyadirConceptosVariablesDelEjercicioAnterior");
                }
            }
        }

        public bool ComparacionConSalariosTotalesDelEjercicioAnterior 
        {
            get {  return comparacionConSalariosTotalesDelEjercicioAnterior; }
            set
            {
                if(comparacionConSalariosTotalesDelEjercicioAnterior != value)
                {
                    comparacionConSalariosTotalesDelEjercicioAnterior = value;
                    NotifyOfPropertyChange("ComparacionConSalariosTotalesDelEjercicioAnterior");
                }
            }
        }

        #endregion

        public override string ToString()
        {
            // Formatted with the current culture; for example, Numero 12 gives "Ficha 12".
            return string.Format(CultureInfo.CurrentCulture, "Ficha {0}", Numero);
        }

        #region Métodos

        public void ComprobarDatos()
        {
            // Only checked when a contract with a modality is present. An Interinidad contract
            // without affiliation data, or without a substitution cause, raises
            // ValidationException.
            if (DatosContrato != null && DatosContrato.Contrato != null)
            {
                if (DatosContrato.Contrato.Modalidad != null && DatosContrato.Contrato.Modalidad.Value == ModalidadContratoEnum.Interinidad)
                {
                    if (DatosContrato.DatosContratoAfiliacion == null || DatosContrato.DatosContratoAfiliacion.CausaContratoSustitucion == null)
                    {
                        throw new ValidationException("Si la modalidad del contrato es Interinidad, es necesario asignar un valor a la causa de contrato de sustitución.");
                    }
                }
            }
        }

        public bool HayCambios()
        {
            // Combines the aggregate flag and this object's own flag, then checks each part in
            // turn until one reports a change. The result is written back with SetHasChanges, so
            // calling this also updates the record's state. Parts that were not loaded are
            // skipped.
            bool hayCambios = AggregatesHasChanges || HasChanges;

            // The contract, IRPF, salary concept and parameter sections are asked through their
            // own HayCambios. Identification, extra payments, departments, variations and
            // seniority are judged only by their HasChanges flag. Reading datosContrato directly
            // skips the getter's back-reference step.
            if (!hayCambios)
                hayCambios = datosContrato != null && datosContrato.HayCambios();
            if (!hayCambios)
                hayCambios = datosIrpf != null && datosIrpf.HayCambios();

            if (!hayCambios)
                hayCambios = datosConceptosSalariales != null && datosConceptosSalariales.HayCambios();

            if (!hayCambios)
                hayCambios = datosParametros != null && datosParametros.HayCambios();

            if (!hayCambios)
                hayCambios = datosIdentificacion != null && datosIdentificacion.HasChanges;

            if (!hayCambios && pagasExtra != null)
            {
                // Reads the backing fields directly rather than the lazy getters. PagasExtra,
                // Departamentos and Variaciones are skipped when they were never read or assigned.
                foreach (PagaExtraTrabajadorDto pagaTrabajador in pagasExtra)
                {
                    if (!hayCambios)
                        hayCambios = pagaTrabajador != null && pagaTrabajador.HasChanges;
                }
            }

            if (!hayCambios && departamentos != null)
            {
                foreach (DepartamentoAsociadoDto departamentoAsociado in departamentos)
                {
                    if (!hayCambios)
                        hayCambios = departamentoAsociado != null && departamentoAsociado.HasChanges;
                }
            }

            if (!hayCambios && variaciones != null)
            {
                foreach (VariacionBaseDto r in variaciones)
                {
                    if (!hayCambios)
                        hayCambios = r != null && r.HasChanges;
                }
            }

            // Reaching this line with hayCambios false means AggregatesHasChanges was fully
            // evaluated. Its read of SalariosTramitacion has therefore refreshed this field from
            // the current Variaciones.
            if (!hayCambios)
                hayCambios = salariosTramitacion != null && salariosTramitacion.HasChanges;

            // Read through the property here, unlike the field reads above; that getter only
            // returns its field.
            if (!hayCambios)
                hayCambios = DatosAntiguedad != null && DatosAntiguedad.HasChanges;

            // Called on every path, with false as well as true.
            SetHasChanges(hayCambios);

            return hayCambios;
        }

        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Starts from the base list and appends the present sections in this order: IRPF,
                // identification, contract, salary concepts, then each extra payment and each
                // department. DatosParametros, DatosAntiguedad and Variaciones are not added here.
                IList<BaseDtoWithTypeId<int>> toValidate = base.ToValidate;

                if (DatosIrpf != null)
                {
                    toValidate.Add(DatosIrpf);
                }

                if (DatosIdentificacion != null)
                {
                    toValidate.Add(DatosIdentificacion);
                }

                if (DatosContrato != null)
                {
                    toValidate.Add(DatosContrato);
                }

                if (DatosConceptosSalariales != null)
                {
                    toValidate.Add(DatosConceptosSalariales);
                }

                // The lazy getters never return null, so these checks always pass, and the reads
                // leave empty collections in place when none existed.
                if (PagasExtra != null)
                {
                    foreach (var item in PagasExtra)
                        toValidate.Add(item);
                }

                if (Departamentos != null)
                {
                    foreach (var item in Departamentos)
                        toValidate.Add(item);
                }

                return toValidate;
            }
        }

        #endregion

        /// <summary>
        /// True when the worker's calculation condition "43" (unpaid internship) is applied, as the
        /// domain's particularity reads it: the first condition with that code, null counting as not.
        /// </summary>
        public bool EsTrabajadorPracticasNoRemuneradas()
        {
            // Any missing link between the parameters and the condition list counts as not
            // applied.
            if (DatosParametros == null || DatosParametros.IndicadoresCalculo == null || DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador == null)
                return false;

            // Only the first condition whose code is "43" is considered. If that one has IsApplied
            // false and a later one with the same code has true, the result is still false.
            var condicion = DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador
                .FirstOrDefault(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == "43");
            return condicion != null && (condicion.IsApplied ?? false);
        }
    }
}
