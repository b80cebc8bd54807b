/*
 * Edits a single PrestamoDto. The popup builds it through the container, supplying the debt, bank
 * accounts and agreement as overrides, and the container injects the services. The constructor
 * enables change tracking on the loan and starts loading the agreement's salary concepts without
 * waiting. ConceptosSalariales therefore stays null until that load finishes and raises its change
 * notification.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Deudas;

using Caliburn.Micro;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Deudas
{
    public class PrestamoViewModel : DXDockingScreen, IDeudaViewModel
    {
        #region Public Fields

        /// <summary>
        /// Same string the popup passes to the container when resolving loan editors.
        /// </summary>
        public const string Name = "PrestamoViewModel";

        #endregion Public Fields

        #region Private Fields

        private PrestamoDto prestamoDto;
        private IList<ConceptoSalarialDto> conceptosSalariales;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// deudaDto arrives typed as DeudaBaseDto and is narrowed with an as cast before change
        /// tracking is enabled on it.
        /// </summary>
        public PrestamoViewModel(DeudaBaseDto deudaDto, IList<CuentaBancoDto> cuentasBanco,
            IConceptosSalarialesService conceptosSalarialesService, IListadoService listadoService,
            ConvenioEmpresaListDto convenio)
        {
            ListadoService = listadoService;
            Prestamo = deudaDto as PrestamoDto;
            Prestamo.EnableTrackChanges();
            ConceptosSalarialesService = conceptosSalarialesService;
            Convenio = convenio;
            LoadConceptos();
        }

        /// <summary>
        /// async void started from the constructor, so the constructor returns before this
        /// finishes. The code after the await resumes on the context that created the view model.
        /// ITrabajadorService is resolved from the container at call time rather than injected.
        /// </summary>
        private async void LoadConceptos()
        {
            ITrabajadorService trabajadorService = ContainerBootstrapper.Resolve<ITrabajadorService>();

            // Only the agreement's Id is sent. Kept codes are 200 to 212 inclusive, plus 289 and
            // 290, so 205 and 290 stay while 213 and 288 are dropped.
            var conceptosSalarialesFiltrados = (await Task.Run(() => trabajadorService.GetConceptosSalarialesDeConvenio(new ConvenioEmpresaDto() { Id = Convenio.Id }))).Where<ConceptoSalarialConvenioDto>(x => (x.Codigo >= 200 && x.Codigo <= 212) || x.Codigo == 289 || x.Codigo == 290).ToList();

            // The list is assigned to the field, bypassing the setter, so the change notification
            // is raised explicitly once the copy is done.
            conceptosSalariales = new List<ConceptoSalarialDto>();

            foreach (var item in conceptosSalarialesFiltrados)
            {
                conceptosSalariales.Add(item);
            }
            NotifyOfPropertyChange(() => ConceptosSalariales);
        }

        #endregion Public Constructors

        #region Public Properties

        public ConvenioEmpresaListDto Convenio { get; set; }

        private IListadoService ListadoService { get; set; }

        public PrestamoDto Prestamo
        {
            get
            {
                return prestamoDto;
            }
            set
            {
                // The same instance is ignored; any other value notifies the view.
                if (prestamoDto == value) { return; }
                prestamoDto = value;
                NotifyOfPropertyChange();
            }
        }

        public IConceptosSalarialesService ConceptosSalarialesService { get; set; }

        public IList<ConceptoSalarialDto> ConceptosSalariales
        {
            get { return conceptosSalariales; }
            set
            {
                if (value != conceptosSalariales)
                {
                    conceptosSalariales = value;
                    NotifyOfPropertyChange(() => ConceptosSalariales);
                }
            }
        }

        #endregion Public Properties
    }
}
