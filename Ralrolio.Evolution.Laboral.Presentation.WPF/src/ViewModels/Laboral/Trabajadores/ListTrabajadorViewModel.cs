/*
 * Holds the filter and selection state of a master-detail list of TrabajadorListDto and forwards
 * every change to ListViewModel, which each member casts to ListViewModelProviderByEmpresaCentro.
 * Each filter setter follows the same path: it returns early when the value is unchanged, stores
 * the field, raises change notification, then inside RunWithLoading with a full splash lock pushes
 * the value into the provider and replaces ItemsList with a new ObservableCollection built from
 * the provider's ItemsList. Company changes also clear the provider's AllList, so the provider's
 * state stays in step with the fields kept here. The Set* methods make the same updates without
 * the loading wrapper.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Caliburn.Micro;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Printing;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Application.Dto;
using DevExpress.Xpf.Core;
using Ralrolio.Core.Presentation.Messages.Operations;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    [AccessPermissionRestriction("AccesoTrabajadores"), EditPermissionRestriction("CrudTrabajadores")]
    public partial class ListTrabajadorViewModel :
        BaseListMasterDetailViewModel<TrabajadorDto, TrabajadorListDto, EditTrabajadorViewModel>,
        IListTrabajadorViewModel
    {
        #region variables
        /// <summary>
        /// Both this flag and mostrarSoloUltimaFicha start true, but the provider only receives a
        /// flag value when its setter runs, so these initial values are not pushed to the provider
        /// from this class.
        /// </summary>
        private bool ocultar_los_trabajadores_de_baja= true;
        private bool mostrarSoloUltimaFicha = true;
        private bool mostrarTrabajadoresConBonificacion;
        private bool mostrarTrabajadoresConDepartamento;
        /// <summary>
        /// The date setters clamp only when both fechaDesde and fechaHasta are non-null; with
        /// either one null, any value is accepted as is.
        /// </summary>
        private DateTime? fechaDesde;
        private DateTime? fechaHasta;
        private EmpresaSelectableDto selectedEmpresa;
        private CentroListDto selectedCentro;
        private IList<EmpresaSelectableDto> empresas;
        private IList<CentroListDto> centros;
        private IListViewModelProvider<TrabajadorListDto> listViewModel;
        private ObservableCollection<TrabajadorListDto> trabajadoresFiltrados;
        #endregion

        #region Propiedades
        /// <summary>
        /// These private auto-properties have no setter calls or reads in the members shown here.
        /// </summary>
        IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }
        IWindowManager WindowManager { get; set; }
        IEmpresaLaboralService EmpresaLaboralService { get; set; }
        IEmpresaService EmpresaService { get; set; }

        public bool Ocultar_los_trabajadores_de_baja
        {
            get { return ocultar_los_trabajadores_de_baja; }
            set
            {
                if (value != ocultar_los_trabajadores_de_baja)
                {
                    ocultar_los_trabajadores_de_baja = value;
                    NotifyOfPropertyChange(() => Ocultar_los_trabajadores_de_baja);

                    // The provider update and the list rebuild run together under a full splash
                    // lock, so the grid only ever receives the list produced after the new flag
                    // value is applied.
                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).OcultarTrabajadoresEnBaja = value;
                        // A new collection is built rather than the old one being edited, so
                        // ItemsList is replaced by a copy of the provider's current result; the
                        // ObservableCollection constructor throws if that result is null.
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        public bool MostrarSoloUltimaFicha
        {
            get { return mostrarSoloUltimaFicha; }
            set
            {
                if (value != mostrarSoloUltimaFicha)
                {
                    mostrarSoloUltimaFicha = value;
                    NotifyOfPropertyChange(() => MostrarSoloUltimaFicha);

                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).MostrarSoloUltimaFicha = value;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        public bool MostrarTrabajadoresConBonificacion
        {
            get { return mostrarTrabajadoresConBonificacion; }
            set
            {
                if (value != mostrarTrabajadoresConBonificacion)
                {
                    mostrarTrabajadoresConBonificacion = value;
                    NotifyOfPropertyChange(() => MostrarTrabajadoresConBonificacion);

                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).MostrarTrabajadoresConBonificacion = value;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        public bool MostrarTrabajadoresConDepartamento
        {
            get { return mostrarTrabajadoresConDepartamento; }
            set
            {
                if (value != mostrarTrabajadoresConDepartamento)
                {
                    mostrarTrabajadoresConDepartamento = value;
                    NotifyOfPropertyChange(() => MostrarTrabajadoresConDepartamento);

                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).MostrarTrabajadoresConDepartamento = value;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        public DateTime? FechaDesde
        {
            get { return fechaDesde.ValueOrNull(); }
            set
            {
                if (value != fechaDesde)
                {
                    fechaDesde = value;

                    NotifyOfPropertyChange(() => FechaDesde);

                    // Example: with fechaHasta on day 10 and a new FechaDesde on day 15,
                    // EndOfDay(10) is earlier than StartOfDay(15), so fechaDesde is moved back to
                    // the start of day 10 and notified a second time.
                    if (fechaHasta != null && FechaDesde != null &&
                        fechaHasta.Value.EndOfDay() < FechaDesde.Value.StartOfDay())
                    {
                        fechaDesde = fechaHasta.Value.StartOfDay();
                        NotifyOfPropertyChange(() => FechaDesde);
                    }

                    // The provider receives the field after any clamp, not the raw value passed to
                    // the setter.
                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).FechaDesde = fechaDesde;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        public DateTime? FechaHasta
        {
            get { return fechaHasta.ValueOrNull(); }
            set
            {
                if (value != fechaHasta)
                {
                    fechaHasta = value;

                    // Unlike FechaDesde, this clamp moves the edited end date itself: a FechaHasta
                    // on day 5 with FechaDesde on day 8 becomes the end of day 8.
                    if (fechaHasta != null && FechaDesde != null &&
                        fechaHasta.Value.EndOfDay() < FechaDesde.Value.StartOfDay())
                    {
                        fechaHasta = fechaDesde.Value.EndOfDay();
                        NotifyOfPropertyChange(() => FechaHasta);
                    }

                    // This notification runs after the clamp, so bindings read the final
                    // fechaHasta even when no clamp happened.
                    NotifyOfPropertyChange(() => FechaHasta);

                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).FechaHasta = fechaHasta;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        public EmpresaSelectableDto SelectedEmpresa
        {
            get => selectedEmpresa;
            set
            {
                // This is a reference comparison, so selecting a different instance that holds the
                // same company still triggers a reload.
                if (selectedEmpresa != value)
                {
                    selectedEmpresa = value;
                    NotifyOfPropertyChange(() => SelectedEmpresa);
                    // SelectedEmpresaChanged runs before the loading block, so anything it changes
                    // on this view model is already in place when SelectedCentro is read below.
                    SelectedEmpresaChanged(value);

                    // AllList is cleared before the new company is set so that no list from the
                    // previous company remains; the current SelectedCentro is pushed as well so
                    // the provider's centre matches this view model's.
                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).AllList = null;
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).selectedEmpresa = value;
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).SelectedCentro = SelectedCentro;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        /// <summary>
        /// The provider's ItemsList is set to null and then read back, so the grid gets whatever
        /// the provider yields after that reset; this relies on the provider returning a non-null
        /// list.
        /// </summary>
        public void Reload()
        {
            RunWithLoading(() =>
            {
                ((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList = null;
                ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
            }, DevExpress.Xpf.Core.SplashScreenLock.Full);
        }

        /// <summary>
        /// Same update as the SelectedEmpresa setter but run synchronously without a splash screen,
        /// and without pushing SelectedCentro to the provider.
        /// </summary>
        public void SetSelectedEmpresa(EmpresaSelectableDto empresa)
        {
            if (selectedEmpresa != empresa)
            {
                selectedEmpresa = empresa;
                NotifyOfPropertyChange(() => SelectedEmpresa);
                SelectedEmpresaChanged(empresa);

                ((ListViewModelProviderByEmpresaCentro)ListViewModel).AllList = null;
                ((ListViewModelProviderByEmpresaCentro)ListViewModel).selectedEmpresa = empresa;
                ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
            }
        }

        /// <summary>
        /// Sets the field directly, bypassing the SelectedCentro setter, so the provider is updated
        /// and the list rebuilt without RunWithLoading.
        /// </summary>
        public void SetSelectedCentro(CentroListDto value)
        {
            if (value != selectedCentro)
            {
                selectedCentro = value;
                NotifyOfPropertyChange(() => SelectedCentro);

                ((ListViewModelProviderByEmpresaCentro)this.ListViewModel).SelectedCentro = value;
                ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
            }
        }

        /// <summary>
        /// This method has no equality guard: the list is rebuilt twice on every call, first for
        /// the company alone and then for the centre.
        /// </summary>
        public void SetEmpresaAndCentro(EmpresaSelectableDto empresa, CentroListDto value)
        {
            selectedEmpresa = empresa;
            NotifyOfPropertyChange(() => SelectedEmpresa);
            SelectedEmpresaChanged(empresa);

            ((ListViewModelProviderByEmpresaCentro)this.ListViewModel).AllList = null;
            ((ListViewModelProviderByEmpresaCentro)this.ListViewModel).selectedEmpresa = empresa;
            ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);

            // The centre is applied only after the company has been pushed and the provider's
            // AllList cleared, so the centre filter acts on the new company's data.
            selectedCentro = value;

            NotifyOfPropertyChange(() => SelectedCentro);

            ((ListViewModelProviderByEmpresaCentro)this.ListViewModel).SelectedCentro = value;
            ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
            // The company field and its notification are set again at the end, after the centre
            // change.
            selectedEmpresa = empresa;

            NotifyOfPropertyChange(() => SelectedEmpresa);

        }

        /// <summary>
        /// SelectedCentro changes only the provider's centre and, unlike a company change, leaves
        /// AllList in place.
        /// </summary>
        public CentroListDto SelectedCentro
        {
            get => selectedCentro;
            set
            {
                if (value != selectedCentro)
                {
                    selectedCentro = value;
                    NotifyOfPropertyChange(() => SelectedCentro);

                    RunWithLoading(() =>
                    {
                        ((ListViewModelProviderByEmpresaCentro)ListViewModel).SelectedCentro = value;
                        ItemsList = new ObservableCollection<TrabajadorListDto>(((ListViewModelProviderByEmpresaCentro)ListViewModel).ItemsList);
                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                }
            }
        }

        /// <summary>
        /// Assigning a new list only raises notification; it does not touch the current selection
        /// or reload the worker list.
        /// </summary>
        public IList<EmpresaSelectableDto> Empresas
        {
            get => empresas;
            set
            {
                if (value != empresas)
                {
                    empresas = value;
                    NotifyOfPropertyChange(() => Empresas);
                }
            }
        }

        /// <summary>
        /// As with Empresas, the guard compares list references, so refilling the same list
        /// instance raises no notification.
        /// </summary>
        public IList<CentroListDto> Centros
        {
            get => centros;
            set
            {
                if (value != centros)
                {
                    centros = value;
                    NotifyOfPropertyChange(() => Centros);
                }
            }
        }
        #endregion
    }
}
