using System.Collections.ObjectModel;

namespace Ralrolio.Core.Presentation.BaseViewModel.List
{
    /// <summary>
    /// Supplies the rows of a list screen.
    /// </summary>
    public interface IListViewModelProvider<TListDto>
    {
        ObservableCollection<TListDto> ItemsList { get; set; }

        void GetItems();
    }
}
