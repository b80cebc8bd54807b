/*
 * Code-behind for a user control that, whenever a grid lookup editor's value changes, moves
 * keyboard focus from the focused element to the next one in tab order. The selection therefore
 * takes the user straight on to the following field.
 */
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Docking;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for ListLiquidacionesCalculadasView.xaml
    /// </summary>
    public partial class ListLiquidacionesCalculadasView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ListLiquidacionesCalculadasView()
        {
            // Loads the XAML and wires the EditValueChanged handler below.
            InitializeComponent();
        }
 

        /// <summary>
        /// Runs on every change of the editor's value, including changes made in code. The old and
        /// new values in the arguments are not used.
        /// </summary>
        private void GridLookUpEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {  
          
            // Next means the next stop in tab order after the element that currently holds
            // keyboard focus.
            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
            // Gets the element with keyboard focus.
            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;

            // Change keyboard focus.
            if (elementWithFocus != null)
            {
                // When focus is null or not a UIElement, no move happens. When no further stop
                // exists, MoveFocus returns false and focus stays where it is.
                elementWithFocus.MoveFocus(tRequest);

                tRequest = new TraversalRequest(FocusNavigationDirection.Previous);

            }

        }
 
    }
}
