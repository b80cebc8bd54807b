/*
 * Code-behind for a worker editing view built on WPF and DevExpress controls. Outside the designer
 * it resolves an event aggregator from the Unity container and uses it to publish the item
 * double-clicked in a list. It also formats the bonus grid's Importe column as a percentage or a
 * number, reverts a contribution type that clashes with the selected contract, handles focus and
 * the Delete key, and shows a label only while a button is held down.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Messages;
using Unity;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
	public partial class EditTrabajadorView
	{
		private IEventAggregator EventAggregator { get; set; }

		public EditTrabajadorView()
		{
			InitializeComponent();
            
			// In the designer the constructor returns early, so EventAggregator stays null in
			// design mode.
			if (DesignerProperties.GetIsInDesignMode(this)) return;
			
			EventAggregator = ContainerBootstrapper.Container.Resolve<IEventAggregator>();
		}

		/// <summary>
		/// Both traversals start from the element that held focus on entry: first towards the next
		/// element, then towards the previous one.
		/// </summary>
		private void PerdidaDeFoco()
		{
			var tRequest = new TraversalRequest(FocusNavigationDirection.Next);

			var focusedElement = Keyboard.FocusedElement as UIElement;
			if (focusedElement != null)
			{
				focusedElement.MoveFocus(tRequest);
				tRequest = new TraversalRequest(FocusNavigationDirection.Previous);

				focusedElement.MoveFocus(tRequest);

			}
		}


		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);
			// Hooks the display-text event of the grid inside Bonificaciones after base
			// initialization, so every Importe cell goes through the formatter below.
			Bonificaciones.GetInternalGridView().GridControl.CustomColumnDisplayText += InternalEditableGrid_CustomColumnDisplayText;
		}

		private void InternalEditableGrid_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			// Negative list-source indexes are skipped, and the index is checked against the
			// collection's count before any item is read.
			if (e.Column.Name == "Importe" && e.ListSourceIndex >= 0)
			{
				// The cast expects ItemsSource to be exactly this ObservableCollection type; any
				// other source throws InvalidCastException.
				var bonificaciones = (System.Collections.ObjectModel.ObservableCollection<Application.Dto.Trabajadores.BonificacionTrabajadorDto>)e.Source.ItemsSource;
				if (e.ListSourceIndex < bonificaciones.Count)
				{
					var bonificacion = bonificaciones[e.ListSourceIndex];
					// A percentage bonus stores whole percent values: 12.5 / 100 = 0.125, which
					// "P2" shows as 12.50 %, while a fixed amount of 1234.5 shows through "N2" as
					// 1,234.50, both in the current culture's format.
					if (bonificacion.Bonificacion != null && bonificacion.Bonificacion.IsPorcentaje)
						e.DisplayText = (bonificacion.Importe / 100).ToString("P2");
					else
						e.DisplayText = bonificacion.Importe.ToString("N2");
				}
			}
		}

		public void TiposDeCotizacionTrabajador_EditValueChanged(object sender, EditValueChangedEventArgs e)
		{
			var TiposDeCotizacionTrabajador = sender as Core.Presentation.Views.Controls.GridLookUpEdit;
			if (TiposDeCotizacionTrabajador == null) return;
			var TipoCotizacion = TiposDeCotizacionTrabajador.EditValue as TipoCotizacionTrabajadorDto;
			// The unbraced nested if means the revert happens only for a temporary contract whose
			// jornada is not JornadaReal combined with cotización por jornadas reales.
			if (TipoCotizacion != null)
				if (this.Contratos.EditValue != null &&
					this.Contratos.EditValue is Application.Dto.Maestros.ContratoConTiposDto &&
					(this.Contratos.EditValue as Application.Dto.Maestros.ContratoConTiposDto).Tipo.Value == TipoContratoEnum.Temporal &&
					(this.Contratos.EditValue as Application.Dto.Maestros.ContratoConTiposDto).Jornada.Value != JornadaContratoEnum.JornadaReal &&
					TipoCotizacion.Value == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
				{
					// Dispatcher.Invoke blocks until the modal box is closed, and only then is the
					// previous value restored.
					System.Windows.Application.Current.Dispatcher.Invoke(() => DXMessageBox.Show(WPF.Resources.Dialogs.NoSeleccionJornadasReales, WPF.Resources.Dialogs.CotizacionModificada, MessageBoxButton.OK));
					TiposDeCotizacionTrabajador.EditValue = e.OldValue;
				}
		}

		private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var control = sender as ListView;
			if (control == null) return;
			// SelectedItem is published as it is, which is null when nothing is selected.
			EventAggregator.PublishOnUIThread(new ContextualMenuSelectedItemMessage(control.SelectedItem));
		}

		private void CodigoTrabajador_EditValueChanged(object sender, EditValueChangedEventArgs e)
		{
			// Any change to the worker code brings the identification tab to the front.
			IdentificacionTab.IsSelected = true;
		}

		private bool pasado { get; set; }
 

		private void CodigoTrabajador_LostFocus(object sender, RoutedEventArgs e)
		{
			var origin = e.OriginalSource;

			// pasado is set after the first pass and never reset, so focus is pushed back only
			// once per view instance.
			if (pasado)
				return;

			var tRequest = new TraversalRequest(FocusNavigationDirection.Previous);

			var focusedElement = Keyboard.FocusedElement as UIElement;
			if (focusedElement != null)
			{
				focusedElement.MoveFocus(tRequest);
			}
			pasado = true;

		}


		private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				Core.Presentation.Views.Controls.Helpers.CrudControlHelper.Delete(null,
					sender as GridControl);
				// Marking the key as handled stops the grid from running its own Delete handling
				// after the helper call.
				e.Handled = true;
			}
		}


		#region PasswordDocumento

		/// <summary>
		/// Pressing shows the label, and releasing or leaving the button hides it again; Hidden
		/// keeps the label's layout space.
		/// </summary>
		private void Button_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			ShowPasswordFunction();
		}

		private void Button_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			HidePasswordFunction();
		}

		private void Button_MouseLeave(object sender, MouseEventArgs e)
		{
			HidePasswordFunction();
		}

		private void ShowPasswordFunction()
		{
			LabelPasswordDocumento.Visibility = System.Windows.Visibility.Visible;
		}

		private void HidePasswordFunction()
		{
			LabelPasswordDocumento.Visibility = System.Windows.Visibility.Hidden;
		}

		#endregion

		
	}
}
