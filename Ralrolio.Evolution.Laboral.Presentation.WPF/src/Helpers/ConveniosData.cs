/*
 * Holds the lookup data a convenio editing view binds to: lists fetched through IConvenioService,
 * plus enum-to-translated-text dictionaries. Each list stays null until one of the Load methods
 * fills it. The null check in each loader means that once a list is loaded, later calls skip the
 * service. The two formula lists are filled on a background task straight into their backing
 * fields. Change notification for them is raised only when the WatchTaskAsync wrapper fires
 * OnTaskCompleted. BuscarConveniosSeguridadSocialDto replaces the cached social security list with
 * the search result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class ConveniosData : PropertyChangedBase
    {
        /// <summary>
        /// A null value in any of these fields means "not loaded yet", and the Load methods test
        /// for exactly that.
        /// </summary>
        private IList<ConvenioSeguridadSocialDto> conveniosSeguridadSocial;
        private IList<ConceptosPagasGarantiasDto> conceptosPagasGarantias;
        private IList<FormulaDto> formulas;
        private IList<FormulaDto> formulasImporteBrutoTeoricoAnual;

        public ConveniosData(IConvenioService service)
        {
            Service = service;
        }

        /// <summary>
        /// Set once in the constructor; every fetch and search in this class goes through it.
        /// </summary>
        private IConvenioService Service { get; set; }

        public IList<ConvenioSeguridadSocialDto> ConveniosSeguridadSocial
        {
            get
            {
                return this.conveniosSeguridadSocial;
            }
            // Private, so only the loader and the search method replace the list. Notification
            // fires on every assignment, even when the same reference is assigned again.
            private set
            {
                this.conveniosSeguridadSocial = value;
                this.NotifyOfPropertyChange(() => this.ConveniosSeguridadSocial);
            }
        }

        //Transform the PeriodoCambioAntiguedad Enum understandable for user
        public Dictionary<PeriodoCambioAntiguedad, string> PeriodosCambioAntiguedad
        {
            get
            {
                // Computed on every read; nothing is cached in this class.
                return EnumExtensions.GetTranslatedValues<PeriodoCambioAntiguedad>();
            }
        }

        public IList<ConceptosPagasGarantiasDto> ConceptosPagasGarantias
        {
            get
            {
                return this.conceptosPagasGarantias;
            }
            private set
            {
                this.conceptosPagasGarantias = value;
                this.NotifyOfPropertyChange(() => this.ConceptosPagasGarantias);
            }
        }

        public Dictionary<TipoImporte, string> TiposImporte
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoImporte>();
            }
        }

        public Dictionary<NumeroITsTramoGarantizadoEnum, string> NumerosIt
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<NumeroITsTramoGarantizadoEnum>();
            }
        }

        public Dictionary<TipoProrarrateo, string> TiposProrrateo
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoProrarrateo>();
            }
        }

        public Dictionary<TipoDescuentoIt, string> TiposDescuentoIt
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoDescuentoIt>();
            }
        }

        public Dictionary<TipoImpresionPagaExtraEnum, string> ImpresionReciboPagasExtra
        {
            get
            {
                // Stays false unless the setting parses as a boolean.
                bool associatedConcepts = false;
                string stringValue = ConfigManager.GetValue("AssociatedConceptsExtraPayEnabled");
                // The ConceptoTodas option is offered only when the setting parses as true. A
                // missing setting, an empty string, an unparsable value such as "yes", or "false"
                // all take this branch.
                if (string.IsNullOrEmpty(stringValue) || !bool.TryParse(stringValue, out associatedConcepts) || !associatedConcepts)
                {
                    // Filtering produces a new dictionary that lacks the ConceptoTodas key; every
                    // other translated entry is kept.
                    return EnumExtensions.GetTranslatedValues<TipoImpresionPagaExtraEnum>().Where(x => x.Key != TipoImpresionPagaExtraEnum.ConceptoTodas).ToDictionary(x => x.Key, x => x.Value);
                }
                return EnumExtensions.GetTranslatedValues<TipoImpresionPagaExtraEnum>();
            }
        }

        public Dictionary<DistribucionPagasExtra, string> DistribucionesPagaExtra
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<DistribucionPagasExtra>();
            }
        }

        public Dictionary<FormaCalculoPagaExtra, string> FormasCalculoPagaExtra
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<FormaCalculoPagaExtra>();
            }
        }

        public Dictionary<TipoDiaVacaciones, string> TiposDiaVacaciones
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoDiaVacaciones>();
            }
        }

        public IList<FormulaDto> Formulas
        {
            get
            {
                return this.formulas;
            }
            set
            {
                // Reference comparison: assigning the same list instance again raises no
                // notification.
                if (value != this.formulas)
                {
                    this.formulas = value;
                    this.NotifyOfPropertyChange(() => this.Formulas);
                }
            }
        }

        public IList<FormulaDto> FormulasImporteBrutoTeoricoAnual
        {
            get
            {
                return this.formulasImporteBrutoTeoricoAnual;
            }
            set
            {
                if (value != this.formulasImporteBrutoTeoricoAnual)
                {
                    this.formulasImporteBrutoTeoricoAnual = value;
                    this.NotifyOfPropertyChange(() => this.FormulasImporteBrutoTeoricoAnual);
                }
            }
        }

        public async Task LoadConceptosPagasGarantias()
        {
            if (this.ConceptosPagasGarantias == null)
            {
                // The service call and the setter both run on a thread-pool thread. If the service
                // returns null, the field stays null and the next call fetches again.
                await Task.Run(() => this.ConceptosPagasGarantias = this.Service.GetConceptosPagasGarantias());
            }
        }

        public async Task LoadConveniosSeguridadSocial()
        {
            if (this.ConveniosSeguridadSocial == null)
            {
                await Task.Run(() => this.ConveniosSeguridadSocial = this.Service.GetConveniosSeguridadSocial());
            }
        }

        public IList<ConvenioSeguridadSocialDto> BuscarConveniosSeguridadSocialDto(string busqueda)
        {
            // Runs synchronously on the caller's thread and skips the null check. After a search,
            // LoadConveniosSeguridadSocial sees a non-null list and will not bring back the full
            // list.
            this.ConveniosSeguridadSocial = this.Service.BuscarConveniosSeguridadSocialDto(busqueda);

            return this.ConveniosSeguridadSocial;
        }

        public void LoadFormulas()
        {
            if (this.formulas == null)
            {
                // InternalLoadFormulas starts running as soon as it is called, before the handler
                // is attached. LoadFormulas returns without waiting for the fetch to finish.
                WatchTaskAsync<object> watchTask = new WatchTaskAsync<object>(InternalLoadFormulas());
                watchTask.OnTaskCompleted += OnLoadTaskFormulasCompleted;
            }
        }

        private async Task<object> InternalLoadFormulas()
        {
            // Writes the backing field directly, bypassing the Formulas setter, so no notification
            // is raised here; the completion handler raises it instead.
            return await Task.Run(() => this.formulas = this.Service.GetFormulas());
        }

        /// <summary>
        /// Raises the single Formulas notification that the direct field write in
        /// InternalLoadFormulas skipped.
        /// </summary>
        private void OnLoadTaskFormulasCompleted(object source, System.EventArgs e)
        {
            this.NotifyOfPropertyChange(() => this.Formulas);
        }

        public void LoadFormulasImporteBrutoTeoricoAnual()
        {
            if (this.formulasImporteBrutoTeoricoAnual == null)
            {
                // Mirrors LoadFormulas, using the second list and its own completion handler.
                WatchTaskAsync<object> watchTask = new WatchTaskAsync<object>(InternalLoadFormulasImporteBrutoTeoricoAnual());
                watchTask.OnTaskCompleted += OnLoadTaskFormulasImporteBrutoTeoricoAnualCompleted;
            }
        }

        private async Task<object> InternalLoadFormulasImporteBrutoTeoricoAnual()
        {
            // Makes the same GetFormulas call as InternalLoadFormulas but stores the result in a
            // separate field, so loading one formula list never fills the other.
            return await Task.Run(() => this.formulasImporteBrutoTeoricoAnual = this.Service.GetFormulas());
        }

        /// <summary>
        /// Raises the notification skipped by the direct field write above, letting bindings pick
        /// up the loaded list.
        /// </summary>
        private void OnLoadTaskFormulasImporteBrutoTeoricoAnualCompleted(object source, System.EventArgs e)
        {
            this.NotifyOfPropertyChange(() => this.FormulasImporteBrutoTeoricoAnual);
        }

    }
}
