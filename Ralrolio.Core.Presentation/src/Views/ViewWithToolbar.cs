/*
 * Lets a WPF view declare in XAML which toolbar buttons are enabled and visible, and forwards each
 * change to the IToolbar the view holds. Each bool button setting is a dependency property. Its
 * change callback finds the owning view through GetViewWithToolbar and writes the new value to the
 * member of Toolbar with the same name. The menu-item and popup settings are only stored on the
 * view. WPF runs change callbacks only when a value actually changes, so a setting left at its
 * default is never pushed, and the toolbar keeps its own initial state for that button. Subclasses
 * also get helpers for Caliburn.Micro message attachment and for opening a grid row on
 * double-click or Enter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Views.Interfaces;
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation.Views
{
    /// <summary>
    /// Base class for views that drive a toolbar. Subclasses set the button properties below in
    /// XAML or through bindings, and every change lands on whatever Toolbar refers to at that
    /// moment.
    /// </summary>
    public class ViewWithToolbar : UserControl
    {
        /// <summary>
        /// Plain field, not a dependency property: assigning it pushes nothing to the new toolbar.
        /// Buttons keep whatever state that toolbar already has until one of the properties below
        /// changes again (the shell's Toolbar.ShowFor copies them when it hands its toolbar over).
        /// </summary>
        private IToolbar toolbar = new Controls.Toolbar();
        /// <summary>
        /// Must be non-null before any button property changes from its default, because every
        /// change callback dereferences it without a check: until the shell hands over its
        /// toolbar, the view holds one of its own that the XAML's settings reach.
        /// </summary>
        public IToolbar Toolbar { get => toolbar; set => toolbar = value; }

        #region Dependency Properties 

        /// <summary>
        /// Unlike the rest, this is registered with RegisterAttached. The class defines no static
        /// GetNewButtonIsEnabled/SetNewButtonIsEnabled pair, so it is used through the instance
        /// wrapper below. If it is set on any object other than a ViewWithToolbar, its callback
        /// throws ArgumentException from GetViewWithToolbar.
        /// </summary>
        public static readonly DependencyProperty NewButtonIsEnabledProperty = DependencyProperty.RegisterAttached("NewButtonIsEnabled", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(true, OnNewButtonIsEnabledChanged));
        public bool NewButtonIsEnabled
        {
            get { return (bool)this.GetValue(NewButtonIsEnabledProperty); }
            set { this.SetValue(NewButtonIsEnabledProperty, value); }
        }
        /// <summary>
        /// Duplicate and Delete default to enabled, like New, but to hidden (see their IsVisible
        /// defaults). A view that only sets DeleteButtonIsVisible="True" therefore gets a button
        /// the toolbar was never told to disable.
        /// </summary>
        public static readonly DependencyProperty DuplicateButtonIsEnabledProperty = DependencyProperty.Register("DuplicateButtonIsEnabled", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(true, OnDuplicateButtonIsEnabledChanged));
        public bool DuplicateButtonIsEnabled
        {
            get { return (bool)this.GetValue(DuplicateButtonIsEnabledProperty); }
            set { this.SetValue(DuplicateButtonIsEnabledProperty, value); }
        }
        public static readonly DependencyProperty DeleteButtonIsEnabledProperty = DependencyProperty.Register("DeleteButtonIsEnabled", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(true, OnDeleteButtonIsEnabledChanged));
        public bool DeleteButtonIsEnabled
        {
            get { return (bool)this.GetValue(DeleteButtonIsEnabledProperty); }
            set { this.SetValue(DeleteButtonIsEnabledProperty, value); }
        }
        /// <summary>
        /// Print, Export and Save default to disabled, unlike New, Duplicate and Delete. A view
        /// that shows Save must also set SaveButtonIsEnabled to true before the toolbar is told to
        /// enable it.
        /// </summary>
        public static readonly DependencyProperty PrintButtonIsEnabledProperty = DependencyProperty.Register("PrintButtonIsEnabled", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnPrintButtonIsEnabledChanged));
        public bool PrintButtonIsEnabled
        {
            get { return (bool)this.GetValue(PrintButtonIsEnabledProperty); }
            set { this.SetValue(PrintButtonIsEnabledProperty, value); }
        }
        public static readonly DependencyProperty ExportButtonIsEnabledProperty = DependencyProperty.Register("ExportButtonIsEnabled", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnExportButtonIsEnabledChanged));
        public bool ExportButtonIsEnabled
        {
            get { return (bool)this.GetValue(ExportButtonIsEnabledProperty); }
            set { this.SetValue(ExportButtonIsEnabledProperty, value); }
        }
        public static readonly DependencyProperty SaveButtonIsEnabledProperty = DependencyProperty.Register("SaveButtonIsEnabled", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnSaveButtonIsEnabledChanged));
        public bool SaveButtonIsEnabled
        {
            get { return (bool)this.GetValue(SaveButtonIsEnabledProperty); }
            set { this.SetValue(SaveButtonIsEnabledProperty, value); }
        }
        /// <summary>
        /// Among the visibility flags, only New defaults to true; every other IsVisible property
        /// defaults to false. For example, DeleteButtonIsVisible="True" changes false to true, the
        /// callback fires, and Toolbar.DeleteButtonIsVisible becomes true. Setting it to "False"
        /// fires nothing, because the value is already the default.
        /// </summary>
        public static readonly DependencyProperty NewButtonIsVisibleProperty = DependencyProperty.Register("NewButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(true, OnNewButtonIsVisibleChanged));
        public bool NewButtonIsVisible
        {
            get { return (bool)this.GetValue(NewButtonIsVisibleProperty); }
            set { this.SetValue(NewButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty DuplicateButtonIsVisibleProperty = DependencyProperty.Register("DuplicateButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnDuplicateButtonIsVisibleChanged));
        public bool DuplicateButtonIsVisible
        {
            get { return (bool)this.GetValue(DuplicateButtonIsVisibleProperty); }
            set { this.SetValue(DuplicateButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty DeleteButtonIsVisibleProperty = DependencyProperty.Register("DeleteButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnDeleteButtonIsVisibleChanged));
        public bool DeleteButtonIsVisible
        {
            get { return (bool)this.GetValue(DeleteButtonIsVisibleProperty); }
            set { this.SetValue(DeleteButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty PrintButtonIsVisibleProperty = DependencyProperty.Register("PrintButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnPrintButtonIsVisibleChanged));
        public bool PrintButtonIsVisible
        {
            get { return (bool)this.GetValue(PrintButtonIsVisibleProperty); }
            set { this.SetValue(PrintButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty ExportButtonIsVisibleProperty = DependencyProperty.Register("ExportButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnExportButtonIsVisibleChanged));
        public bool ExportButtonIsVisible
        {
            get { return (bool)this.GetValue(ExportButtonIsVisibleProperty); }
            set { this.SetValue(ExportButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty SaveButtonIsVisibleProperty = DependencyProperty.Register("SaveButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnSaveButtonIsVisibleChanged));
        public bool SaveButtonIsVisible
        {
            get { return (bool)this.GetValue(SaveButtonIsVisibleProperty); }
            set { this.SetValue(SaveButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty InternetButtonIsVisibleProperty = DependencyProperty.Register("InternetButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnInternetButtonIsVisibleChanged));
        public bool InternetButtonIsVisible
        {
            get { return (bool)this.GetValue(InternetButtonIsVisibleProperty); }
            set { this.SetValue(InternetButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty ImportDataButtonIsVisibleProperty = DependencyProperty.Register("ImportDataButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnImportDataButtonIsVisibleChanged));
        public bool ImportDataButtonIsVisible
        {
            get { return (bool)this.GetValue(ImportDataButtonIsVisibleProperty); }
            set { this.SetValue(ImportDataButtonIsVisibleProperty, value); }
        }

        /// <summary>
        /// This flag controls only the option button's visibility. Its menu entries live in
        /// ImportDataOptionButtonItems, which has no callback.
        /// </summary>
        public static readonly DependencyProperty ImportDataOptionButtonIsVisibleProperty = DependencyProperty.Register("ImportDataOptionButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnImportDataOptionButtonIsVisibleChanged));
        public bool ImportDataOptionButtonIsVisible
        {
            get { return (bool)this.GetValue(ImportDataOptionButtonIsVisibleProperty); }
            set { this.SetValue(ImportDataOptionButtonIsVisibleProperty, value); }
        }
        /// <summary>
        /// Registered without a change callback, so the list is only stored on the view and nothing
        /// in this class hands it to Toolbar. Whatever builds the option button's menu has to read
        /// this property. The default is null, meaning no list has been set.
        /// </summary>
        public static readonly DependencyProperty ImportDataOptionButtonItemsProperty = DependencyProperty.Register("ImportDataOptionButtonItems", typeof(IList<ContextMenuOption>), typeof(ViewWithToolbar), new PropertyMetadata(null));
        public IList<ContextMenuOption> ImportDataOptionButtonItems
        {
            get { return (IList<ContextMenuOption>)this.GetValue(ImportDataOptionButtonItemsProperty); }
            set { this.SetValue(ImportDataOptionButtonItemsProperty, value); }
        }

        public static readonly DependencyProperty ExportDataButtonIsVisibleProperty = DependencyProperty.Register("ExportDataButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnExportDataButtonIsVisibleChanged));
        public bool ExportDataButtonIsVisible
        {
            get { return (bool)this.GetValue(ExportDataButtonIsVisibleProperty); }
            set { this.SetValue(ExportDataButtonIsVisibleProperty, value); }
        }
        public static readonly DependencyProperty VideoButtonIsVisibleProperty = DependencyProperty.Register("VideoButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnVideoButtonIsVisibleChanged));
        public bool VideoButtonIsVisible
        {
            get { return (bool)this.GetValue(VideoButtonIsVisibleProperty); }
            set { this.SetValue(VideoButtonIsVisibleProperty, value); }
        }
        /// <summary>
        /// Like ImportDataOptionButtonItems, this list has no callback and defaults to null. Only
        /// VideoButtonIsVisible is forwarded to the toolbar.
        /// </summary>
        public static readonly DependencyProperty VideoButtonItemsProperty = DependencyProperty.Register("VideoButtonItems", typeof(IList<ContextMenuOption>), typeof(ViewWithToolbar), new PropertyMetadata(null));
        public IList<ContextMenuOption> VideoButtonItems
        {
            get { return (IList<ContextMenuOption>)this.GetValue(VideoButtonItemsProperty); }
            set { this.SetValue(VideoButtonItemsProperty, value); }
        }
        public static readonly DependencyProperty AfiButtonIsVisibleProperty = DependencyProperty.Register("AfiButtonIsVisible", typeof(bool), typeof(ViewWithToolbar), new PropertyMetadata(false, OnAfiButtonIsVisibleChanged));
        public bool AfiButtonIsVisible
        {
            get { return (bool)this.GetValue(AfiButtonIsVisibleProperty); }
            set { this.SetValue(AfiButtonIsVisibleProperty, value); }
        }
        /// <summary>
        /// A UIElement for the Afi button's popup, stored on the view only. There is no callback,
        /// and the default is null. Toolbar is told only whether the Afi button is visible.
        /// </summary>
        public static readonly DependencyProperty AfiButtonPopupControlContainerProperty = DependencyProperty.Register("AfiButtonPopupControlContainer",  typeof(UIElement), typeof(ViewWithToolbar), new PropertyMetadata(null));
        public UIElement AfiButtonPopupControlContainer
        {
            get { return (UIElement)this.GetValue(AfiButtonPopupControlContainerProperty); }
            set { this.SetValue(AfiButtonPopupControlContainerProperty, value); }
        }      
        #endregion 

        #region Callbacks

        /// <summary>
        /// Every callback in this region follows one pattern: resolve the view with
        /// GetViewWithToolbar, then copy the new bool to the same-named member of the view's
        /// current Toolbar. The value is not stored anywhere else, so a toolbar assigned later gets
        /// no replay of earlier changes.
        /// </summary>
        private static void OnNewButtonIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.NewButtonIsEnabled = (bool)e.NewValue;
        }

        private static void OnDuplicateButtonIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.DuplicateButtonIsEnabled = (bool)e.NewValue;
        }

        /// <summary>
        /// Example: a binding on DeleteButtonIsEnabled whose source flips from true to false runs
        /// this with e.NewValue = false, and Toolbar.DeleteButtonIsEnabled becomes false.
        /// </summary>
        private static void OnDeleteButtonIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.DeleteButtonIsEnabled = (bool)e.NewValue;
        }

        private static void OnPrintButtonIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.PrintButtonIsEnabled = (bool)e.NewValue;
        }

        private static void OnExportButtonIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.ExportButtonIsEnabled = (bool)e.NewValue;
        }

        private static void OnSaveButtonIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.SaveButtonIsEnabled = (bool)e.NewValue;
        }
        /// <summary>
        /// The visibility callbacks use the same pattern as the enabled ones. Each writes one
        /// IsVisible member, and none of them touches the related enabled flag.
        /// </summary>
        private static void OnNewButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.NewButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnDuplicateButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.DuplicateButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnDeleteButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.DeleteButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnPrintButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.PrintButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnExportButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.ExportButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnSaveButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.SaveButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnInternetButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.InternetButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnImportDataButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.ImportDataButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnImportDataOptionButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.ImportDataOptionButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnExportDataButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.ExportDataButtonIsVisible = (bool)e.NewValue;
        }

        private static void OnVideoButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.VideoButtonIsVisible = (bool)e.NewValue;
        }

        /// <summary>
        /// Only visibility is forwarded for the Afi button. Its popup container stays on the view.
        /// </summary>
        private static void OnAfiButtonIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetViewWithToolbar(d, e).Toolbar.AfiButtonIsVisible = (bool) e.NewValue;
        }

        /// <summary>
        /// This is the shared guard for every callback. It casts d with "as", so a DependencyObject
        /// that isn't a ViewWithToolbar gives null instead of an InvalidCastException, and that
        /// null is then rejected below.
        /// </summary>
        private static ViewWithToolbar GetViewWithToolbar(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ViewWithToolbar viewWithToolbar = d as ViewWithToolbar;
            // WPF rejects non-bool values for these bool-typed properties before any callback
            // runs. In practice, only the type of d can trigger this exception, which matches the
            // exception text naming only the view type.
            if (viewWithToolbar == null || !(e.NewValue is bool))
                throw new ArgumentException(
                    "DependencyObject cannot be another thing except ViewWithToolbar");
            return viewWithToolbar;
        }
        #endregion

        /// <summary>
        /// A thin wrapper over Caliburn.Micro's Message.SetAttach, so subclasses can attach action
        /// messages to an element from code-behind. The attach string uses Caliburn.Micro's action
        /// syntax, for example "[Event Click] = [Action Save]".
        /// </summary>
        protected static void SetAttach(DependencyObject dep, string attach)
        {
            Message.SetAttach(dep, attach);
        }

        /// <summary>
        /// A list grid's double-click opens its selected row (the list screen's Edit).
        /// </summary>
        protected void OpenRowOnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Ignores sender and the event args. It acts on the view's DataContext at the moment
            // of the double-click, so the "Edit" call goes to whatever object is bound to the view
            // then, not to the grid that raised the event.
            Controls.Toolbar.Call(DataContext, "Edit");
        }

        /// <summary>
        /// Enter on a list grid's row opens it (an OnEnterMessage that the list screen handles).
        /// </summary>
        protected void OpenRowOnEnter(object sender, KeyEventArgs e)
        {
            // Any other key returns without setting e.Handled, so it keeps routing as usual.
            if (e.Key != Key.Enter) return;
            // Both casts tolerate null. A sender that isn't a DevExpress GridControl, a grid with
            // no selected row, or a selected item that isn't a BaseDto all pass null to
            // SendOnEnterMessage. Its bool result becomes e.Handled, so Enter stops routing to
            // later handlers only when it returns true.
            e.Handled = Controls.Helpers.CrudControlHelper.SendOnEnterMessage((sender as DevExpress.Xpf.Grid.GridControl)?.SelectedItem as Core.Application.Dto.Base.BaseDto);
        }
    }
}
