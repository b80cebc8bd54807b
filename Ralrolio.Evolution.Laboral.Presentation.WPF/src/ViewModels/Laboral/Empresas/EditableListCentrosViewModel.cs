/*
 * Dialog view model for editing a company DTO's list of work centres: the user adds, duplicates
 * and deletes grid rows and chooses which centre becomes the selected one. Accept first checks
 * every new row (a code is required and the DTO must validate) and then checks that codes are
 * unique across all rows. Only if both checks pass does ChangeSelectedCentro load, clone or create
 * the full CentroDto for the chosen row, after which the dialog closes with true. Deleting needs
 * two confirmations: unsaved rows are simply dropped, while saved ones are first unassigned
 * through the service, and then a DtoUpdatedMessage is published. The constructor also builds a
 * one-entry video tutorial menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Presentation.ViewModels.Dialogs;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public class EditableListCentrosViewModel : ScreenWithLoadingViewModel, IEditableListCentrosViewModel
    {
        #region Fields
        /// <summary>
        /// Full DTO of the centre currently chosen. It starts as the company's SelectedCentro, and
        /// ChangeSelectedCentro compares its Id with the grid row's.
        /// </summary>
        private CentroDto selectedCentro;
        /// <summary>
        /// Lightweight grid row currently selected. On Accept it decides which full CentroDto ends
        /// up in SelectedCentro.
        /// </summary>
        private CentroListDto selectedListCentro;
        private EmpresaLaboralDto empresa;
        private IList<ContextMenuOption> videoItems;
        #endregion

        #region Constructor
        /// <summary>
        /// The empresa argument is dereferenced at once, so it must not be null. Taking
        /// SelectedCentro from it gives ChangeSelectedCentro an Id to compare against.
        /// </summary>
        public EditableListCentrosViewModel(IEventAggregator eventAggregator,
            IEmpresaLaboralService empresaService,
            EmpresaLaboralDto empresa,
            IWindowManager windowManager)

        {
            Empresa = empresa;
            EmpresaService = empresaService;
            SelectedCentro = empresa.SelectedCentro;
            EventAggregator = eventAggregator;
            this.WindowManager = windowManager;
            this.InitializeVideoItems();
        }
        #endregion

        #region Public Properties

        public IWindowManager WindowManager { get; set; }

        public override string DisplayName
        {
            get { return Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Dialogs.Centros; }
            set { }
        }

        public EmpresaLaboralDto Empresa
        {
            get { return empresa; }
            set
            {
                if (Equals(value, empresa))
                    return;
                empresa = value;
                NotifyOfPropertyChange("Empresa");
            }
        }

        /// <summary>
        /// Skips everything when the value is unchanged. Otherwise it also refreshes
        /// DeleteCentroEnabled, which is computed from this property.
        /// </summary>
        public CentroListDto SelectedListCentro
        {
            get { return selectedListCentro; }
            set
            {
                if (Equals(value, selectedListCentro))
                    return;
                selectedListCentro = value;
                NotifyOfPropertyChange("SelectedListCentro");
                NotifyOfPropertyChange(() => DeleteCentroEnabled);
            }
        }

        /// <summary>
        /// Unlike the other setters, this one has no equality check and raises its notifications on
        /// every assignment.
        /// </summary>
        public CentroDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                selectedCentro = value;
                NotifyOfPropertyChange("SelectedCentro");
                NotifyOfPropertyChange(() => DeleteCentroEnabled);
            }
        }

        /// <summary>
        /// True only when a grid row is selected and it is not the company's main centre.
        /// </summary>
        public bool DeleteCentroEnabled
        {
            get
            {
                return SelectedListCentro != null && !SelectedListCentro.IsMainCentro;
            }
        }
        #endregion

        #region Private Properties
        private IEmpresaLaboralService EmpresaService { get; set; }

        private IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Public methods
        /// <summary>
        /// If validation fails, a message has already been shown and the dialog stays open for the
        /// user to correct the rows.
        /// </summary>
        public void Accept()
        {
            if (ValidateCentros())
            {
                ChangeSelectedCentro();
                this.TryClose(true);
            }
        }

        /// <summary>
        /// Stops at the first new centre that fails and shows only that one message. Rows already
        /// saved are not validated one by one here, but they do take part in the duplicate-code
        /// check.
        /// </summary>
        private bool ValidateCentros()
        {
            var isValid = true;

            foreach (var centro in Empresa.Centros)
            {
                if (centro.IsNew)
                {
                    if (string.IsNullOrEmpty(centro.Codigo))
                    {
                        DXMessageBox.Show("Todos los centros deben tener código", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        isValid = false;
                        break;
                    }

                    centro.Validate();
                    if (!centro.IsValid)
                    {
                        DXMessageBox.Show(centro.Error, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        isValid = false;
                        break;
                    }
                }
            }

            if (isValid)
            {
                // Runs over new and saved rows alike. For example, codes "01", "02", "01" give one
                // group "01" with count 2, and the message names "01". Only the first duplicated
                // code found is reported.
                var duplicatedCodes = Empresa.Centros
                    .GroupBy(c => c.Codigo)
                    .Where(grp => grp.Count() > 1)
                    .Select(grp => grp.Key);

                if (duplicatedCodes != null && duplicatedCodes.Count() > 0)
                {
                    DXMessageBox.Show("El código " + duplicatedCodes.ElementAt(0).ToString() + " está asignado a más de un centro", "Centro duplicado", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Requires SelectedCentro to be non-null, because its Id and EnableTrackChanges are used.
        /// A full DTO is rebuilt only when the grid row's Id differs from the current centre's Id.
        /// A saved row is fetched behind the loading indicator. A new row that came from
        /// DuplicateCentro re-fetches its source and clones it, and any other new row gets a fresh
        /// centre from the service.
        /// </summary>
        private void ChangeSelectedCentro()
        {
            if (SelectedListCentro != null && SelectedListCentro.Id != SelectedCentro.Id)
            {
                if (!SelectedListCentro.IsNew)
                {
                    SelectedCentro = this.RunWithLoading(() => EmpresaService.GetCentro(SelectedListCentro.Id, Empresa.Id));
                }
                else if (SelectedListCentro.IsNew)
                {
                    if (SelectedListCentro.DuplicatedFrom != null)
                    {
                        var centroDuplicated = EmpresaService.GetCentro(SelectedListCentro.DuplicatedFrom.Value, Empresa.Id);
                        SelectedCentro = EmpresaService.CloneCentro(Empresa, centroDuplicated);
                    }
                    else
                    {
                        SelectedCentro = EmpresaService.NewCentro(Empresa);
                    }
                }

                // The grid row's code and name overwrite those of the loaded, cloned or created
                // DTO, so edits made in the grid carry over.
                SelectedCentro.Codigo = SelectedListCentro.Codigo;
                SelectedCentro.Nombre = SelectedListCentro.Nombre;
            }
            // Change tracking is turned on in every case, including when the selection did not
            // change.
            SelectedCentro.EnableTrackChanges();
        }

        public void Cancel()
        {
            this.TryClose(false);
        }

        /// <summary>
        /// Handles the grid's new-row event. The service creates a centre only to supply default
        /// values, which are copied into the row's cells by field name. The DTO itself is not added
        /// to Empresa.Centros here. Nothing happens if the event did not come from a TableView.
        /// </summary>
        public void NewCentro(InitNewRowEventArgs args)
        {
            var view = args.Source as TableView;
            if (view == null)
                return;

            CentroDto centroNew = EmpresaService.NewCentro(Empresa);
            centroNew.EnableTrackChanges();

            view.Grid.SetCellValue(args.RowHandle, "Codigo", centroNew.Codigo);
            view.Grid.SetCellValue(args.RowHandle, "Nombre", centroNew.Nombre);
            view.Grid.SetCellValue(args.RowHandle, "Domicilios", centroNew.Domicilios);
            view.Grid.SetCellValue(args.RowHandle, "Representantes", centroNew.Representantes);
            view.Grid.SetCellValue(args.RowHandle, "Convenios", centroNew.Convenios);
            view.Grid.SetCellValue(args.RowHandle, "CuentasBanco", centroNew.CuentasBanco);
            view.Grid.SetCellValue(args.RowHandle, "DatosCalendario", centroNew.DatosCalendario);
            view.Grid.SetCellValue(args.RowHandle, "Variaciones", centroNew.Variaciones);
            view.Grid.SetCellValue(args.RowHandle, "CondicionesCalculo", centroNew.CondicionesCalculo);
            view.Grid.SetCellValue(args.RowHandle, "ConfiguracionSeguridadSocial", centroNew.ConfiguracionSeguridadSocial);
            // Marks the event as handled once the cells hold the defaults.
            args.Handled = true;
        }

        /// <summary>
        /// A null row, or a declined confirmation, leaves the list untouched.
        /// </summary>
        public void DeleteCentro(CentroListDto toRemove)
        {
            if (toRemove == null)
                return;

            if (!CanDeleteCentro(toRemove))
            {
                return;
            }

            // If the row to delete is in memory, it's removed.
            if (toRemove.IsNew)
            {
                // A row that was never saved needs no service call: removing it from the list is
                // enough.
                Empresa.Centros.Remove(toRemove);
                return;
            }

            // The service call comes before the list change. If it throws ArgumentException, the
            // row stays in the list and the error is reported with the row as context.
            try
            {
                //Primero desasignamos el centro fuera de laboral
                EmpresaService.UnassignCentroFromEmpresa(Empresa, toRemove);

                //Una vez eliminado, eliminamos el dto de la lista de la empresa
                var centroExistent = Empresa.Centros.First(x => x.Codigo == toRemove.Codigo);
                // The row is looked up again by code, not by reference, before it is removed.
                Empresa.Centros.Remove(centroExistent);
                // Lets subscribers know the company DTO changed after a saved centre was removed.
                EventAggregator.PublishOnCurrentThread(new DtoUpdatedMessage<EmpresaLaboralDto>());
            }

            // There are entities associated, let the user know.
            catch (ArgumentException ex)
            {
                ErrorHandler.HandleError(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Dialogs.ErrorRemovingCentro, toRemove, ex);
            }
        }

        /// <summary>
        /// Two steps: an ordinary yes/no confirmation, then, only if that was accepted, a security
        /// confirmation. Both must return true. The row is formatted into the resource texts
        /// through its string form.
        /// </summary>
        private bool CanDeleteCentro(CentroListDto toRemove)
        {
            var confirmResult = DisplayMessagesHelper.ShowMessageConfirmation(String.Format(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Dialogs.ConfirmeDeleteCentroBody, toRemove), String.Format(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Dialogs.ConfirmeDeleteCentroTitle, toRemove));

            if (confirmResult)
            {
                confirmResult = DisplayMessagesHelper.ShowDeleteMessageConfirmationSecurity(toRemove);
            }

            return confirmResult;
        }

        /// <summary>
        /// Requires a selected row and works only for saved centres. The full source DTO is loaded,
        /// cloned through the service, projected to a list row, appended and selected.
        /// </summary>
        public void DuplicateCentro()
        {
            if (SelectedListCentro.IsNew)
            {
                DXMessageBox.Show("No se pueden clonar centros aún no guardados", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            CentroDto oldCentro = this.RunWithLoading(() => EmpresaService.GetCentro(SelectedListCentro.Id, Empresa.Id));
            var newCentroListDto = (CentroListDto)EmpresaService.CloneCentro(Empresa, oldCentro).ProjectedAs(typeof(CentroListDto));

            Empresa.Centros.Add(newCentroListDto);
            SelectedListCentro = newCentroListDto;
            // Recording the source Id makes ChangeSelectedCentro fetch and clone the source again
            // on Accept, rather than using this projected row.
            SelectedListCentro.DuplicatedFrom = oldCentro.Id;
        }

        public IList<ContextMenuOption> VideoItems
        {
            get { return videoItems; }
            set
            {
                if (value != videoItems)
                {
                    videoItems = value;
                    NotifyOfPropertyChange(() => VideoItems);
                }
            }
        }

        /// <summary>
        /// A single entry whose title is a translated label. Video and VideoItem both pass that
        /// title to OpenVideoTutorial.
        /// </summary>
        private void InitializeVideoItems()
        {
            VideoItems = new List<ContextMenuOption>()
            {
                new ContextMenuOption()
                {
                    Title = ResourceProviderFactory.TranslateLabel("CreacionEliminacionCentro")
                }
            };
        }

        /// <summary>
        /// Opens the tutorial for the first entry, and does nothing when the list is empty.
        /// </summary>
        public void Video()
        {
            if (VideoItems != null && VideoItems.Count > 0)
            {
                this.OpenVideoTutorial(VideoItems.First().Title);
            }
        }

        /// <summary>
        /// The argument is cast directly, so anything other than a PopupControlContainer throws
        /// before the null checks run.
        /// </summary>
        public void VideoItem(Object o)
        {
            PopupControlContainer popupContainer = (PopupControlContainer)o;

            if (o != null && popupContainer != null && popupContainer.Content != null && (System.Windows.Controls.ListView)popupContainer.Content != null && ((System.Windows.Controls.ListView)popupContainer.Content).SelectedItem != null)
            {
                ContextMenuOption selectedItem = ((System.Windows.Controls.ListView)popupContainer.Content).SelectedItem as ContextMenuOption;

                if (selectedItem != null && !String.IsNullOrEmpty(selectedItem.Title))
                {
                    // The selection is cleared after opening, so picking the same entry again
                    // counts as a new selection.
                    this.OpenVideoTutorial(selectedItem.Title);
                    ((System.Windows.Controls.ListView)popupContainer.Content).SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Resolves from the Unity container the DXDockingScreen registered under the
        /// VideoTutorialViewModel type name, then sets the title as its display name before calling
        /// AbrirLink.
        /// </summary>
        public void OpenVideoTutorial(string title)
        {
            var Video = Unity.UnityContainerExtensions.Resolve<DXDockingScreen>(Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Container, typeof(VideoTutorialViewModel).Name) as VideoTutorialViewModel;
            Video.DisplayName = title;
            Video.AbrirLink();
        }
        #endregion
    }
}
