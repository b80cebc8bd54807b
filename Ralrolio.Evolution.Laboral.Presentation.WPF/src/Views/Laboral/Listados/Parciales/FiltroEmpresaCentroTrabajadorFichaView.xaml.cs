/*
 * Code-behind for FiltroEmpresaCentroTrabajadorFichaView, a user control in the Parciales
 * namespace whose layout lives in its paired XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados.Parciales
{
    /// <summary>
    /// Lógica de interacción para FiltroEmpresaCentroTrabajadorFichaView.xaml
    /// </summary>
    public partial class FiltroEmpresaCentroTrabajadorFichaView : UserControl
    {
        public FiltroEmpresaCentroTrabajadorFichaView()
        {
            // Must run before named elements are used.
            InitializeComponent();
        }
    }
}
