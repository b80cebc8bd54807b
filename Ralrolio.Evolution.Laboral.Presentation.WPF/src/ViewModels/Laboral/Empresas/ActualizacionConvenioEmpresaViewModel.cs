using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// Brings a centre's agreement to the years its master agreement has moved to (menu
    /// "ActualizacionConvenioEmpresa"): the centre ticked in the companies' grid and the master
    /// agreement chosen, the comparison shows each new category's data beside the centre's, merged
    /// by the options; saving stores the merged categories in the centre's agreement.
    /// </summary>
    [AccessPermissionRestriction("AccesoActualizarConvenio")]
    public class ActualizacionConvenioEmpresaViewModel : FiltroGridEmpresaViewModel
    {
        private ConvenioListDto convenio;
        private ConvenioComparableDto convenioComparable;

        public ActualizacionConvenioEmpresaViewModel(IListadoService listadoService, IConvenioService convenioService)
            : base(listadoService)
        {
            ConvenioService = convenioService;
            Opcion = new OpcionConvenioComparableDto();
            Opcion.PropertyChanged += OpcionChanged;
        }

        private IConvenioService ConvenioService { get; set; }

        private IList<ConvenioListDto> convenios;
        public IList<ConvenioListDto> Convenios
        {
            get
            {
                if (convenios == null) convenios = ConvenioService.GetAll();
                return convenios;
            }
        }

        /// <summary>
        /// The master agreement; choosing it compares it with the ticked centre's agreement.
        /// </summary>
        public ConvenioListDto Convenio
        {
            get { return convenio; }
            set
            {
                convenio = value;
                NotifyOfPropertyChange(() => Convenio);
                ConvenioComparable = null;
            }
        }

        public OpcionConvenioComparableDto Opcion { get; private set; }

        public ConvenioComparableDto ConvenioComparable
        {
            get { return convenioComparable; }
            set
            {
                convenioComparable = value;
                NotifyOfPropertyChange(() => ConvenioComparable);
            }
        }

        /// <summary>
        /// The one centre ticked, or null.
        /// </summary>
        private CentroListadoDto Centro
        {
            get
            {
                var centros = Empresas == null ? new List<CentroListadoDto>() : Empresas.SelectMany(e => e.Centros).Where(c => c.IsSelected).ToList();
                return centros.Count == 1 ? centros[0] : null;
            }
        }

        private EmpresaLaboralListDto EmpresaDelCentro
        {
            get { return new EmpresaLaboralListDto { Id = Empresas.First(e => e.Centros.Contains(Centro)).Id }; }
        }

        protected override void ListenerCentro(object obj)
        {
            ConvenioComparable = null;
        }

        public override bool Validate()
        {
            if (Convenio == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ConvenioError, MessageBoxImage.Exclamation);
                return false;
            }
            if (Centro == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CentrosError, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The comparison of the master agreement's years that the centre's agreement lacks.
        /// </summary>
        public void Comparar()
        {
            if (Validate())
                ConvenioComparable = RunWithLoading(() => ConvenioService.GetConvenioComparableDto(Convenio, EmpresaDelCentro, new CentroListDto { Id = Centro.Id }, Opcion));
        }

        /// <summary>
        /// An option of one section merges that section again; the option on the centre's own
        /// categories makes the whole comparison again.
        /// </summary>
        private void OpcionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ConvenioComparable == null || Convenio == null || Centro == null)
                return;
            var centro = new CentroListDto { Id = Centro.Id };
            if (e.PropertyName.EndsWith("DatosGeneralCategoria"))
                ConvenioComparable = RunWithLoading(() => ConvenioService.FillDatosGeneralesCategoriaComparableOpcionChanged(Convenio, EmpresaDelCentro, centro, Opcion, ConvenioComparable));
            else if (e.PropertyName.EndsWith("ValorFijoCategoria"))
                ConvenioComparable = RunWithLoading(() => ConvenioService.FillValoresFijosCategoriaComparableOpcionChanged(Convenio, EmpresaDelCentro, centro, Opcion, ConvenioComparable));
            else if (e.PropertyName.EndsWith("ConceptoCategoria"))
                ConvenioComparable = RunWithLoading(() => ConvenioService.FillConceptosSalarialesCategoriaComparableOpcionChanged(Convenio, EmpresaDelCentro, centro, Opcion, ConvenioComparable));
            else if (e.PropertyName.EndsWith("PagaExtraCategoria"))
                ConvenioComparable = RunWithLoading(() => ConvenioService.FillPagasExtrasCategoriaComparableOpcionChanged(Convenio, EmpresaDelCentro, centro, Opcion, ConvenioComparable));
            else if (e.PropertyName.EndsWith("LineaAntiguedadCategoria"))
                ConvenioComparable = RunWithLoading(() => ConvenioService.FillLineasAntiguedadCategoriaComparableOpcionChanged(Convenio, EmpresaDelCentro, centro, Opcion, ConvenioComparable));
            else
                Comparar();
        }

        /// <summary>
        /// Stores the comparison shown (made first if it was not) in the centre's agreement.
        /// </summary>
        public override void Save()
        {
            if (!Validate() || !DisplayMessagesHelper.ShowMessageConfirmation(Labels.RecomendacionBackup))
                return;
            if (ConvenioComparable == null)
                Comparar();
            RunWithLoading(() => ConvenioService.SaveConvenioComparableDtoToConvenio(Convenio, EmpresaDelCentro, new CentroListDto { Id = Centro.Id }, Opcion, ConvenioComparable));
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ProcesoRealizadoConExito);
            Comparar();
        }
    }
}
