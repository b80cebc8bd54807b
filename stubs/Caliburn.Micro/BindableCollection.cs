// Stand-in for Caliburn.Micro written for this project: an observable collection changed on the UI thread when there is one.
using System.Collections.ObjectModel;

namespace Caliburn.Micro
{
    /// <summary>
    /// Observable collection whose changes, and so their notifications, happen on the UI thread.
    /// </summary>
    public class BindableCollection<T> : ObservableCollection<T>
    {
        protected override void InsertItem(int index, T item)
        {
            Execute.OnUIThread(() => base.InsertItem(index, item));
        }

        protected override void SetItem(int index, T item)
        {
            Execute.OnUIThread(() => base.SetItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            Execute.OnUIThread(() => base.RemoveItem(index));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            Execute.OnUIThread(() => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            Execute.OnUIThread(() => base.ClearItems());
        }
    }
}
