/*
 * Lets the user pick up to five Excel files (companies, workers, workers' economic data,
 * agreements and accumulated totals) and runs a transfer from them. Each ElegirExcel method opens
 * a file dialog and stores the chosen path through its bound property, which raises change
 * notification for the view. EjecutarTraspaso reads each non-empty path into a DataTable with
 * ExcelManager, tagging the read with the selected TipoTraspaso and the file kind. It then hands
 * the company, worker and agreement tables to the import service resolved from the container, and
 * reports success or the exception message to the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using System.Windows.Forms;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Traspaso
{
    public class ImportacionExcelViewModel : DXDockingScreen
    {
        /// <summary>
        /// These public fields back the Ruta properties; writing them directly changes the value
        /// without raising NotifyOfPropertyChange, so the view would not refresh.
        /// </summary>
        public string rutaEmpresas;
        public string rutaTrabajadores;
        public string rutaDatosEconomicosTrabajadores;
        public string rutaConvenios;
        public string rutaAcumulados;

        /// <summary>
        /// Resolved from the container on every access rather than stored in a field.
        /// </summary>
        public IImportEmpresaLaboralService ImportService
        {
            get { return ContainerBootstrapper.Resolve<IImportEmpresaLaboralService>(); }
        }

        /// <summary>
        /// The setter notifies only when the value actually changes, so assigning the same path
        /// twice raises one notification.
        /// </summary>
        public string RutaEmpresas
        {
            get { return rutaEmpresas; }
            set
            {
                if (value != rutaEmpresas)
                {
                    rutaEmpresas = value;
                    NotifyOfPropertyChange("RutaEmpresas");
                }
            }
        }

        public string RutaTrabajadores
        {
            get { return rutaTrabajadores; }
            set
            {
                if (value != rutaTrabajadores)
                {
                    rutaTrabajadores = value;
                    NotifyOfPropertyChange("RutaTrabajadores");
                }
            }
        }

        public string RutaDatosEconomicosTrabajadores
        {
            get { return rutaDatosEconomicosTrabajadores; }
            set
            {
                if (value != rutaDatosEconomicosTrabajadores)
                {
                    rutaDatosEconomicosTrabajadores = value;
                    NotifyOfPropertyChange("RutaDatosEconomicosTrabajadores");
                }
            }
        }

        public string RutaConvenios
        {
            get { return rutaConvenios; }
            set
            {
                if (value != rutaConvenios)
                {
                    rutaConvenios = value;
                    NotifyOfPropertyChange("RutaConvenios");
                }
            }
        }

        public string RutaAcumulados
        {
            get { return rutaAcumulados; }
            set
            {
                if (value != rutaAcumulados)
                {
                    rutaAcumulados = value;
                    NotifyOfPropertyChange("RutaAcumulados");
                }
            }
        }

        /// <summary>
        /// A new dialog is built on each call and the result of ShowDialog is not checked; on
        /// cancel FileName is the empty string, so the path is cleared and EjecutarTraspaso later
        /// skips that file.
        /// </summary>
        public void ElegirExcelEmpresas()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            // The user may type a file name that does not exist, but its folder must exist.
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.ShowDialog();
            RutaEmpresas = openFileDialog1.FileName;
        }

        public void ElegirExcelTrabajadores()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.ShowDialog();
            RutaTrabajadores = openFileDialog1.FileName;
        }


        public void ElegirExcelDatosEconomicosTrabajadores()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.ShowDialog();
            RutaDatosEconomicosTrabajadores = openFileDialog1.FileName;
        }

        public void ElegirExcelConvenios()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.ShowDialog();
            RutaConvenios = openFileDialog1.FileName;
        }

        public void ElegirExcelAcumulados()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.ShowDialog();
            RutaAcumulados = openFileDialog1.FileName;
        }

        /// <summary>
        /// Plain auto-property with no change notification; the constructor sets it to SPM.
        /// </summary>
        public TiposTraspasoExcelEnum TipoTraspaso { get; set; }

        /// <summary>
        /// A new dictionary of enum values and their translated texts is built on every read.
        /// </summary>
        public Dictionary<TiposTraspasoExcelEnum, string> TiposTraspaso
        {
            get { return EnumExtensions.GetTranslatedValues<TiposTraspasoExcelEnum>(false); }
        }

        public ImportacionExcelViewModel()
        {
            TipoTraspaso = TiposTraspasoExcelEnum.SPM;
        }

        /// <summary>
        /// Any exception from reading a file or from the import service is caught here and its
        /// message is shown, so nothing propagates to the caller.
        /// </summary>
        public void EjecutarTraspaso()
        {
            try
            {
                DataTable dtConvenios = null;
                // A file whose path is null or empty is not read and its table stays null.
                if (!String.IsNullOrEmpty(RutaConvenios))
                {
                    // The property is checked but the backing field is read; both hold the same
                    // value because the setter writes the field.
                    dtConvenios = ExcelManager.ReadExcelToDataTable(rutaConvenios, null, TipoTraspaso,
                        TipoFicheroTraspasoEnum.Convenio);
                }


                DataTable dtEmpresas = null;
                if (!String.IsNullOrEmpty(RutaEmpresas))
                {
                    dtEmpresas = ExcelManager.ReadExcelToDataTable(rutaEmpresas, null, TipoTraspaso,
                        TipoFicheroTraspasoEnum.Empresas);
                }

                DataTable dtTrabajadores = null;
                if (!String.IsNullOrEmpty(RutaTrabajadores))
                {
                    dtTrabajadores = ExcelManager.ReadExcelToDataTable(rutaTrabajadores, null, TipoTraspaso,
                        TipoFicheroTraspasoEnum.Trabajadores);
                }

                DataTable dtDatosEconomicosTrabajadores = null;
                if (!String.IsNullOrEmpty(RutaDatosEconomicosTrabajadores))
                {
                    dtDatosEconomicosTrabajadores = ExcelManager.ReadExcelToDataTable(rutaDatosEconomicosTrabajadores, null,
                        TipoTraspaso, TipoFicheroTraspasoEnum.DatosEconomicosTrabajadores);
                }

                DataTable dtAcumulados = null;
                if (!String.IsNullOrEmpty(RutaAcumulados))
                {
                    dtAcumulados = ExcelManager.ReadExcelToDataTable(rutaAcumulados, null,
                    TiposTraspasoExcelEnum.SPM, TipoFicheroTraspasoEnum.AcumuladosEmpresas);
                }

                //Ejecutamos el traspaso con los datatables cargados
                ImportService.EjecutarTraspaso(ref dtEmpresas, ref dtTrabajadores, ref dtConvenios);

                // Success is reported twice: as a notification and as a message box with an empty
                // title.
                DisplayMessagesHelper.ShowNotificationCustom(Labels.ProcesoRealizadoConExito);
                DisplayMessagesHelper.ShowMessageBox("", Labels.ProcesoRealizadoConExito);

            }
            catch (Exception ex)
            {
                // The error label is the title and the exception message is the body in both the
                // notification and the message box.
                DisplayMessagesHelper.ShowNotificationCustom(Labels.ProcesoConErrores, ex.Message, false, null);
                DisplayMessagesHelper.ShowMessageBox(Labels.ProcesoConErrores, ex.Message);
            }
        }
    }
}
