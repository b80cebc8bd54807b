/*
 * Code-behind for ListadoRegistroRetributivoView, a WPF user control declared in its paired XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoRegistroRetributivoView.xaml
    /// </summary>
    public partial class ListadoRegistroRetributivoView : UserControl
    {
        public ListadoRegistroRetributivoView()
        {
            // Must run before any named element is accessed.
            InitializeComponent();
        }
    }
}
