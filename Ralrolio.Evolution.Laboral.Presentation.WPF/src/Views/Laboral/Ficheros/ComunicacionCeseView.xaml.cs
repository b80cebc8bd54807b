/*
 * Code-behind for a user control whose bar button click moves keyboard focus from the element that
 * holds it to the next element in tab order. Nothing else in the view reacts to the click.
 */
using DevExpress.Xpf.Bars;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros
{
    /// <summary>
    /// Interaction logic for ComunicacionCeseView.xaml
    /// </summary>
    public partial class ComunicacionCeseView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ComunicacionCeseView()
        {
            // Loads the XAML markup and hooks up its handlers, including the bar button handler
            // below, so it must run before the control is used.
            InitializeComponent();
        }


  
        /// <summary>
        /// Neither the sender nor the event arguments are read.
        /// </summary>
        private void BarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {


            // Next follows the tab order, starting from the element that currently has keyboard
            // focus.
            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
            // Gets the element with keyboard focus.
            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;

            // Change keyboard focus.
            if (elementWithFocus != null)
            {
                // Reached only when the focused element is a UIElement. If nothing has focus or it
                // is another kind of element, the click does nothing. The bool that MoveFocus
                // returns is ignored, so focus stays put when there is no next stop.
                elementWithFocus.MoveFocus(tRequest);

                tRequest = new TraversalRequest(FocusNavigationDirection.Previous);

            }
 

        }
    }
}
