using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Presentation.Helpers;

namespace Ralrolio.Evolution.Presentation.ViewModels.Empresas
{
    /// <summary>
    /// Base of the screens that edit a company: besides the edit base, it fills in locations from
    /// postal codes, looks for persons and companies with the same tax ID and steps between records.
    /// </summary>
    public abstract class BaseEditEmpresaViewModel<TDto, TListDto> : BaseEditViewModel<TDto, TListDto>
        where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        protected BaseEditEmpresaViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, TDto currentItem,
            ILocationAssignator locationAssignator, IPersonaSearcher personaSearcher)
            : base(service, eventAggregator, currentItem)
        {
            LocationAssignator = locationAssignator;
            PersonaSearcher = personaSearcher;
        }

        protected ILocationAssignator LocationAssignator { get; }

        protected IPersonaSearcher PersonaSearcher { get; }

        /// <summary>
        /// A tax id was typed: a person's is upper-cased and its letter completed, then the others
        /// with the same tax id are shown.
        /// </summary>
        protected void ProcessNifCif(object changed)
        {
            var persona = changed as PersonaDto;
            if (persona != null)
            {
                persona.NifCifToUpper();
                persona.AutocompleteNifLetter();
            }
            ShowSamePersonas(changed);
        }

        /// <summary>
        /// Shows the persons and companies that share the tax ID of the changed person.
        /// </summary>
        protected virtual void ShowSamePersonas(object changed)
        {
        }

        /// <summary>
        /// Steps to the previous record.
        /// </summary>
        public virtual void Anterior(object o)
        {
        }

        /// <summary>
        /// Steps to the next record.
        /// </summary>
        public virtual void Siguiente(object o)
        {
        }
    }
}
