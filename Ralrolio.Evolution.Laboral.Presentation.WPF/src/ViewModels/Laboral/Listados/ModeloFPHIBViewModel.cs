/*
 * Generates FPHIB PDF forms for the companies selected in the inherited company grid and reports
 * where each file was written. ClickCrearFichero validates the selection and period on the calling
 * thread, then hands RunClickCrearFichero to the thread pool. For each selected company,
 * RunClickCrearFichero reads that company's preferences and makes sure an "FPHBI" folder exists
 * under its report path. It then calls CrearFicheroModeloFPHIB, which stamps one copy of an
 * embedded PDF template for each data row the service returns. Every selected company gets one
 * result line, and the lines are shown in a dialog marshalled back to the UI dispatcher.
 */
#region Using

using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoModeloFPHIB")]
    public class ModeloFPHIBViewModel : FiltroGridEmpresaViewModel,
        IModeloFPHIBViewModel
    {
        /// <summary>
        /// Period bounds bound to the view. They are widened to whole months only when the files
        /// are generated.
        /// </summary>
        private DateTime periodoLiquidacionDesde;
        private DateTime periodoLiquidacionHasta;
        /// <summary>
        /// Optional surcharge rate. When it is null, no surcharge fields are filled and the
        /// surcharge amount is zero.
        /// </summary>
        private decimal? tipoRecargo;
        /// <summary>
        /// Forwarded to the service, which decides whether arrears are included in the FPHIB data.
        /// </summary>
        private bool incluirAtrasos = false;

        public ModeloFPHIBViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            // Sets the default period and loads the companies as soon as the view model is built.
            InitializeChild();
        }

        public DateTime PeriodoLiquidacionDesde
        {
            get => periodoLiquidacionDesde;

            set
            {
                periodoLiquidacionDesde = value;
                NotifyOfPropertyChange(() => PeriodoLiquidacionDesde);
            }
        }

        public DateTime PeriodoLiquidacionHasta
        {
            get => periodoLiquidacionHasta;

            set
            {
                periodoLiquidacionHasta = value;
                NotifyOfPropertyChange(() => PeriodoLiquidacionHasta);
            }
        }

        public decimal? TipoRecargo
        {
            // Returns the stored value unchanged, including null.
            get => tipoRecargo.HasValue ? tipoRecargo.Value : (decimal?)null;

            set
            {
                if (value != tipoRecargo)
                {
                    tipoRecargo = value;
                    NotifyOfPropertyChange(() => TipoRecargo);
                }
            }
        }

        public bool IncluirAtrasos
        {
            get => incluirAtrasos;

            set
            {
                if (value != incluirAtrasos)
                {
                    incluirAtrasos = value;
                    NotifyOfPropertyChange(() => IncluirAtrasos);
                }
            }
        }

        /// <summary>
        /// Empty override. Defaults are set by InitializeChild, which the constructor calls.
        /// </summary>
        protected override void Initialize()
        {
        }

        protected override void InitializeChild()
        {
            // Defaults to the current month: the start of this month through the end of the same
            // month.
            PeriodoLiquidacionDesde = DateTime.Now.StartOfMonth();
            PeriodoLiquidacionHasta = PeriodoLiquidacionDesde.EndOfMonth();
            LoadEmpresas();
        }

        /// <summary>
        ///     Devuelve la lista de empresas resultado del filtrado por permisos,
        ///     nos quedamos con las empresas que creta nos las(Seleccionar la informacion para envio de creta).
        /// </summary>
        /// <returns></returns>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            // Keeps only companies flagged FPHBIB that are not marked NoIncluirProyectoCreta.
            return base.ObtenerEmpresas().Where(x => x.FPHBIB && !x.NoIncluirProyectoCreta).ToList();
        }

        public override bool Validate()
        {
            // Checks run in this order and stop at the first failure, showing one message box. A
            // null grid counts as having no selection.
            if (Empresas == null ||
                !Empresas.Any(e => e.IsSelected))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty,
                    Resources.Labels.SeleccioneEmpresas);
                return false;
            }

            // Equal bounds are accepted; only a start later than the end is rejected.
            if (PeriodoLiquidacionDesde > PeriodoLiquidacionHasta)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty,
                    Resources.Labels.PeriodoInicialMenorPeriodoFinal);
                return false;
            }

            return true;
        }

        private PreferenciaDto GetPreferencias(int? empresaId = null)
        {
            PreferenciaDto preferencia = null;
            // A company id gives that company's preferences. A null id falls back to the common
            // preferences, so a company without IdEmpresaOriginal uses the shared report path.
            if (empresaId != null)
            {
                preferencia =
                    PreferenciaService.GetPreferenciasDeEmpresa(empresaId.Value, null);
            }
            else
            {
                preferencia = PreferenciaService.GetPreferenciasComun();
            }

            return preferencia;
        }

        private static void MostrarResultado(ResultadoCalculoDto ResultadoEnvioEmail)
        {
            var listDialog = new ResultadoCalculoViewModel(ResultadoEnvioEmail);

            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();

            // Shown through the application dispatcher because this runs on the worker thread
            // started by ClickCrearFichero. The worker waits until the dialog is closed.
            System.Windows.Application.Current.Dispatcher.Invoke(delegate { return windowManager.ShowDialog(listDialog); });
        }

        private ResultadoCalculoDto CrearResultadoProceso()
        {
            //Establecemos las columnas
            var resultadoDto = new ResultadoCalculoDto();
            // Three visible columns of 100, 225 and 475 units, 800 in total, for code, name and
            // result.
            resultadoDto.Columna01Tamanyo = 100;
            resultadoDto.Columna01Visible = true;
            resultadoDto.Columna01Titulo = Resources.Labels.Codigo;
            resultadoDto.Columna02Tamanyo = 225;
            resultadoDto.Columna02Visible = true;
            resultadoDto.Columna02Titulo = Resources.Labels.Nombre;
            resultadoDto.Columna03Tamanyo = 475;
            resultadoDto.Columna03Visible = true;
            resultadoDto.Columna03Titulo = Resources.Labels.Resultado;

            return resultadoDto;
        }

        private LineaResultadoCalculoDto CrearLineaResultado(string c1, string c2, string c3)
        {
            return new LineaResultadoCalculoDto(c1, c2, c3);
        }

        public void ClickCrearFichero()
        {
            if (Validate())
            {
                // The work is started without being awaited, so this method returns at once.
                // Errors are handled inside RunClickCrearFichero.
                Task.Run(() => { RunClickCrearFichero(); });
            }
        }

        private void RunClickCrearFichero()
        {
            // The panel is hidden and the indicator shown for the whole run. The finally block
            // restores both even if a company fails.
            GeneralPanelVisibility = System.Windows.Visibility.Collapsed;
            LoadingIndicatorVisible = true;
            try
            {
                var resultadoDto = CrearResultadoProceso();
                //Rellenamos las líneas
                foreach (var empresa in Empresas.Where(x => x.IsSelected).ToList())
                {
                    // A missing preference record or a report path that does not exist produces
                    // the not-configured result line instead of a file.
                    var preferencias = GetPreferencias(empresa.IdEmpresaOriginal);

                    if (preferencias != null &&
                        Directory.Exists(preferencias.RutaInformes))
                    {
                        //Comprobamos carpeta FPHIB
                        var directoryFPHIB = string.Empty;
                        var rutaDirectoryFPHIB = string.Empty;
                        if (Directory.Exists(preferencias.RutaInformes))
                        {
                            // The subfolder is created when it is absent; CreateDirectory does
                            // nothing if it already exists.
                            rutaDirectoryFPHIB = Path.Combine(preferencias.RutaInformes, "FPHBI");
                            if (!Directory.Exists(rutaDirectoryFPHIB))
                            {
                                Directory.CreateDirectory(rutaDirectoryFPHIB);
                            }

                            // The user's bounds are widened to whole months. For example, a start
                            // in the middle of one month and an end in the middle of a later month
                            // cover both full months.
                            directoryFPHIB =
                                CrearFicheroModeloFPHIB(empresa,
                                    PeriodoLiquidacionDesde.StartOfMonth(),
                                    PeriodoLiquidacionHasta.EndOfMonth(),
                                    tipoRecargo,
                                    incluirAtrasos,
                                    rutaDirectoryFPHIB);
                        }

                        //Incluimos resultado
                        var lineaResulado = CrearLineaResultado(empresa.CodigoEmpresa,
                            empresa.NombreEmpresa,
                            string.IsNullOrEmpty(directoryFPHIB) ?
                                "No se ha generado fichero" :
                                directoryFPHIB);
                        // The result text is the newline-separated list of generated paths, or a
                        // fixed message when no row produced a file.
                        resultadoDto.Add(lineaResulado);
                    }
                    else
                    {
                        //Incluimos resultado empresa sin ruta preferencia
                        var lineaResulado = CrearLineaResultado(empresa.CodigoEmpresa,
                            empresa.NombreEmpresa,
                            Resources.Labels.RutaNoConfiguradaEnPreferenciasSiltra);
                        resultadoDto.Add(lineaResulado);
                    }
                }

                if (resultadoDto.Lineas.Count > 0)
                {
                    //Mostramos resultado
                    MostrarResultado(resultadoDto);
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining companies and shows only a notification; the
                // result dialog is not opened.
                DisplayMessagesHelper.ShowNotificationCustom(Resources.Labels.Error,
                                                             ex.Message,
                                                             true);
            }
            finally
            {
                GeneralPanelVisibility = System.Windows.Visibility.Visible;
                LoadingIndicatorVisible = false;
            }
        }

        /// <summary>
        ///     Método que crea el modelo FPHIB de la empresa pasada como parámetro en la ruta indicada.
        /// </summary>
        /// <param name="empresa"></param>
        /// <param name="rutaDirectoryFPHIB"></param>
        /// <returns></returns>
        public string CrearFicheroModeloFPHIB(EmpresaLaboralListadoDto empresa,
            DateTime fechaDesde,
            DateTime fechaHasta,
            decimal? tipoRecargo,
            bool incluirAtrasos,
            string rutaDirectoryFPHIB)
        {
            var directoryFPHIB = string.Empty;
            var nombreFichero = string.Empty;

            // Surcharge is not sent to the service; it is applied only to the form values below.
            IList<Application.Dto.Ficheros.DatosModeloFPHIBDto> datos = ListadoService.GetDatosModeloFPHIB(empresa, fechaDesde, fechaHasta, incluirAtrasos);
            if (datos != null)
            {
                // One PDF is produced for each returned row. With a null or empty list, the method
                // returns an empty string.
                foreach (var dato in datos)
                {
                    //Nombre fichero
                    nombreFichero
                    = fechaDesde.Year.ToString()
                    + "_" + fechaDesde.Month.ToString()
                    + "_" + fechaHasta.Year.ToString()
                    + "_" + fechaHasta.Month.ToString()
                    + "_" + empresa.NifCif
                    + "_" + empresa.CodigoEmpresa
                    + "_" + dato.CCC
                    + "_FPHIB.pdf";

                    // The month parts are not zero-padded. Two rows with the same CCC get the same
                    // name, and FileMode.Create replaces the earlier file.
                    string rutaNombreFichero = Path.Combine(rutaDirectoryFPHIB, nombreFichero);

                    //Creamos el fichero pdf
                    // The form template is copied to a temporary file and removed after stamping.
                    var destinoPath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports",
                        "FPHIB.pdf");

                    // iTextSharp static setting, so it applies to every PdfReader opened in the
                    // process from this point on.
                    PdfReader.AllowOpenWithFullPermissions = true;
                    var pdfReader = new PdfReader(destinoPath);
                    // The stamper writes the filled template to the target file, and disposing it
                    // finishes that output.
                    using (var pdfStamper = new PdfStamper(pdfReader, new FileStream(rutaNombreFichero, FileMode.Create)))
                    {
                        pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                        var form = pdfStamper.AcroFields;

                        form.SetField("Empresa", dato.RazonSocial);
                        form.SetField("CNAE", dato.CodigoCNAE);
                        form.SetField("EntidadATEP", dato.MutuaAccidente);
                        form.SetField("Domicilio", dato.DomicilioFiscal);
                        form.SetField("LocalidadCPostal", dato.LocalidadCPPostal);
                        form.SetField("NIF", dato.NifCifEmpresa);
                        form.SetField("CCC", dato.CCC);
                        form.SetField("NºTrabajadores", dato.NumeroTrabajadores.ToString("0").Safe());
                        // Worked example: a BCP of 10000 gives a CUOTA of 10000 × 0.01 / 100 = 1,
                        // passed through DecimalExtensions.Redondear.
                        decimal bcp = dato.BCP;
                        form.SetField("BaseATEP", bcp.ToString("0.00").Safe());
                        var tipoATEP = 0.01m;
                        form.SetField("Tipo", tipoATEP.ToString("0.00").Safe());
                        var cuotaATEP = DecimalExtensions.Redondear(bcp * tipoATEP / 100);
                        form.SetField("CUOTA", cuotaATEP.ToString("0.00").Safe());

                        //MM/AA
                        form.SetField("MesDesde", fechaDesde.Month.ToString().PadLeft(2, '0') + "/" + fechaDesde.Year.ToString().SubstringSafe(2, 2));
                        form.SetField("MesHasta", fechaHasta.Month.ToString().PadLeft(2, '0') + "/" + fechaHasta.Year.ToString().SubstringSafe(2, 2));

                        decimal imporeRecargo = 0;
                        if (tipoRecargo != null)
                        {
                            // The surcharge uses the same base. A rate of 20 on 10000 gives 2000,
                            // so Total becomes 2001.00 with the quota above.
                            imporeRecargo = DecimalExtensions.Redondear(bcp * tipoRecargo.Value / 100);
                            // The rate is written with format "00", while the amount uses the
                            // exact decimal rate.
                            form.SetField("TipoRecargo", tipoRecargo.Safe().ToString("00").Safe());
                            form.SetField("Recargo", imporeRecargo.ToString("0.00").Safe());
                        }

                        form.SetField("Total", (cuotaATEP + imporeRecargo).ToString("0.00").Safe());
                        form.SetField("FechaFirma", DateTime.Now.ToShortDateString());

                        // The signature image is added only when the company has one; otherwise
                        // the field is left as it is in the template.
                        if (dato.FirmaEmpresa != null)
                        {
                            PdfHelper.AddImage(pdfStamper,
                                              form,
                                              "Firma_af_image",
                                              dato.FirmaEmpresa);
                        }

                        // Fields stay editable in the generated PDF.
                        pdfStamper.FormFlattening = false;
                    }
                    // The reader is closed before the temporary template copy is deleted.
                    pdfReader.Close();

                    //Borramos el temporal
                    PdfHelper.DeleteFile(destinoPath);

                    // Each path is followed by a newline, so the returned text ends with a
                    // newline.
                    directoryFPHIB += rutaNombreFichero + System.Environment.NewLine;
                }
            }

            return directoryFPHIB;
        }
    }
}
