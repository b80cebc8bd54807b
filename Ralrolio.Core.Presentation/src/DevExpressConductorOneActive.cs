using System;
using System.Linq;
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation
{
    /// <summary>
    /// The docking shell's conductor: its items are the open document tabs, one of them active.
    /// </summary>
    public class DevExpressConductorOneActive<T> : Conductor<T>.Collection.OneActive where T : class
    {
        public DevExpressConductorOneActive() {
            CloseAction = CloseItem;
        }

        /// <summary>
        /// Closes a tab when it agrees; the screens opened from the shell receive it.
        /// </summary>
        public Action<T> CloseAction { get; set; }

        /// <summary>
        /// The open tab with that screen key or of a type of that name.
        /// </summary>
        public T GetScreenByKey(string key) {
            return Items.FirstOrDefault(item => item is DXDockingScreen screen && (screen.ScreenKey == key || screen.GetType().Name == key));
        }

        private void CloseItem(T item) {
            if (item is DXDockingScreen screen && !screen.CanCloseTab())
                return;
            DeactivateItem(item, true);
        }

        public override void DeactivateItem(T item, bool close) {
            base.DeactivateItem(item, close);
            if (close && item is DXDockingScreen screen && !Items.Contains(item))
                screen.OnCustomClose();
        }
    }
}
