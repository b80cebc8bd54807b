/*
 * Edits an IRPF withholding-percentage table together with its two grids: income bands with a
 * percentage per number of children, and disability reductions. Changes to SelectedItem.Diputacion
 * are listened to from the constructor and re-raise Tiene6OMas, so the view can react to the
 * chosen provincial treasury. The two new-row handlers fill a grid row with defaults by column
 * field name. They take the defaults from the grid's new-row object when it has the expected DTO
 * type, and otherwise from the service. Company-selection changes are ignored.
 */
using Ralrolio.Core.Presentation.Restricters;
using System.Collections.Generic;

using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Editing is gated by the CrudPorcentajesIRPF permission through the restriction attribute and
    /// the explicit interface member below.
    /// </summary>
    [EditPermissionRestriction("CrudPorcentajesIRPF")]
    public class EditPorcentajeIRPFViewModel : BaseEditViewModel<PorcentajeIRPFDto, PorcentajeIRPFListDto>, IEditPorcentajeIRPFViewModel, IEditPermissionRestriction
    {
        public EditPorcentajeIRPFViewModel(IPorcentajeIRPFService service, IEventAggregator eventAggregator, PorcentajeIRPFDto currentItem) : 
            base(service, eventAggregator, currentItem)
        {
            // Registers DiputacionChanged so that switching the treasury refreshes Tiene6OMas.
            AddPropertyToListen(() => this.SelectedItem.Diputacion, DiputacionChanged);
        }

        /// <summary>
        /// Returns true only when the treasury is Navarra (NA). It dereferences SelectedItem
        /// without a check, so an item must be loaded.
        /// </summary>
        public bool Tiene6OMas 
        { 
            get 
            {
                return this.SelectedItem.Diputacion == DiputacionEnum.NA;
            }
        }

        /// <summary>
        /// Builds a new four-entry dictionary on every read, pairing each treasury with its
        /// localized label. Binding sources receive a fresh instance each time.
        /// </summary>
        public Dictionary<DiputacionEnum, string> Diputaciones
        {
            get 
            { 
                return new Dictionary<DiputacionEnum, string>()
                { 
                    { DiputacionEnum.VI, Resources.Labels.IRPFForalAraba },
                    { DiputacionEnum.Gipuzkoa, Resources.Labels.IRPFForalGipuzkoa },
                    { DiputacionEnum.NA, Resources.Labels.IRPFForalNavarra },
                    { DiputacionEnum.Bizkaia, Resources.Labels.IRPFForalBizkaia },
                };
            }
        }

        /// <summary>
        /// Handles a grid's new-row event for the income-band lines and marks the event as handled
        /// once the 13 default values are written.
        /// </summary>
        public virtual void NewLinea(InitNewRowEventArgs args)
        {
            TableView grid = args.Source as TableView;
            // A source that is not a TableView is rejected with a localized ArgumentException,
            // because the row values are written through its Grid.
            if (grid == null)
            {
                throw new System.ArgumentException(ResourceProviderFactory.TranslateLabel("TablaSoloTableview"));
            }
            // The grid's pending row object is used when it is already a LineaPorcentajeIRPFDto;
            // otherwise the service supplies a default line.
            var newItem = grid.NewItemRowData.Row as LineaPorcentajeIRPFDto;
            if (newItem == null)
            {
                newItem = ((IPorcentajeIRPFService)Service).NewLineaDto();
            }
            // Each string must match the column field name in the view; a misspelt name means that
            // column does not receive its default. The columns cover the income range and the
            // percentages for 0 to 10 children.
            grid.Grid.SetCellValue(args.RowHandle, "DesdeRetribucionBrutaAnual", newItem.DesdeRetribucionBrutaAnual);      
	        grid.Grid.SetCellValue(args.RowHandle, "HastaRetribucionBrutaAnual", newItem.HastaRetribucionBrutaAnual);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos0", newItem.PorcentajePorNumeroHijos0);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos1", newItem.PorcentajePorNumeroHijos1);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos2", newItem.PorcentajePorNumeroHijos2);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos3", newItem.PorcentajePorNumeroHijos3);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos4", newItem.PorcentajePorNumeroHijos4);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos5", newItem.PorcentajePorNumeroHijos5);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos6", newItem.PorcentajePorNumeroHijos6);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos7", newItem.PorcentajePorNumeroHijos7);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos8", newItem.PorcentajePorNumeroHijos8);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos9", newItem.PorcentajePorNumeroHijos9);      
	        grid.Grid.SetCellValue(args.RowHandle, "PorcentajePorNumeroHijos10", newItem.PorcentajePorNumeroHijos10);   
            // Marking the event handled signals to the grid that row initialization is done.
            args.Handled = true;
        }

        /// <summary>
        /// Same pattern as NewLinea for the disability-reduction grid. It fills the rendimiento
        /// range and the reduction points for two disability brackets, falling back to the
        /// service's default when the row is not a MinoracionDiscapacitadosDto.
        /// </summary>
        public virtual void NewMinoracion(InitNewRowEventArgs args)
        {
            var newItem = (args.Source as TableView).NewItemRowData.Row as MinoracionDiscapacitadosDto;
            if (newItem == null)
            {
                newItem = ((IPorcentajeIRPFService)Service).NewMinoracion();
            }
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "DesdeRendimientoAnual", newItem.DesdeRendimientoAnual);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "HastaRendimientoAnual", newItem.HastaRendimientoAnual);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "PuntosMinoracionPorPorcentajeDiscapacidad0", newItem.PuntosMinoracionPorPorcentajeDiscapacidad0);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "PuntosMinoracionPorPorcentajeDiscapacidad1", newItem.PuntosMinoracionPorPorcentajeDiscapacidad1);
            args.Handled = true;
        }

        /// <summary>
        /// Overridden with an empty body, so a change of selected company does not affect this
        /// editor.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }

        /// <summary>
        /// Callback for the Diputacion listener; the argument is unused.
        /// </summary>
        private void DiputacionChanged(object obj)
        {
            NotifyOfPropertyChange(() => Tiene6OMas);
        }

        bool IEditPermissionRestriction.EditDisabledByPermissions { get => base.EditDisabledByPermissions; set => base.EditDisabledByPermissions = value; }
    }
}
