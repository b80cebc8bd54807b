using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Application;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// A master agreement opened from ListConveniosViewModel: its data, the pay concepts it takes
    /// from the master concepts, and its categories with the amount each pays of those concepts.
    /// </summary>
    [EditPermissionRestriction("CrudConvenios")]
    public class EditConvenioViewModel : BaseEditViewModel<ConvenioMaestroDto, ConvenioListDto>, IEditPermissionRestriction
    {
        private IList<ConceptoSalarialDto> conceptosMaestros;
        private CategoriaDto selectedCategoria;

        public EditConvenioViewModel(IConvenioService service, IEventAggregator eventAggregator, ConvenioMaestroDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }

        private IConvenioService ConvenioService => (IConvenioService)Service;

        /// <summary>
        /// The master concepts an agreement's concept is taken from, read once.
        /// </summary>
        public IList<ConceptoSalarialDto> ConceptosMaestros => conceptosMaestros ?? (conceptosMaestros = ConvenioService.GetConceptosSalarialesMaestros());

        public ConceptoSalarialDto SelectedConceptoMaestro { get; set; }

        public ConceptoSalarialConvenioDto SelectedConcepto { get; set; }

        public decimal Importe { get; set; }

        public CategoriaDto SelectedCategoria
        {
            get { return selectedCategoria; }
            set { selectedCategoria = value; NotifyOfPropertyChange(() => SelectedCategoria); }
        }

        /// <summary>
        /// The chosen master concept becomes one of the agreement's concepts, once: a copy of its
        /// values (months, contribution and IRPF flags), as a downloaded agreement takes it, not a master.
        /// </summary>
        public void NuevoConcepto()
        {
            var maestro = SelectedConceptoMaestro;
            if (maestro == null || SelectedItem.ConceptosSalariales.Any(c => c.Codigo == maestro.Codigo))
                return;
            var concepto = new ConceptoSalarialConvenioDto().CopyPropertyValuesFromDto(maestro, cloning: true);
            concepto.EsMaestro = false;
            SelectedItem.ConceptosSalariales.Add(concepto);
            NotifyOfPropertyChange(() => IsDirty);
        }

        /// <summary>
        /// A category of the agreement's year with the next free code; its names, hours and tariff
        /// group are filled in its row.
        /// </summary>
        public void NuevaCategoria()
        {
            int anyo;
            if (!int.TryParse(SelectedItem.Anyo, out anyo))
                anyo = DateTime.Today.Year;
            SelectedCategoria = new CategoriaDto
            {
                Codigo = SelectedItem.Categorias.Select(c => c.Codigo).DefaultIfEmpty().Max() + 1,
                Anyo = anyo,
                FechaInicio = new DateTime(anyo, 1, 1),
                FechaFin = new DateTime(anyo, 12, 31)
            };
            SelectedItem.Categorias.Add(SelectedCategoria);
            NotifyOfPropertyChange(() => IsDirty);
        }

        /// <summary>
        /// The selected category pays the selected agreement concept the amount given.
        /// </summary>
        public void NuevoImporte()
        {
            if (SelectedCategoria == null || SelectedConcepto == null)
                return;
            SelectedCategoria.ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = SelectedConcepto, Importe = Importe });
            NotifyOfPropertyChange(() => IsDirty);
        }

        public override void Next()
        {
            SelectedItem = ConvenioService.GetconvenioSiguiente(SelectedItem);
        }

        public override void Previous()
        {
            SelectedItem = ConvenioService.GetConvenioAnterior(SelectedItem);
        }
    }
}
