/*
 * Holds a worker's data for the IRPF withholding calculation as a change-notifying DTO. Each
 * setter returns early when object.Equals finds no change; otherwise it stores the field and
 * notifies. GetTipoContratoRelacion folds four independent situation flags into a single
 * one-character key. Change tracking reaches into four child collections through the
 * AggregatesHasChanges override, and HayCambios reads the inherited HasChangesWithAggregates.
 * Addresses here are plain strings and countries are plain integer ids, so none of them take part
 * in nested change tracking.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    /// <summary>
    /// Datos del trabajador para el cálculo de la retención del IRPF (modelo 145): situación familiar y
    /// laboral, discapacidad, descendientes y ascendientes, importes fijos, residencia y claves de
    /// percepción. Los países se llevan por su identificador.
    /// </summary>
    [MapFrom(typeof(DatosIRPF))]
    public class DatosIRPFDto : BaseDto
    {
        /// <summary>
        /// Non-nullable fields (bool, decimal, int) start at false, 0m or 0 on a new instance and
        /// can never hold null. The nullable ones start as null, which lets a reader tell "not set"
        /// apart from a real value.
        /// </summary>
        private bool especiesLiquidas;
        private decimal? porcentajeMinimoPactado;
        private decimal? ultimoPorcentajeCalculado;
        private decimal porcentajeAplicado;
        private bool porcentajeIrpfForzado;
        private int numAfectadosRealDecreto439;
        private SituacionFamiliar? situacionFamiliar;
        private string nifConyuge;
        private DiscapacidadEnum? discapacidad;
        private bool necesidadAyudaMovilidadReducida;
        private bool residenciaHabitualCeutaMelilla;
        private SituacionLaboral? situacionLaboral;
        private bool situacionLaboralGeneral;
        private bool situacionLaboralDuracionInferiorAnyo;
        private bool situacionLaboralEspecialCaracterDependiente;
        private bool situacionLaboralEsporadicaPeonadasJornales;
        private bool rendimientosCeutaMelilla;
        private bool rendimientosLaPalma;
        private bool movilidadGeografica;
        private DateTime? inicioMovilidadGeografica;
        private DateTime? finMovilidadGeografica;
        private bool destinaPagosAdquisicionRehabilitacionVivienda;
        /// <summary>
        /// The four collections start as null, not empty. Code that adds items must first assign a
        /// collection, and readers must handle null, as AggregatesHasChanges does.
        /// </summary>
        private ObservableCollection<DescendienteDto> descendientes;
        private ObservableCollection<AscendienteDto> ascendientes;
        private ObservableCollection<ImporteFijoIrpfDto> importesFijosIrpf;
        private ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar;
        private bool trabajadorNoResidente;
        private string domicilio;
        private string complementoDomicilio;
        private string poblacion;
        private string provincia;
        private string codigoPostal;
        private int paisResidenciaId;
        private string nifPaisResidenciaFiscal;
        private int paisTerritorioResidenciaFiscalId;
        private string ciudadNacimiento;
        private int paisNacimientoId;
        private ClavePercepcionIrpfDto clavePercepcionIrpf;
        private SubClavePercepcionIrpfDto subClavePercepcionIrpf;
        private bool calculoPorcentajeSinFechaVcto;

        public bool EspeciesLiquidas
        {
            get { return this.especiesLiquidas; }
            set
            {
                // Bool properties compare by value, so assigning the same true or false returns
                // early and raises nothing.
                if (Equals(value, this.especiesLiquidas)) return;
                this.especiesLiquidas = value;
                this.NotifyOfPropertyChange(() => this.EspeciesLiquidas);
            }
        }

        public decimal? PorcentajeMinimoPactado
        {
            get { return this.porcentajeMinimoPactado; }
            set
            {
                // Nullable decimals are compared by value after boxing. Null against null does
                // nothing, but null against 0m counts as a change, so clearing a percentage that
                // held 0 still notifies.
                if (Equals(value, this.porcentajeMinimoPactado)) return;
                this.porcentajeMinimoPactado = value;
                this.NotifyOfPropertyChange(() => this.PorcentajeMinimoPactado);
            }
        }

        public decimal? UltimoPorcentajeCalculado
        {
            get { return this.ultimoPorcentajeCalculado; }
            set
            {
                if (Equals(value, this.ultimoPorcentajeCalculado)) return;
                this.ultimoPorcentajeCalculado = value;
                this.NotifyOfPropertyChange(() => this.UltimoPorcentajeCalculado);
            }
        }

        public decimal PorcentajeAplicado
        {
            get { return this.porcentajeAplicado; }
            set
            {
                // Decimal comparison ignores scale. With the field at 15.0m, assigning 15.00m
                // returns early, no notification is raised, and the stored value keeps its single
                // decimal place.
                if (Equals(value, this.porcentajeAplicado)) return;
                this.porcentajeAplicado = value;
                this.NotifyOfPropertyChange(() => this.PorcentajeAplicado);
            }
        }

        public bool PorcentajeIrpfForzado
        {
            get { return this.porcentajeIrpfForzado; }
            set
            {
                if (Equals(value, this.porcentajeIrpfForzado)) return;
                this.porcentajeIrpfForzado = value;
                this.NotifyOfPropertyChange(() => this.PorcentajeIrpfForzado);
            }
        }

        public int NumAfectadosRealDecreto439
        {
            get { return this.numAfectadosRealDecreto439; }
            set
            {
                // Plain int with no range check, so a negative count is stored and notified like
                // any other value.
                if (Equals(value, this.numAfectadosRealDecreto439)) return;
                this.numAfectadosRealDecreto439 = value;
                this.NotifyOfPropertyChange(() => this.NumAfectadosRealDecreto439);
            }
        }

        public SituacionFamiliar? SituacionFamiliar
        {
            get { return this.situacionFamiliar; }
            set
            {
                if (Equals(value, this.situacionFamiliar)) return;
                this.situacionFamiliar = value;
                this.NotifyOfPropertyChange(() => this.SituacionFamiliar);
            }
        }

        public string NifConyuge
        {
            get { return this.nifConyuge; }
            set
            {
                // Ordinal, case-sensitive comparison: a value that differs only in letter case
                // counts as a change and notifies. Null and an empty string are also treated as
                // different.
                if (Equals(value, this.nifConyuge)) return;
                this.nifConyuge = value;
                this.NotifyOfPropertyChange(() => this.NifConyuge);
            }
        }

        public DiscapacidadEnum? Discapacidad
        {
            get { return this.discapacidad; }
            set
            {
                if (Equals(value, this.discapacidad)) return;
                this.discapacidad = value;
                this.NotifyOfPropertyChange(() => this.Discapacidad);
            }
        }

        public bool NecesidadAyudaMovilidadReducida
        {
            get { return this.necesidadAyudaMovilidadReducida; }
            set
            {
                if (Equals(value, this.necesidadAyudaMovilidadReducida)) return;
                this.necesidadAyudaMovilidadReducida = value;
                this.NotifyOfPropertyChange(() => this.NecesidadAyudaMovilidadReducida);
            }
        }

        public bool ResidenciaHabitualCeutaMelilla
        {
            get { return this.residenciaHabitualCeutaMelilla; }
            set
            {
                if (Equals(value, this.residenciaHabitualCeutaMelilla)) return;
                this.residenciaHabitualCeutaMelilla = value;
                this.NotifyOfPropertyChange(() => this.ResidenciaHabitualCeutaMelilla);
            }
        }

        public SituacionLaboral? SituacionLaboral
        {
            get { return this.situacionLaboral; }
            set
            {
                if (Equals(value, this.situacionLaboral)) return;
                this.situacionLaboral = value;
                this.NotifyOfPropertyChange(() => this.SituacionLaboral);
            }
        }

        /// <summary>
        /// The four SituacionLaboral flags are independent booleans, and setting one does not clear
        /// the others. None of them is tied to the nullable SituacionLaboral enum above;
        /// GetTipoContratoRelacion resolves overlaps by order.
        /// </summary>
        public bool SituacionLaboralGeneral
        {
            get { return this.situacionLaboralGeneral; }
            set
            {
                if (Equals(value, this.situacionLaboralGeneral)) return;
                this.situacionLaboralGeneral = value;
                this.NotifyOfPropertyChange(() => this.SituacionLaboralGeneral);
            }
        }

        public bool SituacionLaboralDuracionInferiorAnyo
        {
            get { return this.situacionLaboralDuracionInferiorAnyo; }
            set
            {
                if (Equals(value, this.situacionLaboralDuracionInferiorAnyo)) return;
                this.situacionLaboralDuracionInferiorAnyo = value;
                this.NotifyOfPropertyChange(() => this.SituacionLaboralDuracionInferiorAnyo);
            }
        }

        public bool SituacionLaboralEspecialCaracterDependiente
        {
            get { return this.situacionLaboralEspecialCaracterDependiente; }
            set
            {
                if (Equals(value, this.situacionLaboralEspecialCaracterDependiente)) return;
                this.situacionLaboralEspecialCaracterDependiente = value;
                this.NotifyOfPropertyChange(() => this.SituacionLaboralEspecialCaracterDependiente);
            }
        }

        public bool SituacionLaboralEsporadicaPeonadasJornales
        {
            get { return this.situacionLaboralEsporadicaPeonadasJornales; }
            set
            {
                if (Equals(value, this.situacionLaboralEsporadicaPeonadasJornales)) return;
                this.situacionLaboralEsporadicaPeonadasJornales = value;
                this.NotifyOfPropertyChange(() => this.SituacionLaboralEsporadicaPeonadasJornales);
            }
        }

        public bool RendimientosCeutaMelilla
        {
            get { return this.rendimientosCeutaMelilla; }
            set
            {
                if (Equals(value, this.rendimientosCeutaMelilla)) return;
                this.rendimientosCeutaMelilla = value;
                this.NotifyOfPropertyChange(() => this.RendimientosCeutaMelilla);
            }
        }

        public bool RendimientosLaPalma
        {
            get { return this.rendimientosLaPalma; }
            set
            {
                if (Equals(value, this.rendimientosLaPalma)) return;
                this.rendimientosLaPalma = value;
                this.NotifyOfPropertyChange(() => this.RendimientosLaPalma);
            }
        }

        public bool MovilidadGeografica
        {
            get { return this.movilidadGeografica; }
            set
            {
                if (Equals(value, this.movilidadGeografica)) return;
                this.movilidadGeografica = value;
                this.NotifyOfPropertyChange(() => this.MovilidadGeografica);
            }
        }

        /// <summary>
        /// The start and end dates are stored independently of each other and of
        /// MovilidadGeografica. The setters accept any order between them, and equality compares
        /// ticks only, ignoring Kind.
        /// </summary>
        public DateTime? InicioMovilidadGeografica
        {
            get { return this.inicioMovilidadGeografica; }
            set
            {
                if (Equals(value, this.inicioMovilidadGeografica)) return;
                this.inicioMovilidadGeografica = value;
                this.NotifyOfPropertyChange(() => this.InicioMovilidadGeografica);
            }
        }

        public DateTime? FinMovilidadGeografica
        {
            get { return this.finMovilidadGeografica; }
            set
            {
                if (Equals(value, this.finMovilidadGeografica)) return;
                this.finMovilidadGeografica = value;
                this.NotifyOfPropertyChange(() => this.FinMovilidadGeografica);
            }
        }

        public bool DestinaPagosAdquisicionRehabilitacionVivienda
        {
            get { return this.destinaPagosAdquisicionRehabilitacionVivienda; }
            set
            {
                if (Equals(value, this.destinaPagosAdquisicionRehabilitacionVivienda)) return;
                this.destinaPagosAdquisicionRehabilitacionVivienda = value;
                this.NotifyOfPropertyChange(() => this.DestinaPagosAdquisicionRehabilitacionVivienda);
            }
        }

        public ObservableCollection<DescendienteDto> Descendientes
        {
            get { return this.descendientes; }
            set
            {
                // ObservableCollection does not override Equals, so this compares references. A
                // new collection with the same items still notifies, while adding or removing
                // items in the held collection never passes through this setter.
                if (Equals(value, this.descendientes)) return;
                this.descendientes = value;
                this.NotifyOfPropertyChange(() => this.Descendientes);
            }
        }

        public ObservableCollection<AscendienteDto> Ascendientes
        {
            get { return this.ascendientes; }
            set
            {
                if (Equals(value, this.ascendientes)) return;
                this.ascendientes = value;
                this.NotifyOfPropertyChange(() => this.Ascendientes);
            }
        }

        public ObservableCollection<ImporteFijoIrpfDto> ImportesFijosIrpf
        {
            get { return this.importesFijosIrpf; }
            set
            {
                if (Equals(value, this.importesFijosIrpf)) return;
                this.importesFijosIrpf = value;
                this.NotifyOfPropertyChange(() => this.ImportesFijosIrpf);
            }
        }

        public ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> CausasAAplicar
        {
            get { return this.causasAAplicar; }
            set
            {
                // Replacing the collection notifies once. Later edits to its items reach this
                // class only through each item's HasChangesWithAggregates, which
                // AggregatesHasChanges scans.
                if (Equals(value, this.causasAAplicar)) return;
                this.causasAAplicar = value;
                this.NotifyOfPropertyChange(() => this.CausasAAplicar);
            }
        }

        public bool TrabajadorNoResidente
        {
            get { return this.trabajadorNoResidente; }
            set
            {
                if (Equals(value, this.trabajadorNoResidente)) return;
                this.trabajadorNoResidente = value;
                this.NotifyOfPropertyChange(() => this.TrabajadorNoResidente);
            }
        }

        /// <summary>
        /// Plain-text address, unlike the DomicilioDto of the identification data. Edits are
        /// therefore tracked only as this string property and never through a nested DTO.
        /// </summary>
        public string Domicilio
        {
            get { return this.domicilio; }
            set
            {
                if (Equals(value, this.domicilio)) return;
                this.domicilio = value;
                this.NotifyOfPropertyChange(() => this.Domicilio);
            }
        }

        public string ComplementoDomicilio
        {
            get { return this.complementoDomicilio; }
            set
            {
                if (Equals(value, this.complementoDomicilio)) return;
                this.complementoDomicilio = value;
                this.NotifyOfPropertyChange(() => this.ComplementoDomicilio);
            }
        }

        public string Poblacion
        {
            get { return this.poblacion; }
            set
            {
                if (Equals(value, this.poblacion)) return;
                this.poblacion = value;
                this.NotifyOfPropertyChange(() => this.Poblacion);
            }
        }

        public string Provincia
        {
            get { return this.provincia; }
            set
            {
                if (Equals(value, this.provincia)) return;
                this.provincia = value;
                this.NotifyOfPropertyChange(() => this.Provincia);
            }
        }

        public string CodigoPostal
        {
            get { return this.codigoPostal; }
            set
            {
                if (Equals(value, this.codigoPostal)) return;
                this.codigoPostal = value;
                this.NotifyOfPropertyChange(() => this.CodigoPostal);
            }
        }

        public int PaisResidenciaId
        {
            get { return this.paisResidenciaId; }
            set
            {
                // The country is held by integer id only. As a non-nullable int it reads 0 until
                // assigned, and the setter accepts any value without looking it up.
                if (Equals(value, this.paisResidenciaId)) return;
                this.paisResidenciaId = value;
                this.NotifyOfPropertyChange(() => this.PaisResidenciaId);
            }
        }

        public string NifPaisResidenciaFiscal
        {
            get { return this.nifPaisResidenciaFiscal; }
            set
            {
                if (Equals(value, this.nifPaisResidenciaFiscal)) return;
                this.nifPaisResidenciaFiscal = value;
                this.NotifyOfPropertyChange(() => this.NifPaisResidenciaFiscal);
            }
        }

        public int PaisTerritorioResidenciaFiscalId
        {
            get { return this.paisTerritorioResidenciaFiscalId; }
            set
            {
                // Independent of PaisResidenciaId: setting one id leaves the other unchanged.
                if (Equals(value, this.paisTerritorioResidenciaFiscalId)) return;
                this.paisTerritorioResidenciaFiscalId = value;
                this.NotifyOfPropertyChange(() => this.PaisTerritorioResidenciaFiscalId);
            }
        }

        public string CiudadNacimiento
        {
            get { return this.ciudadNacimiento; }
            set
            {
                if (Equals(value, this.ciudadNacimiento)) return;
                this.ciudadNacimiento = value;
                this.NotifyOfPropertyChange(() => this.CiudadNacimiento);
            }
        }

        public int PaisNacimientoId
        {
            get { return this.paisNacimientoId; }
            set
            {
                if (Equals(value, this.paisNacimientoId)) return;
                this.paisNacimientoId = value;
                this.NotifyOfPropertyChange(() => this.PaisNacimientoId);
            }
        }

        public ClavePercepcionIrpfDto ClavePercepcionIrpf
        {
            get { return this.clavePercepcionIrpf; }
            set
            {
                // ClavePercepcionIrpf and SubClavePercepcionIrpf are set independently. No setter
                // here clears or checks the subkey when the key changes.
                if (Equals(value, this.clavePercepcionIrpf)) return;
                this.clavePercepcionIrpf = value;
                this.NotifyOfPropertyChange(() => this.ClavePercepcionIrpf);
            }
        }

        public SubClavePercepcionIrpfDto SubClavePercepcionIrpf
        {
            get { return this.subClavePercepcionIrpf; }
            set
            {
                if (Equals(value, this.subClavePercepcionIrpf)) return;
                this.subClavePercepcionIrpf = value;
                this.NotifyOfPropertyChange(() => this.SubClavePercepcionIrpf);
            }
        }

        public bool CalculoPorcentajeSinFechaVcto
        {
            get { return this.calculoPorcentajeSinFechaVcto; }
            set
            {
                if (Equals(value, this.calculoPorcentajeSinFechaVcto)) return;
                this.calculoPorcentajeSinFechaVcto = value;
                this.NotifyOfPropertyChange(() => this.CalculoPorcentajeSinFechaVcto);
            }
        }

        /// <summary>
        /// Clave del tipo de contrato o relación del modelo 145: 1 general, 2 duración inferior al año,
        /// 3 relación laboral especial de carácter dependiente, 4 relación esporádica por peonadas o
        /// jornales. Vacía si no hay ninguna marcada.
        /// </summary>
        public string GetTipoContratoRelacion()
        {
            // Checks run from 1 to 4 and return on the first true flag, so when several are set
            // the lowest key wins. For example, with General false and both DuracionInferiorAnyo
            // and EspecialCaracterDependiente true, the result is "2". The nullable
            // SituacionLaboral enum is not read.
            if (SituacionLaboralGeneral) return "1";
            if (SituacionLaboralDuracionInferiorAnyo) return "2";
            if (SituacionLaboralEspecialCaracterDependiente) return "3";
            if (SituacionLaboralEsporadicaPeonadasJornales) return "4";
            // With all four flags false, as on a freshly created instance, the result is an empty
            // string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// Si los datos o alguno de sus descendientes, ascendientes, importes fijos o causas de
        /// regularización han cambiado.
        /// </summary>
        public bool HayCambios()
        {
            // Adds nothing of its own: the result is whatever the inherited
            // HasChangesWithAggregates returns for this instance.
            return HasChangesWithAggregates;
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // Evaluates left to right and stops at the first true, so once the inherited check
                // or an earlier collection reports a change, the later collections are not
                // scanned. A null collection is skipped, and an empty one contributes false.
                // Within one collection, Any stops at the first item whose
                // HasChangesWithAggregates is true. Example: with Descendientes null and
                // Ascendientes holding one changed item, the result is true and ImportesFijosIrpf
                // and CausasAAplicar are never enumerated.
                return base.AggregatesHasChanges
                    || (Descendientes != null && Descendientes.Any(x => x.HasChangesWithAggregates))
                    || (Ascendientes != null && Ascendientes.Any(x => x.HasChangesWithAggregates))
                    || (ImportesFijosIrpf != null && ImportesFijosIrpf.Any(x => x.HasChangesWithAggregates))
                    || (CausasAAplicar != null && CausasAAplicar.Any(x => x.HasChangesWithAggregates));
            }
        }
    }
}
