/*
 * Provides a user control that holds a bindable list of contextual menu options for each control
 * and turns a double-click in a list view into a ContextualMenuSelectedItemMessage published on
 * the UI thread through the event aggregator. The aggregator is fetched from the Unity container
 * at construction, outside the designer. A separate ContextualMenuState object, reached through
 * the static State property, is shared by every ContextualMenu and carries the expanded flag and
 * maximum width with change notifications for binding.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages;
using Caliburn.Micro;
using DevExpress.Xpf.Docking;
using Unity;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for ContextualMenu.xaml
    /// </summary>
    public partial class ContextualMenu: UserControl
    {
        private IEventAggregator EventAggregator { get; set; }

        public static readonly DependencyProperty MenuOptionsProperty = DependencyProperty.Register("MenuOptions", typeof(ObservableCollection<ContextMenuOption>), typeof(ContextualMenu), new PropertyMetadata(null));
        public static ContextualMenuState State { get { return ContextualMenuState.Instance; } }
        public ObservableCollection<ContextMenuOption>  MenuOptions {
            get { return (ObservableCollection<ContextMenuOption> )GetValue(MenuOptionsProperty); }
            set { SetValue(MenuOptionsProperty, value); }
        }

        public ContextualMenu()
        {
            InitializeComponent();

            // The design-mode check means the container is queried only at run time; in the
            // designer EventAggregator stays unset.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Event aggregator (event bus publisher and subscription)
                EventAggregator = ContainerBootstrapper.Container.Resolve<IEventAggregator>();
            }

            // The dependency property's default is null, so each control creates its own
            // collection here rather than sharing one default instance across controls.
            MenuOptions = new ObservableCollection<ContextMenuOption>();
            MenuOptions.CollectionChanged += MenuOptionsOnCollectionChanged;
        }

        private void MenuOptionsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
        }

        private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a ListView sender is handled; its selected item is published as it is,
            // including null when nothing is selected.
            var listView = sender as ListView;

            if (listView == null) return;
            EventAggregator.PublishOnUIThread(new ContextualMenuSelectedItemMessage(listView.SelectedItem));
        }
    }
    /// <summary>
    /// Holds one process-wide instance, created on first access; both setters skip the notification
    /// when the new value equals the current one.
    /// </summary>
    public class ContextualMenuState : PropertyChangedBase
    {
        private bool isExpanded;
        private double maxWidth;
        
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded == value) return;

                isExpanded = value;
                NotifyOfPropertyChange(nameof(IsExpanded));
            }
        }
        public double MaxWidth
        {
            get { return maxWidth; }
            set
            {
                if (maxWidth == value) return;

                maxWidth = value;
                NotifyOfPropertyChange(nameof(MaxWidth));
            }
        }

        private static ContextualMenuState instance;
        private ContextualMenuState() { }

        /// <summary>
        /// The first read builds the instance with MaxWidth 300 and IsExpanded false; later reads
        /// return that same object.
        /// </summary>
        public static ContextualMenuState Instance
        {
            get
            {
                if (instance == null)
                    instance = new ContextualMenuState
                    {
                        MaxWidth = 300,
                    };
                return instance;
            }
        }
    }
}
