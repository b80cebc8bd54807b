// Stand-in for Caliburn.Micro written for this project: the base of the conductors, screens that activate and close other screens.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Caliburn.Micro
{
    /// <summary>
    /// What a child screen calls on its parent to be closed.
    /// </summary>
    public interface IConductor
    {
        void ActivateItem(object item);

        void DeactivateItem(object item, bool close);
    }

    public abstract class ConductorBase<T> : Screen, IConductor where T : class
    {
        public abstract void ActivateItem(T item);

        /// <summary>Deactivates the item; with close, first asks it whether it may close.</summary>
        public abstract void DeactivateItem(T item, bool close);

        void IConductor.ActivateItem(object item)
        {
            ActivateItem((T)item);
        }

        void IConductor.DeactivateItem(object item, bool close)
        {
            DeactivateItem((T)item, close);
        }

        /// <summary>Makes this conductor the parent of the item.</summary>
        protected virtual T EnsureItem(T newItem)
        {
            if (newItem is IChild child && child.Parent != this)
                child.Parent = this;
            return newItem;
        }

        protected void Release(T item)
        {
            if (item is IChild child && child.Parent == this)
                child.Parent = null;
        }

        /// <summary>Keeps Parent in step with an item collection changed from outside.</summary>
        protected void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.OldItems?.OfType<T>() ?? Enumerable.Empty<T>())
                Release(item);
            foreach (var item in e.NewItems?.OfType<T>() ?? Enumerable.Empty<T>())
                EnsureItem(item);
        }

        /// <summary>Asks the items one after another; true when all of them may close.</summary>
        protected static void CanCloseAll(IEnumerable<T> items, Action<bool> callback)
        {
            CanCloseFrom(items.Where(i => i != null).ToList(), 0, callback);
        }

        private static void CanCloseFrom(IList<T> items, int index, Action<bool> callback)
        {
            if (index == items.Count)
                callback(true);
            else if (items[index] is IGuardClose guard)
                guard.CanClose(canClose =>
                {
                    if (canClose)
                        CanCloseFrom(items, index + 1, callback);
                    else
                        callback(false);
                });
            else
                CanCloseFrom(items, index + 1, callback);
        }
    }

    public abstract class ConductorBaseWithActiveItem<T> : ConductorBase<T> where T : class
    {
        private T activeItem;

        public T ActiveItem
        {
            get => activeItem;
            set => ActivateItem(value);
        }

        /// <summary>Deactivates (or closes) the active item and activates the new one if this conductor is active.</summary>
        protected virtual void ChangeActiveItem(T newItem, bool closePrevious)
        {
            ScreenExtensions.TryDeactivate(activeItem, closePrevious);
            activeItem = EnsureItem(newItem);
            if (IsActive)
                ScreenExtensions.TryActivate(activeItem);
            NotifyOfPropertyChange(nameof(ActiveItem));
        }
    }
}
