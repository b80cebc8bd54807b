/*
 * Implements the record navigation commands and the lookup-list loaders of the company edit view
 * model. Anterior and Siguiente clear the selection of the list inside the popup that raised the
 * command. They then ask the service, on a background task, for the record before or after the
 * current SelectedItem, make that record the new SelectedItem, and clear the popup list again on
 * the UI thread. Each Get...Async method reads one catalogue from the service, cast to
 * IEmpresaLaboralService, and stores it in a bound property. None of them awaits anything, so each
 * finishes its work before returning a completed task whose result is null.
 */
#region

using System.Collections.ObjectModel;
using System.Windows.Controls;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Presentation.ViewModels.Empresas;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;


using DevExpress.Data;
using DevExpress.Xpf.Grid;
using System.Threading.Tasks;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    ///     Class EditEmpresaLaboralViewModel
    /// </summary>
    public partial class EditEmpresaLaboralViewModel : BaseEditEmpresaViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>,
                                               IEditEmpresaLaboralViewModel,
                                               IHandle<ContextualMenuSelectedItemMessage>
    {
        #region Commands

        #region Anterior

        /// <summary>
        /// Moves to the previous company. The argument must be a PopupControlContainer whose
        /// Content is a ListView, otherwise the casts throw InvalidCastException. The method
        /// returns as soon as the background task is started, so right after the call SelectedItem
        /// may still hold the old record.
        /// </summary>
        public override void Anterior(object o)
        {

            // Dispatcher.Invoke blocks until the UI thread has cleared the list selection, so the
            // selection is reset before the lookup task begins.
            System.Windows.Application.Current.Dispatcher.Invoke<object>(() =>
            {
                ListView listView = (ListView)((PopupControlContainer)o).Content;
                listView.SelectedItem = null;
                return null;
            });
            // The service call runs on a thread-pool thread so the UI thread is not held while the
            // neighbouring record is fetched.
            Task.Run(() =>
            {
                // The current SelectedItem is the reference point for the lookup and is replaced
                // by the returned record; this assignment happens on the background thread, not on
                // the UI thread.
                SelectedItem = ((IEmpresaLaboralService)Service).GetEmpresaLaboralAnterior(SelectedItem);
                // After the fetch, the popup list selection is cleared a second time through the
                // dispatcher, because the ListView is a UI element and may only be touched on the
                // UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke<object>(() =>
                {
                    ListView listView = (ListView)((PopupControlContainer)o).Content;
                    listView.SelectedItem = null;
                    return null;
                });
            });
        }

        #endregion

        #region Siguiente

        /// <summary>
        /// Same argument requirements and flow as Anterior, but asks the service for the record
        /// after the current one.
        /// </summary>
        public override void Siguiente(object o)
        {
            System.Windows.Application.Current.Dispatcher.Invoke<object>(() =>
            {
                ListView listView = (ListView)((PopupControlContainer)o).Content;
                listView.SelectedItem = null;
                return null;
            });
            Task.Run(() =>
            {
                // As in Anterior, the new SelectedItem is assigned from the thread-pool thread
                // once the service returns.
                SelectedItem = ((IEmpresaLaboralService)Service).GetEmpresaLaboralSiguiente(SelectedItem);
                System.Windows.Application.Current.Dispatcher.Invoke<object>(() =>
                {
                    ListView listView = (ListView)((PopupControlContainer)o).Content;
                    listView.SelectedItem = null;
                    return null;
                });
            });
        }

        #endregion

        #region GetActividadesEconomicasAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetActividadesEconomicasAsync()
        {
            ActividadesEconomicas = ((IEmpresaLaboralService)Service).GetActividadesEconomicas();
            return null;
        }

        #endregion

        #region GetAdministracionesHaciendaAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetAdministracionesHaciendaAsync()
        {
            AdministracionesHacienda = ((IEmpresaLaboralService)Service).GetAdministracionesHacienda();
            return null;
        }

        #endregion

        #region GetAgenciasInemAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetAgenciasInemAsync()
        {
            AgenciasInem = ((IEmpresaLaboralService)Service).GetAgencias();
            return null;
        }

        #endregion

        #region GetAgenciasTributariasPresentacionIrpfAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetAgenciasTributariasPresentacionIrpfAsync()
        {
            AgenciasTributariasPresentacionIrpf = ((IEmpresaLaboralService)Service).GetAgenciasTributariasPresentacionIrpf();
            return null;
        }

        #endregion

        #region GetAutorizadosSistemaRedAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetAutorizadosSistemaRedAsync()
        {
            AutorizadosSistemaRed = ((IEmpresaLaboralService)Service).GetAutorizadosSistemaRed();
            return null;
        }

        #endregion

        #region GetFormasPagoAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetFormasPagoAsync()
        {
            FormasPago = ((IEmpresaLaboralService)Service).GetFormasPago();
            return null;
        }

        #endregion

        #region GetFormatosDocumentosAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetFormatosDocumentosAsync()
        {
            FormatosDocumentos = ((IEmpresaLaboralService)Service).GetFormatosNombre();
            return null;
        }

        #endregion

        #region GetModalidadesPrevencionRiesgosLaboralesAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetModalidadesPrevencionRiesgosLaboralesAsync()
        {
            ModalidadesPrevencionRiesgosLaborales = ((IEmpresaLaboralService)Service).GetModalidadesPrencionRiesgosLaborales();
            return null;
        }

        #endregion

        #region GetMutuasAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetMutuasAsync()
        {
            Mutuas = ((IEmpresaLaboralService)Service).GetMutuas();
            return null;
        }

        #endregion

        #region GetRegimenesAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetRegimenesAsync()
        {
            Regimenes = ((IEmpresaLaboralService)Service).GetRegimenes();
            return null;
        }

        #endregion

        #region GetTiposDomicilioAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetTiposDomicilioAsync()
        {
            // Unlike the other loaders, this copies the service result into a new
            // ObservableCollection, so the bound list is a separate collection from the one the
            // service returned; a null result would make the constructor throw
            // ArgumentNullException.
            TiposDomicilio =
                new ObservableCollection<TipoDomicilioDto>(((IEmpresaLaboralService)Service).GetTiposDomicilio());
            return null;
        }

        #endregion

        #region GetTiposEmpresarioAsync

        /// <summary>
        /// </summary>
        public async Task<object> GetTiposEmpresarioAsync()
        {
            TiposEmpresario = ((IEmpresaLaboralService)Service).GetTiposEmpresario();
            return null;
        }

        #endregion

        #endregion

    }
}
