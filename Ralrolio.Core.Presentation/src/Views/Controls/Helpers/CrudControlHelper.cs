using Ralrolio.Core.Infraestructure.CrossCutting.Unity;

namespace Ralrolio.Core.Presentation.Views.Controls.Helpers
{
    using System;
    using System.Collections;
    using Application.Dto.Base;
    using Caliburn.Micro;
    using DevExpress.Xpf.Grid;
    using Messages;
    using Messages.Operations;
    using Ralrolio.Core.Presentation.Helpers;

    /// <summary>
    /// Static entry points for grid deletion and screen notifications. Each publishes a message and
    /// reports whether some subscriber marked it as handled.
    /// </summary>
    public static class CrudControlHelper
    {
        /// <summary>
        /// The event aggregator (publication-subscription System
        /// </summary>
        private static IEventAggregator eventAggregator;

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        /// <value>
        /// The event aggregator.
        /// </value>
        private static IEventAggregator EventAggregator
        {
            // Resolved from the container on first use, so the container must be set up before any
            // call. Later calls reuse the same instance.
            get { return eventAggregator ?? (eventAggregator = ContainerBootstrapper.Resolve<IEventAggregator>()); }
        }

        /// <summary>
        /// Delete this instance.
        /// </summary>
        /// <returns></returns>
        public static bool Delete(Toolbar toolbar, GridControl grid)
        {
            // Both grid and tableView may be null here. A null tableView makes local removal
            // return false without asking the user.
            var tableView = grid?.View as TableView;

            // Si la grilla esta en edicion, no se debe borrar la fila.
            if (tableView != null && tableView.IsEditing) return false;

            // Si alguien ya se encarga de eliminar el objecto de la collecccion, retornamos booleano.
            if (SendDeleteMessage(toolbar, grid)) return true;

            // Borramos del itemsource si nadie se encargo del mensaje.
            return DeleteFromItemsSource(tableView, grid);
        }

        /// <summary>
        /// Sends the delete message.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="grid">The grid.</param>
        /// <returns></returns>
        private static bool SendDeleteMessage(Toolbar toolbar, GridControl grid)
        {
            var message = BuildDeleteDtoMessage(toolbar, grid);
            // PublishOnCurrentThread runs the handlers before returning, so Handled is final when
            // it is read on the next line.
            EventAggregator.PublishOnCurrentThread(message);
            return message.Handled;
        }

        /// <summary>
        /// Deletes from source collection.
        /// </summary>
        /// <param name="tableView">The tableView.</param>
        /// <param name="grid">The grid.</param>
        /// <returns></returns>
        private static bool DeleteFromItemsSource(TableView tableView, GridControl grid)
        {
            // The item is removed only after the user confirms the prompt.
            if (ShouldDeleteFromItemsSource(tableView, grid))
            {
                (grid.ItemsSource as IList).Remove(grid.SelectedItem);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Shoulds the delete from ItemsSource.
        /// </summary>
        /// <param name="tableView">The table view.</param>
        /// <param name="grid">The grid.</param>
        /// <returns></returns>
        private static bool ShouldDeleteFromItemsSource(TableView tableView, GridControl grid)
        {
            // Returns false with no prompt when the view is not a TableView or ItemsSource is not
            // an IList. It also returns false when the selected item is not in the list, which
            // covers a null selection unless the list holds null.
            if (tableView == null || !(grid.ItemsSource is IList) || !(grid.ItemsSource as IList).Contains(grid.SelectedItem)) return false;
            return DisplayMessagesHelper.ShowDeleteMessageConfirmation(grid.SelectedItem);
        }

        /// <summary>
        /// Builds the delete message.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="grid">The grid.</param>
        /// <returns></returns>
        private static DeleteDtoMessage BuildDeleteDtoMessage(Toolbar toolbar, GridControl grid)
        {
            DeleteDtoMessage message;

            // Si no hay grilla, entonces el delete se hace solo si tienen un objeto seleccionado toolbar.
            if (grid == null)
            {
                // With no grid the message carries no item and is flagged to act on the selected
                // item instead.
                message = new DeleteDtoMessage(null).DeleteFromSelectedItem(true);

                // Si toolbar es null o la propiedad datacontext del toolbar es null o el screen Key es null, habilitamos el still delete from another screen
                if (toolbar?.DataContext is DXDockingScreen) message.WithScreenKey((toolbar.DataContext as DXDockingScreen).ScreenKey);
            }
            else
            {
                // SelectedItem may be null; the message is published anyway.
                message = new DeleteDtoMessage(grid.SelectedItem);

                // Si el datasource es null o el screen Key es null, habilitamos el still delete from another screen.
                var screen = grid.DataContext as DXDockingScreen;
                // A screen key is attached only when the DataContext is a DXDockingScreen.
                // Otherwise the message goes out without one.
                if (screen != null) message.WithScreenKey(screen.ScreenKey);
            }
            return message;
        }

        /// <summary>
        /// Sends the layout changed message.
        /// </summary>
        /// <param name="oldLayout">The old layout.</param>
        /// <param name="newLayout">The new layout.</param>
        /// <param name="streamLayout"></param>
        public static bool SendLayoutChangedMessage(string oldLayout, string newLayout, string streamLayout)
        {
            // Same synchronous publish pattern: returns true only if a handler set Handled.
            var message = new LayoutChangedMessage(oldLayout, newLayout, streamLayout);
            EventAggregator.PublishOnCurrentThread(message);
            return message.Handled;
        }

        /// <summary>
        /// Sends the on enter message.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public static bool SendOnEnterMessage(BaseDto dto)
        {
            // Same synchronous publish pattern: returns true only if a handler set Handled.
            var message = new OnEnterMessage(dto);
            EventAggregator.PublishOnCurrentThread(message);
            return message.Handled;
        }
    }
}
