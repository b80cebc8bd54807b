/*
 * Backs the edit screen for a bonificación and its grid of lines. The four lookup lists are
 * fetched from the service on first read and kept for later reads. Changes to the item's
 * PorcentajeImporte set three boolean flags from its code, and changes to its Tipo copy the
 * activated conceptos onto the current item. New grid rows get their Linea number either from the
 * row's own data or from a line the service builds for the current item.
 */
using System.Collections.Generic;
using System.Windows;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [EditPermissionRestriction("CrudBonificacionesSeguridadSocial")]
    public class EditBonificacionViewModel : BaseEditViewModel<BonificacionDto>, IEditBonificacionViewModel, IEditPermissionRestriction
    {
        private IList<BonificacionImporteDto> porcentajesImportes;

        /// <summary>
        /// The first read casts Service to IBonificacionService and caches the result. Later reads
        /// return the cached list, unless the service returned null, in which case the next read
        /// calls it again.
        /// </summary>
        public IList<BonificacionImporteDto> PorcentajesImportes => porcentajesImportes ?? (porcentajesImportes = ((IBonificacionService)Service).GetImportesBonificacion());

        private IList<BonificacionTipoDto> tiposBonificacion;

        public IList<BonificacionTipoDto> TiposBonificacion => tiposBonificacion ?? (tiposBonificacion = ((IBonificacionService)Service).GetTiposBonificacion());

        private IList<ColectivoIncentivadoDto> colectivosIncentivado;

        public IList<ColectivoIncentivadoDto> ColectivosIncentivado => colectivosIncentivado ?? (colectivosIncentivado = ((IBonificacionService)Service).GetColectivosIncentivados());

        private IList<SituacionAplicacionDto> situacionAplicacion;

        public IList<SituacionAplicacionDto> SituacionesAplicacion => situacionAplicacion ?? (situacionAplicacion = ((IBonificacionService)Service).GetSituacionesAplicacion());

        private bool colImporte;

        /// <summary>
        /// Each set raises change notification, even when the value is the same. The same holds for
        /// ColPorcentaje and ColCoeficiente.
        /// </summary>
        public bool ColImporte
        {
            get => colImporte;
            set
            {
                colImporte = value;
                NotifyOfPropertyChange(nameof(ColImporte));
            }
        }

        private bool colPorcentaje;

        public bool ColPorcentaje
        {
            get => colPorcentaje;
            set
            {
                colPorcentaje = value;
                NotifyOfPropertyChange(nameof(ColPorcentaje));
            }
        }

        private bool colCoeficiente;

        public bool ColCoeficiente
        {
            get => colCoeficiente;
            set
            {
                colCoeficiente = value;
                NotifyOfPropertyChange(nameof(ColCoeficiente));
            }
        }

        public EditBonificacionViewModel(IBonificacionService service, IEventAggregator eventAggregator,BonificacionDto currentItem) : base(service, eventAggregator, currentItem)
        {
            // Registers the two listeners: a change to SelectedItem.Tipo runs ActivateConceptos,
            // and a change to PorcentajeImporte recomputes the three flags.
            AddPropertyToListen(() => SelectedItem.Tipo, ActivateConceptos);
            AddPropertyToListen(() => SelectedItem.PorcentajeImporte, ActivateLineaBonificacionListColumns);

            // Sets the flags once for the item passed to the constructor, since the listener only
            // reacts to later changes. The argument is not read.
            ActivateLineaBonificacionListColumns(null);
        }

        public void ActivateLineaBonificacionListColumns(object changed)
        {
            // When there is no PorcentajeImporte, the flags keep their previous values, which are
            // all false right after construction.
            if (SelectedItem.PorcentajeImporte == null)
            {
                return;
            }
            // For example, code "FD" gives ColImporte true and the other two false. A code outside
            // "FM", "FD", "P" and "CR" sets all three to false.
            ColImporte = SelectedItem.PorcentajeImporte.Codigo == "FM" ||
                         SelectedItem.PorcentajeImporte.Codigo == "FD";

            ColPorcentaje = SelectedItem.PorcentajeImporte.Codigo == "P";

            ColCoeficiente = SelectedItem.PorcentajeImporte.Codigo == "CR";

        }

        public void ActivateConceptos(object changed)
        {
            // The listener passes the changed object, which must be a BonificacionDto for this
            // cast to succeed. Only Tipo.ConceptosActivados is copied onto the current item's
            // Tipo.
            BonificacionDto modifiedItem = (BonificacionDto) changed;
          
            SelectedItem.Tipo.ConceptosActivados = modifiedItem.Tipo.ConceptosActivados;
        }

        public override void NewItem(InitNewRowEventArgs args)
        {
            // The event source must be a TableView, because its NewItemRowData and Grid are used
            // below.
            TableView tableView = (TableView)args.Source;
            BonificacionLineaDto newLinea = tableView.NewItemRowData.Row as BonificacionLineaDto;
            // When the new row has no BonificacionLineaDto, the service builds one for
            // SelectedItem. Only its Linea number is used, and it is written into the row's
            // "Linea" cell.
            if (newLinea == null)
            {
                newLinea = ((IBonificacionService)Service).NewLinea(SelectedItem);
            }
            tableView.Grid.SetCellValue(args.RowHandle, "Linea", newLinea.Linea);

            base.NewItem(args);
  
            // The event is marked handled only after the base class has processed the new row.
            args.Handled = true;
        }

        /// <summary>
        /// Overriding without calling base means SelectedEmpresaChanged messages have no effect on
        /// this screen.
        /// </summary>
        public override void Handle(Ralrolio.Core.Presentation.Messages.SelectedEmpresaChanged message)
        {
          
        }
        
        /// <summary>
        /// Explicit interface property that reads and writes the base class's
        /// EditDisabledByPermissions.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get => base.EditDisabledByPermissions;
            set => base.EditDisabledByPermissions = value;
        }

    }
}
