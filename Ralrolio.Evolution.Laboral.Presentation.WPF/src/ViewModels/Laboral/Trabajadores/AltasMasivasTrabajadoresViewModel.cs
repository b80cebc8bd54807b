/*
 * Imports worker records from an Excel sheet, lists them for selection, and sends the chosen rows
 * to the import service. ImportData reads the file into a DataTable and keeps each non-blank row
 * in TrabajadoresTable. For each kept row it adds a TrabajadorListadoDto whose IdDataTable is that
 * row's index, and a row with an Aviso is marked not selectable. Save uses those indexes to copy
 * back the ticked rows whose worker does not exist yet or has a FechaBaja, then sends them in
 * blocks of 250. ExportData copies the embedded Excel template into the company certificates
 * folder from the common preferences.
 */
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using ClosedXML.Excel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    [AccessPermissionRestriction("AccesoAltasMasivasTrabajadores")]
    public class AltasMasivasTrabajadoresViewModel : ToolbarEmptyViewModel, IAltasMasivasTrabajadoresViewModel
    {
        #region Private Properties

        private ObservableCollection<TrabajadorListadoDto> trabajadoresAImportar;
        private bool opcionImportacion;
        private bool gridViewIncidenciasSelectAll;

        #endregion

        /// <summary>
        /// Starts with an empty list and OpcionImportacion set to true, so the grid and Save always
        /// have a non-null collection.
        /// </summary>
        public AltasMasivasTrabajadoresViewModel(IPreferenciaService preferenciasService,
                                                            ITrabajadorService trabajadorService)
        {
            PreferenciasService = preferenciasService;
            TrabajadorService = trabajadorService;
            TrabajadoresAImportar = new ObservableCollection<TrabajadorListadoDto>();
            OpcionImportacion = true;
        }

        #region Propiedades a las que se le aplica DependsOn()

        /// <summary>
        /// Resolved from the container on every read rather than injected through the constructor.
        /// </summary>
        public IImportEmpresaLaboralService ImportService
        {
            get { return ContainerBootstrapper.Resolve<IImportEmpresaLaboralService>(); }
        }

        public IPreferenciaService PreferenciasService { get; set; }
        public ITrabajadorService TrabajadorService { get; set; }

        /// <summary>
        /// Holds the raw rows of the last import, indexed by the IdDataTable values of
        /// TrabajadoresAImportar. It is null until ImportData has run, and Save depends on it.
        /// </summary>
        public DataTable TrabajadoresTable { get; set; }

        #endregion Propiedades a las que se le aplica DependsOn()

        #region Publicas

        public ObservableCollection<TrabajadorListadoDto> TrabajadoresAImportar
        {
            get { return trabajadoresAImportar; }
            set
            {
                if ((value != trabajadoresAImportar))
                {
                    trabajadoresAImportar = value;
                    NotifyOfPropertyChange(() => TrabajadoresAImportar);
                }
            }
        }

        public bool OpcionImportacion
        {
            get { return opcionImportacion; }
            set
            {
                if (value != opcionImportacion)
                {
                    opcionImportacion = value;
                    NotifyOfPropertyChange(() => OpcionImportacion);
                }
            }
        }

        public bool GridViewIncidenciasSelectAll
        {
            get { return gridViewIncidenciasSelectAll; }
            set
            {
                gridViewIncidenciasSelectAll = value;
                NotifyOfPropertyChange(() => GridViewIncidenciasSelectAll);
                // Ticks or unticks every imported worker in one pass.
                if (TrabajadoresAImportar != null)
                {
                    foreach (var trabajadorEmpresaDto in TrabajadoresAImportar)
                    {
                        trabajadorEmpresaDto.IsSelected = value;
                    }
                }
            }
        }

        #endregion Publicas

        #region Private Methods

        /// <summary>
        /// Exportación de los datos
        /// </summary>
        public override void ExportData()
        {
            // Needs common preferences whose RutaCertificadosEmpresa is an existing folder;
            // otherwise it throws DirectoryNotFoundException with the translated label.
            var preferenciasDto = PreferenciasService.GetPreferenciasComun();

            if (preferenciasDto != null && Directory.Exists(preferenciasDto.RutaCertificadosEmpresa))
            {
                // The template is taken from the named resource of the reports assembly and
                // written to a temporary file by the helper.
                var plantilla = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla_Altas_Masivas.xlsx");

                // The stamp is built from the year, month, day, hour and second fields of the
                // current time.
                string pathPlantilla = Path.Combine(preferenciasDto.RutaCertificadosEmpresa, "Plantilla_Altas_Masivas_" + DateTime.Now.ToString("yyyyMMddHHss") + ".xlsx");
                
                // Opening the temporary file with ClosedXML and saving it under the new path
                // produces the copy that the message reports.
                new XLWorkbook(plantilla).SaveAs(pathPlantilla);
                DisplayMessagesHelper.ShowMessageBox("", string.Format(Resources.Labels.PlantillaXGuardadaEn, pathPlantilla, preferenciasDto.RutaCertificadosEmpresa));
            }
            else
            {
                throw new DirectoryNotFoundException(Resources.Labels.ErrorRutaCertificadoEmpresa);
            }
        }

        /// <summary>
        /// Guardado del traspaso
        /// </summary>
        public override void Save()
        {
            // Clone copies only the schema, so workTable starts empty with the same columns as the
            // imported rows.
            DataTable workTable = TrabajadoresTable.Clone();
            workTable.Clear();
            foreach (var trabajadorListadoDto in TrabajadoresAImportar)
            {
                TrabajadorDto trabajadorDto =
                    TrabajadorService.GetTrabajadorByCodigoEmpresaYTrabajador(trabajadorListadoDto.CodigoEmpresa,
                                                                              trabajadorListadoDto.CodigoTrabajador);
                // A worker counts as discharged when its record has a contract FechaBaja.
                bool dadoDeBaja = trabajadorDto != null && trabajadorDto.Ficha != null &&
                                  trabajadorDto.Ficha.DatosContrato.FechaBaja.HasValue;
                // A row is sent only when it is ticked and its worker is either unknown or
                // discharged. Ticked rows for workers who are still active are skipped without a
                // message.
                if (trabajadorListadoDto.IsSelected && (trabajadorDto == null || dadoDeBaja))
                {
                    // IdDataTable is the row's index in TrabajadoresTable, set during ImportData.
                    DataRow row = TrabajadoresTable.Rows[trabajadorListadoDto.IdDataTable];
                    workTable.ImportRow(row);
                }
            }

            // Rows are sent in blocks of 250. With 600 rows, the service is called after rows 250
            // and 500, and once more after the loop for the last 100.
            RunBackgroundTaskWithLoading(() =>
                {
                    var rangedTable = workTable.Clone();
                    int i = 0;
                    foreach (DataRow row in workTable.Rows)
                    {
                        rangedTable.ImportRow(row);
                        i++;

                        if (i % 250 == 0)
                        {
                            // rangedTable is passed by ref, so the service may hand back a
                            // different table; Clear then empties whichever table it leaves before
                            // the next block.
                            ImportService.TraspasarTrabajadores(ref rangedTable);
                            rangedTable.Clear();
                        }
                    }

                    // Sends the remainder. When the row count is an exact multiple of 250, the
                    // table is empty here and no extra call is made.
                    if (rangedTable.Rows.Count > 0)
                    {
                        ImportService.TraspasarTrabajadores(ref rangedTable);
                    }
                });

            DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.TrabajadoresImportadosCorrectamente);
        }

        public override Dictionary<string, string> GetPathsFilesOpenFileDialog(string filter = null)
        {
            // The filter argument is ignored; the dialog always offers .xls and .xlsx files.
            return base.GetPathsFilesOpenFileDialog("Archivos de excel (*.xls, *.xlsx)|*.xls;*.xlsx");
        }

        /// <summary>
        /// Importa los trabajadores del fichero Excel seleccionado y guarda sus filas en la tabla (TrabajadoresTable)
        /// que enviaremos al traspaso final de datos.
        /// </summary>
        public async override Task<Tuple<List<string>, string>> ImportData()
        {
            try
            {
                // Takes the first chosen path. An empty path returns null before anything is
                // cleared, so the previous lists stay as they were.
                string rutaTrabajadores = (GetPathsFilesOpenFileDialog()).FirstOrDefault().Key.Safe();
                if (string.IsNullOrEmpty(rutaTrabajadores))
                {
                    return null;
                }
                // A path that is not an existing file raises an exception, which the catch below
                // shows to the user.
                if (!File.Exists(rutaTrabajadores))
                {
                    throw new Exception(ResourceProviderFactory.TranslateLabel("RutaInvalida"));
                }

                // The sheet is read with the Empresa traspaso layout while the loading indicator
                // is shown.
                DataTable tempTable = RunWithLoading(() =>
                                                        ExcelManager.
                                                            ReadExcelToDataTable(rutaTrabajadores,
                                                                                 tipoTraspaso:
                                                                                     TiposTraspasoExcelEnum.Empresa));

                // TrabajadoresTable and the visible list are reset together so that their indexes
                // stay aligned.
                TrabajadoresTable = tempTable.Clone();
                TrabajadoresTable.Clear();
                TrabajadoresAImportar.Clear();

                if (tempTable != null)
                {
                    // id counts only the rows that are kept, so it equals the index the row gets
                    // in TrabajadoresTable. For example, if the sheet's second row is blank, the
                    // third row gets id 1.
                    int id = 0;
                    foreach (DataRow row in tempTable.Rows)
                    {
                        TrabajadorListadoDto trabajadorImportado = new TrabajadorListadoDto();
                        // A row is kept only if at least one cell has text; fully blank rows add
                        // nothing to either list.
                        if (row.ItemArray.Any(x => !string.IsNullOrEmpty(x.ToString())))
                        {
                            trabajadorImportado.CodigoEmpresa = row.Field<string>("CodigoEmpresa");
                            trabajadorImportado.CodigoCentro = row.Field<string>("CodigoCentro");
                            trabajadorImportado.CodigoTrabajador = row.Field<string>("CodigoTrabajador");
                            trabajadorImportado.NifCif = row.Field<string>("NifTrabajador");
                            string nombreApellido = row.Field<string>("NombreTrabajador");
                            string secondName = string.Empty;
                            string name = string.Empty;
                            string surname = string.Empty;

                            // The full-name column is split three times, taking parts 0, 1 and 2
                            // for Nombre, Apellido and SegundoApellido.
                            trabajadorImportado.Nombre = nombreApellido.SplitNombreCompleto(name, surname, secondName, 0);
                            trabajadorImportado.Apellido = nombreApellido.SplitNombreCompleto(name, surname, secondName, 1);
                            trabajadorImportado.SegundoApellido = nombreApellido.SplitNombreCompleto(name, surname, secondName, 2);

                            DateTime? fechaAlta = row.Field<string>("FechaAlta").ToDateTimeNullable();
                            trabajadorImportado.FechaAlta = fechaAlta;
                            var fechaBaja = row.Field<string>("FechaBaja").ToDateTimeNullable();
                            // FechaBaja is assigned only when the conversion yields a value;
                            // otherwise the DTO keeps its own value.
                            if (fechaBaja.HasValue)
                            {
                                trabajadorImportado.FechaBaja = fechaBaja;
                            }
                            trabajadorImportado.ConvenioCodigoAnyo = row.Field<string>("Convenio");
                            // A non-empty Aviso from the import service marks the worker as not
                            // selectable, but the worker is still listed and its row kept.
                            trabajadorImportado.Aviso = ImportService.GetAviso(trabajadorImportado);

                            if (!string.IsNullOrEmpty(trabajadorImportado.Aviso))
                            {
                                trabajadorImportado.IsSelectable = false;
                            }

                            trabajadorImportado.IdDataTable = id;
                            id += 1;

                            TrabajadoresAImportar.Add(trabajadorImportado);
                            TrabajadoresTable.ImportRow(row);
                        }
                    }
                }

                // Every path returns null; results reach the user through TrabajadoresAImportar
                // and message boxes.
                return null;
            }
            catch (Exception e)
            {
                // Any failure, including the invalid path above, is shown as an error message, and
                // the method returns null.
                DisplayMessagesHelper.ShowMessageBoxError(e);
                return null;
            }
        }
        #endregion Private Methods
    }
}
