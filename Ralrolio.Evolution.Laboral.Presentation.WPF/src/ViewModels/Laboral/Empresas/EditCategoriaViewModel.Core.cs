using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public partial class EditCategoriaViewModel
    {
        /// <summary>
        /// The category service the screen was built with.
        /// </summary>
        private new ICategoriaService Service
        {
            get { return (ICategoriaService)base.Service; }
        }

        /// <summary>
        /// True once SaveCategoria accepted the category; the caller reads it when the dialog closes.
        /// </summary>
        public bool SelectedItemSaved { get; private set; }

        /// <summary>
        /// A code or year that clashes with another category of the agreement gets a free code
        /// (IsCategoriaRepetida); the selectable salary items follow the category's own.
        /// </summary>
        private void IniPropertyListeners()
        {
            AddPropertyToListen(() => SelectedItem.Codigo, IsCategoriaRepetida);
            AddPropertyToListen(() => SelectedItem.Anyo, IsCategoriaRepetida);
            AddPropertyToListen(() => SelectedItem.ConceptosSalariales, o => SelectableConceptosSalarialesChanged());
        }
    }
}
