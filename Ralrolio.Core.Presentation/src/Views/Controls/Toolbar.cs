using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Views.Controls.Helpers;
using Ralrolio.Core.Presentation.Views.Interfaces;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// The toolbar of a screen; its data context is the screen. Each button calls the screen's
    /// member of its name; the view that owns the toolbar (a ViewWithToolbar) sets which buttons
    /// show, and gives the grid whose selected row Duplicate and Delete take.
    /// </summary>
    public class Toolbar : UserControl, IToolbar
    {
        /// <summary>
        /// The screen's popup menu of the subcontractor gateway (the Internet button).
        /// </summary>
        private static readonly DependencyProperty InternetPopupProperty = DependencyProperty.Register("InternetPopup", typeof(BarManager), typeof(Toolbar), new PropertyMetadata(null));

        private readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly Button newButton, duplicateButton, deleteButton, printButton, exportButton, saveButton,
            internetButton, importDataButton, importDataOptionButton, exportDataButton, videoButton, afiButton;
        private ViewWithToolbar view;

        public Toolbar()
        {
            newButton = AddButton("Nuevo", () => CallScreen("New"));
            duplicateButton = AddButton("Duplicar", () => ContainerBootstrapper.Resolve<IEventAggregator>().PublishOnCurrentThread(new DuplicateDtoMessage(Grid()?.SelectedItem)));
            deleteButton = AddButton("Eliminar", () => CrudControlHelper.Delete(this, Grid()));
            printButton = AddButton("Imprimir", () => CallScreen("Print"));
            exportButton = AddButton("Exportar", () => CallScreen("Export", (DataContext as DXDockingScreen)?.GetTableView()));
            saveButton = AddButton("Guardar", () => CallScreen("Save"));
            internetButton = AddButton("Internet", () => ShowMenu(internetButton, BarMenu(GetValue(InternetPopupProperty) as BarManager)));
            importDataButton = AddButton("ImportarDatos", () => CallScreen("ImportData"));
            importDataOptionButton = AddButton("ImportarDatos", () => ShowMenu(importDataOptionButton, OptionMenu(view?.ImportDataOptionButtonItems, option => CallScreen("ImportDataOption", option))));
            exportDataButton = AddButton("ExportarDatos", () => CallScreen(Find(DataContext, "ExportData", 0) != null ? "ExportData" : "ExportXML"));
            videoButton = AddButton("Video", () => ShowMenu(videoButton, OptionMenu((DataContext as DXDockingScreen)?.VideoItems, option => CallScreen("OpenVideoTutorial", option.Title))));
            afiButton = AddButton("AFI", () => ShowMenu(afiButton, BarMenu(view?.AfiButtonPopupControlContainer as BarManager)));
            SetBinding(InternetPopupProperty, new Binding("NetContrataPopupControlContainer"));
            Content = panel;
            // The state a ViewWithToolbar's defaults give: New shown; Duplicate and Delete enabled but hidden.
            foreach (Button button in panel.Children)
                button.Visibility = button == newButton ? Visibility.Visible : Visibility.Collapsed;
            printButton.IsEnabled = exportButton.IsEnabled = saveButton.IsEnabled = false;
        }

        public bool NewButtonIsEnabled { get => newButton.IsEnabled; set => newButton.IsEnabled = value; }
        public bool DuplicateButtonIsEnabled { get => duplicateButton.IsEnabled; set => duplicateButton.IsEnabled = value; }
        public bool DeleteButtonIsEnabled { get => deleteButton.IsEnabled; set => deleteButton.IsEnabled = value; }
        public bool PrintButtonIsEnabled { get => printButton.IsEnabled; set => printButton.IsEnabled = value; }
        public bool ExportButtonIsEnabled { get => exportButton.IsEnabled; set => exportButton.IsEnabled = value; }
        public bool SaveButtonIsEnabled { get => saveButton.IsEnabled; set => saveButton.IsEnabled = value; }
        public bool NewButtonIsVisible { get => IsShown(newButton); set => Show(newButton, value); }
        public bool DuplicateButtonIsVisible { get => IsShown(duplicateButton); set => Show(duplicateButton, value); }
        public bool DeleteButtonIsVisible { get => IsShown(deleteButton); set => Show(deleteButton, value); }
        public bool PrintButtonIsVisible { get => IsShown(printButton); set => Show(printButton, value); }
        public bool ExportButtonIsVisible { get => IsShown(exportButton); set => Show(exportButton, value); }
        public bool SaveButtonIsVisible { get => IsShown(saveButton); set => Show(saveButton, value); }
        public bool InternetButtonIsVisible { get => IsShown(internetButton); set => Show(internetButton, value); }
        public bool ImportDataButtonIsVisible { get => IsShown(importDataButton); set => Show(importDataButton, value); }
        public bool ImportDataOptionButtonIsVisible { get => IsShown(importDataOptionButton); set => Show(importDataOptionButton, value); }
        public bool ExportDataButtonIsVisible { get => IsShown(exportDataButton); set => Show(exportDataButton, value); }
        public bool VideoButtonIsVisible { get => IsShown(videoButton); set => Show(videoButton, value); }
        public bool AfiButtonIsVisible { get => IsShown(afiButton); set => Show(afiButton, value); }

        /// <summary>
        /// Hands the toolbar to the active screen's view: its buttons take the view's flags, and the
        /// view's later changes reach them. With no such view (a screen without toolbar, or none
        /// open) the toolbar hides.
        /// </summary>
        public void ShowFor(object activeView)
        {
            if (view != null && view.Toolbar == this) view.Toolbar = new Toolbar();
            view = activeView as ViewWithToolbar;
            Visibility = view == null ? Visibility.Collapsed : Visibility.Visible;
            if (view == null) return;
            foreach (PropertyInfo flag in typeof(IToolbar).GetProperties())
                flag.SetValue(this, typeof(ViewWithToolbar).GetProperty(flag.Name).GetValue(view));
            view.Toolbar = this;
        }

        /// <summary>
        /// Calls the screen's public method of that name and number of arguments, as a Caliburn
        /// action finds it: the one its own class declares before its bases', so a screen's member
        /// that hides its base's is the one called. The export-data button calls the screen's
        /// ExportData where it has one (the screens that list data), else its ExportXML.
        /// </summary>
        public static object Call(object screen, string method, params object[] args)
        {
            return Find(screen, method, args.Length)?.Invoke(screen, args);
        }

        private static MethodInfo Find(object screen, string method, int arguments)
        {
            for (Type type = screen?.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo found = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == arguments);
                if (found != null) return found;
            }
            return null;
        }

        private void CallScreen(string method, params object[] args)
        {
            Call(DataContext, method, args);
        }

        /// <summary>
        /// The grid of the view whose row the user works on: the one holding the keyboard focus,
        /// else the view's first.
        /// </summary>
        private GridControl Grid()
        {
            List<GridControl> grids = view == null ? new List<GridControl>() : VisualElementFinder.FindLogicalChildrens<GridControl>(view).ToList();
            return grids.FirstOrDefault(g => g.IsKeyboardFocusWithin) ?? grids.FirstOrDefault();
        }

        /// <summary>
        /// A button that leaves the keyboard focus where it is (on the row of the grid); what the
        /// screen throws reaches the user as a message.
        /// </summary>
        private Button AddButton(string label, Action action)
        {
            var button = new Button { Content = ResourceProviderFactory.TranslateLabel(label), Focusable = false, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += (sender, e) => Run(action);
            panel.Children.Add(button);
            return button;
        }

        private static bool IsShown(UIElement button) => button.Visibility == Visibility.Visible;

        private static void Show(UIElement button, bool visible) => button.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;

        private static void ShowMenu(Button button, ContextMenu menu)
        {
            if (menu.Items.Count == 0) return;
            menu.PlacementTarget = button;
            menu.IsOpen = true;
        }

        /// <summary>
        /// The entries of a drop-down (video tutorials, import options): choosing one hands it to the screen.
        /// </summary>
        private ContextMenu OptionMenu(IEnumerable<ContextMenuOption> options, Action<ContextMenuOption> choose)
        {
            var menu = new ContextMenu();
            foreach (ContextMenuOption option in options ?? Enumerable.Empty<ContextMenuOption>())
            {
                var item = new MenuItem { Header = option.Title };
                item.Click += (sender, e) => Run(() => choose(option));
                menu.Items.Add(item);
            }
            return menu;
        }

        /// <summary>
        /// The screen's popup of bars (AFI, Internet) as a menu: a sub-item opens its entries, an
        /// entry clicks the bar item, whose handler calls the screen with the entry's text.
        /// </summary>
        private ContextMenu BarMenu(BarManager popup)
        {
            var menu = new ContextMenu();
            foreach (BarItem barItem in popup?.Bars.SelectMany(b => b.Items) ?? Enumerable.Empty<BarItem>())
                menu.Items.Add(BarMenuItem(barItem));
            return menu;
        }

        private MenuItem BarMenuItem(BarItem barItem)
        {
            var item = new MenuItem { Header = barItem.Content };
            if (barItem is BarSubItem sub)
                foreach (BarItem child in sub.Items)
                    item.Items.Add(BarMenuItem(child));
            else
                item.Click += (sender, e) => Run(barItem.PerformClick);
            return item;
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                ErrorHandler.HandleError(ErrorHandler.GetMostInnerMessage(cause), cause, true);
            }
        }
    }
}
