namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// A restricter for the screens that implement TRestriction; other screens pass.
    /// </summary>
    public abstract class BaseRestricter<TRestriction> : IRestricter where TRestriction : class
    {
        public RestricterResult Check(DXDockingScreen viewModel)
        {
            var restriction = viewModel as TRestriction;
            return restriction == null ? RestricterResult.SuccessResult : CanOpen(restriction);
        }

        protected abstract RestricterResult CanOpen(TRestriction restriction);
    }
}
