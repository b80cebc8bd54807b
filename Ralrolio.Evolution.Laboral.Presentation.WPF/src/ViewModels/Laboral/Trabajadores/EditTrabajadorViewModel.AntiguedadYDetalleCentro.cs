/*
 * Handles part of the worker edit screen: seniority data, opening a company's work-centre detail
 * screen, payment-account rows, a monthly working-hours report and new rows in the seniority grid.
 * DetalleCentro reuses the screen the conductor holds under "EditEmpresaLaboralViewModel" if one
 * exists, and otherwise resolves a new one from the container. ChangeContratosTrabajoContrata
 * activates a contract screen, then selects the matching company, centre, worker and record on a
 * background task once that screen has loaded its companies. The payment helpers receive the row
 * as an untyped object and change it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;
using IScreen = Caliburn.Micro.IScreen;
using EmpresaDto = Ralrolio.Evolution.Application.Dto.Empresas.EmpresaDto;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel,
        IHandle<DuplicateDtoMessage>, IHandle<ContextualMenuSelectedItemMessage>, IHandle<CrearSalariosTramitacionMessage>, IHandle<SelectedEmpresaChanged>,
        IHandle<DeudaFinalizadaMessage>,IHandle<Liquidacion>, IHandle<UpdateDtoMessage>
    {
        #region properties

        /// <summary>
        /// The getter creates an empty DatosAntiguedadData on first read, so it never returns null.
        /// The setter ignores the value passed in: it clears the field and raises the notification,
        /// so the next read builds a fresh empty instance.
        /// </summary>
        public DatosAntiguedadData DatosAntiguedadData
        {
            get
            {
                if (datosAntiguedadData == null)
                {
                    datosAntiguedadData = new DatosAntiguedadData();
                }
                return datosAntiguedadData;
            }
            set
            {
                datosAntiguedadData = null;
                NotifyOfPropertyChange(() => DatosAntiguedadData);
            }
        }

        public LineaAntiguedadCategoriaDto SelectedLineaAntiguedad
        {
            get { return selectedLineaAntiguedad; }
            set
            {
                // The static Equals also handles null, so setting the same line or null twice
                // raises no notification.
                if (Equals(value, selectedLineaAntiguedad)) return;
                selectedLineaAntiguedad = value;
                NotifyOfPropertyChange(() => SelectedLineaAntiguedad);
            }
        }
        #endregion

        #region method


        /// <summary>
        /// Only a ContratoTrabajoViewModel is accepted; any other screen raises
        /// InvalidOperationException with a translated message.
        /// </summary>
        private void ChangeContratosTrabajoContrata(IScreen dxScreen)
        {
            var editViewModel = dxScreen as ContratoTrabajoViewModel;
            if (editViewModel == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }

            Conductor.ActivateItem(editViewModel);
            // The selection runs on a pool thread because ActivarContratoTrabajo blocks while it
            // waits for the screen's data.
            Task.Factory.StartNew(() => ActivarContratoTrabajo(editViewModel));
        }

        private void ActivarContratoTrabajo(ContratoTrabajoViewModel myViewModel)
        {
            // Checks every 100 ms until the activated screen has assigned its Empresas list.
            while (myViewModel.Empresas == null)
            {
                Thread.Sleep(100);
            }
            // Order matters: the worker lookup below reads the Ids of the company and centre
            // chosen here. Each match uses FirstOrDefault, so an unmatched item is set to null.
            // The company is matched by Id and the centre by Codigo.
            myViewModel.SelectedEmpresa = myViewModel.Empresas.Where(e => e.Id == SelectedItem.Empresa.Empresa.Id).FirstOrDefault();
            myViewModel.SelectedCentro = myViewModel.Centros.Where(c => c.Codigo.Equals(SelectedFicha.DatosIdentificacion.CentroTrabajo.Codigo)).FirstOrDefault();
            // Workers are fetched again from the service for the chosen company and centre, and
            // the one with the edited worker's Id is selected.
            myViewModel.SelectedTrabajador = TrabajadorService.GetTrabajadoresByEmpresaCentro(new EmpresaDto() { Id = myViewModel.SelectedEmpresa.Id }, 
                new CentroDto() { Id = myViewModel.SelectedCentro.Id }).Where(t => t.Id == SelectedItem.Id).FirstOrDefault();
            myViewModel.SelectedFicha = myViewModel.Fichas.Where(f => f.Id == SelectedFicha.Id).FirstOrDefault();
        }

        private void DetalleCentro()
        {
            IScreen screen = Conductor.GetScreenByKey("EditEmpresaLaboralViewModel");
            //Si en el combo no ha seleccionado empresa nos quedamos con la que tiene en la ficha
            if (SelectedItem.Empresa == null)
            {
                // With no company on the worker, it is loaded by the stored EmpresaId so the lines
                // below have an Id to use.
                SelectedItem.Empresa = EmpresaLaboralService.GetById(SelectedItem.EmpresaId);
            }

            // The company is reloaded under the loading indicator. The worker's centre is then
            // read separately and set as SelectedCentro, so the screen opens on that centre with
            // current data.
            EmpresaLaboralDto empresaLaboralDto = RunWithLoading(() => EmpresaLaboralService.GetById(SelectedItem.Empresa.Id));

            //Nos quedamos con el centro que tenemos seleccionado pero con los datos actuales
            CentroDto selectedCentro = EmpresaLaboralService.GetCentro(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, SelectedItem.Empresa.Id);
            empresaLaboralDto.SelectedCentro = selectedCentro;

            if (screen == null)
            {
                OpenDetalleCentro(empresaLaboralDto, selectedCentro);
            }
            else
            {
                ChangeDetalleCentro(screen, empresaLaboralDto, selectedCentro);
            }
        }

        private IScreen OpenDetalleCentro(EmpresaLaboralDto empresa, CentroDto centro)
        {       
            // The screen is resolved by the view model's type name. The overrides fill constructor
            // parameters named currentItem and selectedCentro.
            var editViewModel = 
                ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditEmpresaLaboralViewModel).Name,
                new[] { new ParameterOverride("currentItem", empresa),
                        new ParameterOverride("selectedCentro", centro) }) as EditEmpresaLaboralViewModel;

            ((DXDockingScreen)editViewModel).SetCloseAction(CloseAction);
            Conductor.ActivateItem(editViewModel);
            // This view model subscribes to the event aggregator only after it opens a new company
            // screen.
            EventAggregator.Subscribe(this);
            return editViewModel;
        }

        private void ChangeDetalleCentro(IScreen dxScreen, EmpresaLaboralDto empresa, CentroDto centro)
        {

            var editViewModel = dxScreen as EditEmpresaLaboralViewModel;
            if (editViewModel == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }

            Conductor.ActivateItem(editViewModel);
            // If the open company screen has unsaved changes, including in its aggregates, the
            // user is asked first. If the user declines, the screen stays active but keeps its
            // previous company and centre.
            if (editViewModel.SelectedItem != null && editViewModel.SelectedItem.HasChangesWithAggregates &&
                !editViewModel.AskCancelChanges()) { return; }

            editViewModel.SelectedItem = empresa;
            editViewModel.SelectedCentro = centro;
        }

        private void SoloUnExceso(object obj)
        {
            // A direct cast, so a non-null argument of another type throws InvalidCastException.
            var ccc = (DatosCCCPagoDto)obj;
            if (ccc != null && SelectedFicha != null && SelectedFicha.DatosParametros != null && SelectedFicha.DatosParametros.FormasPago != null
                && SelectedFicha.DatosParametros.FormasPago.DatosCCCPago != null)
            {
                // When at least one row has Excesos set, the flag is cleared on every other row
                // and the passed row is left as it is. The passed row keeps the flag only if it
                // already had it; otherwise no row keeps it.
                if (SelectedFicha.DatosParametros.FormasPago.DatosCCCPago.Where(x => x.Excesos == true).Count() > 0)
                {
                    SelectedFicha.DatosParametros.FormasPago.DatosCCCPago.Where(x=>x!= ccc).ToList().ForEach(x => x.Excesos = false);
                }
            }
        }

        private void CodigoIbanChanged(object obj)
        {
            var datos = obj as DatosCCCPagoDto;
            // IBANs shorter than 8 characters are skipped because the bank code occupies
            // characters 5 to 8.
            if (obj != null && !string.IsNullOrEmpty(datos.CodigoIban) && datos.CodigoIban.Length >= 8)
            {
                // Substring(4, 4) skips the country code and check digits. For an IBAN starting
                // "ES91 2100", the bank with Codigo "2100" is looked up. If no bank matches,
                // CodigoSwift is left unchanged.
                var banco = Bancos.Where(bc => bc.Codigo.Equals(datos.CodigoIban.Substring(4, 4))).FirstOrDefault();
                if (banco != null)
                {
                    datos.CodigoSwift = banco.SWIFTBIC;
                }
            }
        }

        private ReportBase CreateReportResumenMensualRegistroJornadas(IList<IList<RegistroResumenHorasJornadaDto>> registroResumenHorasJornada, DateTime periodo)
        {
            // The report is resolved by name from the container, with the screen's culture passed
            // as cultureCode.
            ReportBase report =
                ContainerBootstrapper.Container.Resolve<ReportBase>("ListadoRegistroResumenHorasJornada",
                new ParameterOverride("cultureCode", CultureCode));

            // Only the first inner list is bound as data; any further lists in the outer list are
            // not used.
            report.DataSource = registroResumenHorasJornada[0];
            report.Parameters["CodigoEmpresa"].Value = SelectedItem.Empresa.Empresa.Codigo.Safe();
            report.Parameters["RazonSocial"].Value = SelectedItem.Empresa.Empresa.GetRazonSocialPersonaJuridica();
            report.Parameters["CIFNIF"].Value = SelectedItem.Empresa.Empresa.NifCif.Safe();
            report.Parameters["CodigoCentro"].Value = SelectedFicha.DatosIdentificacion.CentroTrabajo.Codigo.Safe();
            report.Parameters["NombreCentro"].Value = SelectedFicha.DatosIdentificacion.CentroTrabajo.Nombre.Safe();
            // The CCC is fetched from the service by the worker's centre Id. It is not read from
            // the record.
            var ccc = EmpresaLaboralService.GetCCC(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id);
            report.Parameters["CCC"].Value = ccc.Safe();
            report.Parameters["CodigoTrabajador"].Value = SelectedItem.CodigoTrabajador.Safe();
            report.Parameters["NombreTrabajador"].Value = SelectedItem.NombreCompleto.Safe();
            report.Parameters["NIF"].Value = SelectedItem.NifCif.Safe();
            report.Parameters["NAF"].Value = SelectedItem.NAF.Safe();
            // Weekly hours go in as a possible null, unlike the text parameters above.
            report.Parameters["NumHorasSemana"].Value = SelectedFicha.DatosContrato.HorasTrabajoSemana.ValueOrNull();
            report.Parameters["Periodo"].Value = periodo;


            // All parameters are hidden and the prompt is turned off, so the report renders with
            // the values set above and does not ask the user for them.
            foreach (var p in report.Parameters)
                p.Visible = false;

            report.RequestParameters = false;

            return report;
        }


        public void NewLineaAntiguedad(InitNewRowEventArgs args)
        {
            // Uses the row the grid already created if it holds values, otherwise a default line
            // from the service. Its Aplicar and TipoCambio values are then written into the new
            // row's cells.
            var lineaAntiguedad = ((TableView)args.Source).NewItemRowData.Row as LineaAntiguedadCategoriaDto;
            // A grid row counts as empty only when both Aplicar and TipoCambio are null. If either
            // one is set, the row's own values are kept.
            if (lineaAntiguedad == null || (lineaAntiguedad.Aplicar == null && lineaAntiguedad.TipoCambio == null))
            {
                lineaAntiguedad = CategoriaService.NewLineaAntiguedad();
            }
            ((TableView)args.Source).Grid.SetCellValue(args.RowHandle, "Aplicar", lineaAntiguedad.Aplicar);
            ((TableView)args.Source).Grid.SetCellValue(args.RowHandle, "TipoCambio", lineaAntiguedad.TipoCambio);
        }
        #endregion
    }
}
