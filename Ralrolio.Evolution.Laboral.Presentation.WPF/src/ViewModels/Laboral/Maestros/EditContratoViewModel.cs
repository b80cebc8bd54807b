/*
 * Edits one contract record through the base edit view model and exposes the lookup lists its form
 * offers. Each list is fetched from the contract service on first read and then kept for the life
 * of this view model.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// A contract template opened from ListContratoViewModel: code, description, decree, its type,
    /// working day, modality and character, and the master clauses assigned to it.
    /// </summary>
    [EditPermissionRestriction("CrudContratos")]
    public class EditContratoViewModel : BaseEditViewModel<ContratoDto>, IEditPermissionRestriction
    {
        private IList<ClausulaContratoDto> clausulas;
        private IList<JornadaContratoDto> jornadas;
        private IList<ModalidadContratoDto> modalidades;
        private IList<TipoContratoDto> tipos;
        private IList<CaracterContratoDto> caracteres;

        public EditContratoViewModel(IContratoService service, IEventAggregator eventAggregator, ContratoDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }

        /// <summary>
        /// Casts the base Service back to IContratoService; the constructor accepts only that type
        /// for it.
        /// </summary>
        private IContratoService ContratoService => (IContratoService)Service;

        /// <summary>
        /// The first read calls the service and stores the list, and later reads reuse it even if
        /// the data changes; a null result is not stored, so the next read calls the service again.
        /// The other four lists behave the same.
        /// </summary>
        public IList<ClausulaContratoDto> Clausulas => clausulas ?? (clausulas = ContratoService.GetClausulas());

        public IList<JornadaContratoDto> Jornadas => jornadas ?? (jornadas = ContratoService.GetJornadas());

        public IList<ModalidadContratoDto> Modalidades => modalidades ?? (modalidades = ContratoService.GetModalidades());

        public IList<TipoContratoDto> Tipos => tipos ?? (tipos = ContratoService.GetTipos());

        public IList<CaracterContratoDto> Caracteres => caracteres ?? (caracteres = ContratoService.GetCaracteres());
    }
}
