namespace Ralrolio.Core.Presentation.BaseViewModel.List
{
    /// <summary>
    /// A list whose rows open in the detail screen TEditViewModel.
    /// </summary>
    public interface IListMasterDetailViewModel<TListDto, TEditViewModel>
    {
    }
}
