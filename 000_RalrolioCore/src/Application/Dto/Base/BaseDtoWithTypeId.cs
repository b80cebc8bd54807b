namespace Ralrolio.Core.Application.Dto.Base
{
    public abstract class BaseDtoWithTypeId<TId>
    {
        public TId Id { get; set; }
        public bool IsNew { get { return true; } }
        public virtual void NotifyOfPropertyChange(string propertyName) { }
        public virtual void NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<System.Func<TProperty>> property) { }
    }
}
