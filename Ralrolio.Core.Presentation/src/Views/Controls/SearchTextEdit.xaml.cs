/*
 * A DevExpress-based search box that mirrors its text into the Texto dependency property and
 * announces searches through the Caliburn event aggregator. Each announcement is a
 * SearchTextEditMessage carrying the sender, the SearchTextEditType and the current text. Messages
 * go out on every text edit, on Return or Escape, and on a click of the clear icon; Escape and the
 * clear icon first empty the box. The iconoBorrarOculto flag records whether the clear icon is
 * hidden, so its show and hide storyboards start only on a real change. The magnifier icon fades
 * out on focus and back in on blur, but only while the box is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Views.Interfaces;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using Unity;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for SearchTextEdit.xaml
    /// </summary>
    public partial class SearchTextEdit : UserControl, ISearchTextEdit
    {
        /// <summary>
        /// Registered with a change callback so that any write to Texto, including a binding
        /// update, reaches the inner text box; the default value is null.
        /// </summary>
        public static readonly DependencyProperty TextoProperty = DependencyProperty.Register("Texto", typeof(string), typeof(SearchTextEdit), new PropertyMetadata(null, OnTextoChanged));

        /// <summary>
        /// The cast of d holds because the property is registered with SearchTextEdit as its owner
        /// type.
        /// </summary>
        private static void OnTextoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SearchTextEdit)d).txtBuscar.Text = (string)e.NewValue;
        }
        public string Texto
        {
            get { return (string)GetValue(TextoProperty); }
            set
            {
                SetValue(TextoProperty, value);
                // The change callback also copies the value into the text box when bindings,
                // styles or SetValue write the property directly.
                this.txtBuscar.Text = value;
            }
        }

        /// <summary>
        /// Defaults to None, which the key and edit handlers reject by throwing, so every instance
        /// must set a real value in XAML before the user types.
        /// </summary>
        public static readonly DependencyProperty SearchTextEditTypeProperty = DependencyProperty.Register("SearchTextEditType", typeof(SearchTextEditType), typeof(SearchTextEdit), new PropertyMetadata(SearchTextEditType.None));

        public SearchTextEditType SearchTextEditType
        {
            get { return (SearchTextEditType)GetValue(SearchTextEditTypeProperty); }
            set
            {
                SetValue(SearchTextEditTypeProperty, value);
            }
        }

        IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// True while the clear icon is hidden, and it starts true because the box starts empty. It
        /// is passed into OcultarIconoBorrar and MostrarIconoBorrar and their result is written
        /// back, and they change it only on a real transition.
        /// </summary>
        bool iconoBorrarOculto = true;

        public SearchTextEdit()
        {
            InitializeComponent();
            // The aggregator is resolved from the Unity container, so
            // ContainerBootstrapper.Container must be built before this control is constructed.
            this.EventAggregator = ContainerBootstrapper.Container.Resolve<IEventAggregator>();
        }

        #region Eventos KeyUp, KeyDown, EditValueChanged, GotFocus, LostFocus

        private void txtBuscar_GotFocus(object sender, RoutedEventArgs e)
        {
            OcultarIconoLupa();
        }

        private void txtBuscar_LostFocus(object sender, RoutedEventArgs e)
        {
            MostrarIconoLupa();
        }

        private void iconoBorrar_MouseEnter(object sender, MouseEventArgs e)
        {
            ActivarDesactivarIconoBorrar(true);
        }

        private void iconoBorrar_MouseLeave(object sender, MouseEventArgs e)
        {
            ActivarDesactivarIconoBorrar(false);
        }

        private void OcultarIconoBorrar_Completed(object sender, EventArgs e)
        {
            iconoBorrar.IsEnabled = false;
        }

        private void MostrarIconoBorrar_Completed(object sender, EventArgs e)
        {
            iconoBorrar.IsEnabled = true;
        }

        private void iconoBorrar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Forcing the flag to false makes OcultarIconoBorrar clear the text and play the hide
            // animation even when the icon was already hidden. The message then carries the text
            // as it stands after clearing.
            iconoBorrarOculto = false;
            iconoBorrarOculto = OcultarIconoBorrar(iconoBorrarOculto);

            this.EventAggregator.PublishOnUIThread(new SearchTextEditMessage(this, this.SearchTextEditType, txtBuscar.Text));
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            // On KeyUp the key has already changed the text, so the icon hides as soon as the box
            // becomes empty and shows as soon as it gains text.
            if (string.IsNullOrEmpty(txtBuscar.Text))
            {
                iconoBorrarOculto = OcultarIconoBorrar(iconoBorrarOculto);
            }
            else
            {
                iconoBorrarOculto = MostrarIconoBorrar(iconoBorrarOculto);
            }
        }

        private void txtBuscar_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape clears the box the same way the clear icon does, so the message published
            // below carries the text left after clearing.
            if (e.Key == Key.Escape)
            {
                iconoBorrarOculto = false;
                iconoBorrarOculto = OcultarIconoBorrar(iconoBorrarOculto);
            }

            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                if (SearchTextEditType == SearchTextEditType.None)
                    throw new NotImplementedException("Es necesario especificar en el XAML la propiedad SearchTextEditType que indicará el tipo de busqueda del control SearchTextEdit.");

                this.EventAggregator.PublishOnUIThread(new SearchTextEditMessage(this, this.SearchTextEditType, txtBuscar.Text));
            }
        }

        private void txtBuscar_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // SetCurrentValue updates Texto without replacing a binding on it, so a two-way
            // binding still pushes the typed text to its source.
            SetCurrentValue(TextoProperty, txtBuscar.Text);
            // Only a null text skips publishing; an empty string is still announced.
            if (txtBuscar.Text != null)
            {
                if (SearchTextEditType == SearchTextEditType.None)
                    throw new NotImplementedException("Es necesario especificar en el XAML la propiedad SearchTextEditType que indicará el tipo de busqueda del control SearchTextEdit.");

                this.EventAggregator.PublishOnUIThread(new SearchTextEditMessage(this, this.SearchTextEditType, txtBuscar.Text));
            }
        }

        #endregion Eventos KeyUp, KeyDown, EditValueChanged, GotFocus, LostFocus

        private void OcultarIconoLupa()
        {
            if (String.IsNullOrEmpty(txtBuscar.Text))
            {
                Storyboard ocultarIconoLupa = (Storyboard)this.FindResource("OcultarIconoLupa");
                ocultarIconoLupa.Begin();
            }
        }

        private void MostrarIconoLupa()
        {
            if (String.IsNullOrEmpty(txtBuscar.Text))
            {
                // Opacity is set to 0 first, so the fade-in always starts from a fully hidden
                // icon.
                iconoLupa.Opacity = 0;

                Storyboard mostrarIconoLupa = (Storyboard)this.FindResource("MostrarIconoLupa");
                mostrarIconoLupa.Begin();
            }
        }

        private bool OcultarIconoBorrar(bool iconoBorrarOculto)
        {
            // Text is cleared only on the visible-to-hidden transition. If the flag is already
            // true, this returns true and leaves the text and the animation untouched.
            if (!iconoBorrarOculto)
            {
                txtBuscar.Text = String.Empty;
                iconoBorrarOculto = true;

                Storyboard ocultarIconoBorrar = (Storyboard)this.FindResource("OcultarIconoBorrar");
                ocultarIconoBorrar.Begin();
            }

            return iconoBorrarOculto;
        }

        private bool MostrarIconoBorrar(bool iconoBorrarOculto)
        {
            // This mirrors OcultarIconoBorrar but never touches the text; a box that already shows
            // the icon returns false without restarting the storyboard.
            if (iconoBorrarOculto)
            {
                iconoBorrarOculto = false;

                Storyboard mostrarIconoBorrar = (Storyboard)this.FindResource("MostrarIconoBorrar");
                mostrarIconoBorrar.Begin();
            }

            return iconoBorrarOculto;
        }

        private void ActivarDesactivarIconoBorrar(bool activar)
        {
            // A new BitmapImage is built on every hover change, and UriSource has to be set
            // between BeginInit and EndInit for the image to load.
            BitmapImage img = new BitmapImage();
            img.BeginInit();

            if (activar)
            {
                // Pack URI into this assembly's Images folder; the On and Off images differ only
                // in their file names.
                img.UriSource = new Uri(@"pack://application:,,,/Ralrolio.Core.Presentation;Component/Images/clear16On.png");
            }
            else
            {
                img.UriSource = new Uri(@"pack://application:,,,/Ralrolio.Core.Presentation;Component/Images/clear16Off.png");
            }

            img.EndInit();

            iconoBorrar.Source = img;
        }
    }
}
