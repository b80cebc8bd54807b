/*
 * Backs the parameters tab of a worker's record. It holds the injected window manager and services
 * and the record. It also holds the bank accounts of the centre, helper data objects created on
 * first read, and a three-state yes/no/centre-value list for nullable flags. It handles new rows
 * in the seniority-lines grid by copying default values into the grid cells. It opens a dialog for
 * the salary concepts included in the selected seniority line. That dialog is resolved from the
 * Unity container with constructor parameters overridden by name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditTrabajadorParametrosViewModel : ToolbarEmptyViewModel, IEditTrabajadorParametrosViewModel
    {
        /// <summary>
        /// Created on first read of TrabajadorData with the service, so TrabajadorService must be
        /// set before then.
        /// </summary>
        private TrabajadorData trabajadorData;
        private ObservableCollection<BoolValue> valuesParticularidades;
        private DatosAntiguedadData datosAntiguedadData;
        private LineaAntiguedadCategoriaDto selectedLineaAntiguedad;

        public EditTrabajadorParametrosViewModel(IWindowManager windowManager, ITrabajadorService trabajadorService,
            ICategoriaService categoriaService, FichaDto selectedFicha, IList<CuentaBancoDto> cuentasBancoCentro)
        {
            DisplayName = Labels.Parametros;

            WindowManager = windowManager;
            TrabajadorService = trabajadorService;
            CategoriaService = categoriaService;

            SelectedFicha = selectedFicha;

            CuentasBancoCentro = cuentasBancoCentro;

        }

        #region Properties
        public IWindowManager WindowManager { get; set; }

        public ITrabajadorService TrabajadorService { get; set; }

        public ICategoriaService CategoriaService { get; set; }

        public FichaDto SelectedFicha { get; set; }

        public TrabajadorData TrabajadorData
        {
            get
            {
                if (trabajadorData == null)
                {
                    trabajadorData = new TrabajadorData(TrabajadorService);
                }

                return trabajadorData;
            }
        }

        public ObservableCollection<BoolValue> ValuesParticularidades
        {
            get
            {
                // Built once and reused: a null Value stands for the centre's value and true or
                // false for yes or no, so one list serves a nullable bool binding.
                if (valuesParticularidades == null)
                {
                    valuesParticularidades = new ObservableCollection<BoolValue>(
                        new List<BoolValue>
                       {
                            new BoolValue() { DisplayName = Labels.ValorCentro, Value = null },
                            new BoolValue() { DisplayName = Labels.Si, Value = true },
                            new BoolValue() { DisplayName = Labels.No, Value = false }
                        });
                }

                return valuesParticularidades;
            }
        }

        public IList<CuentaBancoDto> CuentasBancoCentro { get; set; }

        public DatosAntiguedadData DatosAntiguedadData
        {
            get
            {
                // Created on first read and kept afterwards.
                return datosAntiguedadData ??
                       (datosAntiguedadData = new DatosAntiguedadData());
            }
            // The setter ignores value and discards the cached instance; the next read builds a
            // new DatosAntiguedadData, so any assignment acts as a reset.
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
                // Selecting the same line again raises no notification.
                if (Equals(value, selectedLineaAntiguedad))
                    return;

                selectedLineaAntiguedad = value;

                NotifyOfPropertyChange(() => SelectedLineaAntiguedad);

            }
        }

        /// <summary>
        /// Does not replace the grid's row object; it writes Aplicar and TipoCambio into the new
        /// row's cells from either the pending row or the service's default line.
        /// </summary>
        public void NewLineaAntiguedad(InitNewRowEventArgs args)
        {
            // The handler must be wired to a TableView's new-row event, because the source is used
            // as a TableView without a further check.
            var tar = args.Source as TableView;

            var newItem = tar.NewItemRowData.Row as LineaAntiguedadCategoriaDto;

            // The service default is used when the grid's pending row is not a seniority line or
            // is still blank, as the row the grid has just made is.
            if (newItem == null || (newItem.Aplicar == null && newItem.TipoCambio == null))
            {
                newItem = CategoriaService.NewLineaAntiguedad();
            }

            // Cells are addressed by field name, so these strings must match the property names of
            // the row type.
            tar.Grid.SetCellValue(args.RowHandle, "Aplicar", newItem.Aplicar);
            tar.Grid.SetCellValue(args.RowHandle, "TipoCambio", newItem.TipoCambio);
        }



        public void EditConceptosIncluidos()
        {
            // Nothing opens when the record has no collective agreement; DatosIdentificacion
            // itself must be non-null.
            if (SelectedFicha.DatosIdentificacion.ConvenioColectivo == null) return;

            // The override names must match the dialog view-model's constructor parameters. The
            // selectable concepts come from the agreement, and the current seniority line is
            // passed as it is, including null when none is selected.
            var dialog = ContainerBootstrapper.Resolve<IEditConceptosSalarialesIncluidosLineasCategoriaViewModel>(
                new ParameterOverride("selectableConceptos", SelectedFicha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales)
                , new ParameterOverride("selectedLineaAntiguedad", SelectedLineaAntiguedad));

            // Shown modally through the injected window manager.
            WindowManager.ShowDialog(dialog);
        }

        #endregion
    }
}
