/*
 * Lists the Siltra RNT XML files in state "B" found in the selected authorized party's RNT folder
 * and gathers the months they cover into a period filter. InitializeViewModel starts
 * RunInitializeViewModel on a background task. That method checks the folder, hands its files to
 * the inherited LoadFicheros, then resets the company list and selects the first company and
 * period. GetFicheroRespuesta turns one file into a list row and adds each month of its period to
 * the shared tiposPeriodo collection.
 */
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows;


namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    [AccessPermissionRestriction("AccesoLecturaFicherosRNTPendientes")]
    public class LecturaFicherosNominaTrabajadoresRNTViewModel : LecturaDocumentosSiltraViewModel, ILecturaFicherosNominaTrabajadoresRNTViewModel
    {

        /*
         * Construtor
         */
        public LecturaFicherosNominaTrabajadoresRNTViewModel(IFicheroBasesService service, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider) : base(service, ralrolioAuthenticationProvider)
        {

        }

        /*
         * Métodos
         */

        protected override void SelectedFicheroChanged()
        {
         
        }
       
        /// <summary>
        /// Returns at once without waiting for the load, so the panel stays collapsed until the
        /// task ends; exceptions inside the task are not observed here.
        /// </summary>
        protected override void InitializeViewModel()
        {
            Task.Factory.StartNew(() => RunInitializeViewModel());

        }

        private void RunInitializeViewModel()
        {
            // Hides the panel and shows the loading indicator; every early return below restores
            // both so the view is not left stuck loading.
            GeneralPanelVisibility = Visibility.Collapsed;
            LoadingIndicatorVisible = true;
            LabelDeLaColeccion = "RNT";
            // With no authorized party selected, nothing is listed and no selection is made.
            if (SelectedAutorizado == null)
            {
                GeneralPanelVisibility = Visibility.Visible;
                LoadingIndicatorVisible = false;
                return;
            }

            var tipoEnvioSiltra = SelectedAutorizado.TipoEnvioSiltra.Value;

            // A missing folder shows a message with its path and stops the load.
            if (!Directory.Exists(RutaSiltraRNT))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Resources.Labels.NoExisteRutaDelAutorizado, RutaSiltraRNT));
                GeneralPanelVisibility = Visibility.Visible;
                LoadingIndicatorVisible = false;
                return;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(RutaSiltraRNT);
            FileInfo[] files = directoryInfo.GetFiles();
            // An empty folder only shows an information message; the code still goes on to select
            // the first company and period below.
            if (files.Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Resources.Labels.NoFicherosRNTBorrador, RutaSiltraRNT), MessageBoxImage.Information);

            }
            else
            {

                ListaFicheros.Clear();

                if (files != null && files.Count() > 0)
                    LoadFicheros(files);

                // Clears the cached company list field and raises the notification so bindings
                // re-read TiposEmpresa after the new files are loaded.
                tiposEmpresa = null;
                NotifyOfPropertyChange(() => TiposEmpresa);
            }

            // Index 0 requires both TiposEmpresa and TiposPeriodo to hold at least one entry, or
            // this line throws.
            SelectedEmpresaRNT = TiposEmpresa[0];
            SelectedPeriodo = TiposPeriodo[0];

            GeneralPanelVisibility = Visibility.Visible;
            LoadingIndicatorVisible = false;

            // Raised after loading so the period list, which GetFicheroRespuesta may have
            // extended, and the filtered file list refresh in the view.
            NotifyOfPropertyChange(() => TiposPeriodo);
            NotifyOfPropertyChange(() => ListaFicherosRNTFiltered);
        }

        
        /// <summary>
        /// Returns null for a file that is not .XML, fails FicheroEsValido or whose Estado is not
        /// "B", and also when an exception occurs before the row is built.
        /// </summary>
        protected override FicheroRespuestaSiltraListDto GetFicheroRespuesta(FileInfo file, Dictionary<string, string> ccc_CodigoEmpresa = null)
        {
            FicheroRespuestaSiltraListDto ficheroRespuesta = null;
            try
            {
                // Upper-casing makes the check case-insensitive, so ".xml" and ".Xml" also pass.
                if (file.Extension.ToUpper().Equals(".XML"))
                {
                    string contenidoFichero = GetContenidoFichero(file.FullName);
                    if (FicheroEsValido(contenidoFichero))
                    {
                        string estado = GetLabel(contenidoFichero, "Estado");
                        if (estado == "B")
                        {
                            string ccc = GetLabel(contenidoFichero, "Ccc");
                            // The CCC is Provincia followed by Numero with no separator; for
                            // example "28" and "1234567" give "281234567".
                            ccc = GetLabel(ccc, "Provincia") + GetLabel(ccc, "Numero");

                            string periodoDesde = GetLabel(contenidoFichero, "PeriodoDesde");
                            DateTime periodoDesdeDateTime = DateTime.MinValue;
                            if (!String.IsNullOrEmpty(periodoDesde))
                            {
                                // The period is built as "MM/YYYY" and parsed by position (month
                                // from 0–2, year from 3–7). For example, Mes "03" and Anho "2024"
                                // give "03/2024", which becomes 1 March 2024. A one-digit month
                                // shifts the positions, so parsing throws and the file is dropped.
                                periodoDesde = (GetLabel(periodoDesde, "Mes") + "/" + GetLabel(periodoDesde, "Anho"));
                                periodoDesdeDateTime =  new DateTime(int.Parse(periodoDesde.Substring(3, 4)), int.Parse(periodoDesde.Substring(0, 2)), 1);
                            }

                            string periodoHasta = GetLabel(contenidoFichero, "PeriodoHasta");
                            // A missing bound keeps the MinValue or MaxValue sentinel, which stops
                            // the month loop below.
                            DateTime periodoHastaDateTime = DateTime.MaxValue;
                            if (!String.IsNullOrEmpty(periodoHasta))
                            {
                                periodoHasta = (GetLabel(periodoHasta, "Mes") + "/" + GetLabel(periodoHasta, "Anho"));
                                periodoHastaDateTime = new DateTime(int.Parse(periodoHasta.Substring(3, 4)), int.Parse(periodoHasta.Substring(0, 2)), 1);
                            }


                            // Differing bounds make Periodo a range such as "01/2024-03/2024"; a
                            // single-month file keeps "01/2024", and a missing bound leaves a
                            // dangling dash.
                            if (periodoDesde.CompareTo(periodoHasta) != 0)
                            {
                                if(!String.IsNullOrEmpty(periodoDesde) || !String.IsNullOrEmpty(periodoHasta))
                                {
                                    periodoDesde = periodoDesde + "-" + periodoHasta;
                                }
                            }

                            string razonSocialEmpresa = LimpiarContenidoDeBlancosDobles(GetLabel(contenidoFichero, "RazonSocial"));
                            string numeroTrabajadoresString = GetLabel(contenidoFichero, "NumeroTrabajadores");
                            int numeroTrabajadores = 0;
                            // A missing or non-numeric worker count is shown as 0.
                            if (!int.TryParse(numeroTrabajadoresString, out numeroTrabajadores))
                            {
                                numeroTrabajadores = 0;
                            }

                            string fechaControlLiquidacion = GetLabel(contenidoFichero, "FechaCI");
                            // FechaCI must hold a valid year, month and day, otherwise the
                            // exception discards the file.
                            DateTime fechaVencimientoDate = new DateTime(
                                int.Parse(GetLabel(fechaControlLiquidacion, "Anho")),
                                int.Parse(GetLabel(fechaControlLiquidacion, "Mes")),
                                int.Parse(GetLabel(fechaControlLiquidacion, "Dia")));
                            ficheroRespuesta = new FicheroRespuestaSiltraListDto
                            {
                                RutaFicheroRespuesta = file.FullName,
                                FicheroRespuesta = file.Name,
                                RazonSocialEmpresa = razonSocialEmpresa,
                                CCC = ccc,
                                Periodo = periodoDesde,
                                PeriodoDesde = periodoDesdeDateTime,
                                PeriodoHasta = periodoHastaDateTime,
                                NumeroTrabajadores = numeroTrabajadores,
                                FechaControlLiquidacion = fechaVencimientoDate,
                                Tipo = GetLabel(contenidoFichero, "Tipo"),
                                Autorizado = GetAutorizado(contenidoFichero),
                                CodigoEmpresa = FicheroBasesService.GetCodigoEmpresaPorCcc(ccc)
                            };

                            // Runs only when both bounds were read and adds every month from start
                            // to end inclusive. For example, 01/2024 to 03/2024 adds three labels,
                            // skipping labels already present. Codigo is the count before adding,
                            // so codes follow insertion order.
                            for (DateTime fecha = periodoDesdeDateTime; fecha <= periodoHastaDateTime && (periodoDesdeDateTime > DateTime.MinValue && periodoHastaDateTime < DateTime.MaxValue); fecha = fecha.AddMonths(1))
                            {
                                // Pads the month to two digits so labels match across files.
                                string labelDePeriodo = String.Format(Resources.Labels.RNTDelPeriodo, (fecha.Month < 10 ? "0" : string.Empty) + fecha.Month, fecha.Year);
                                if (TiposPeriodo.Where(t => t.Label.Equals(labelDePeriodo)).Count() == 0)
                                {
                                    tiposPeriodo.Add(new PeriodosEnumDto { Codigo = tiposPeriodo.Count(), Label = labelDePeriodo, Periodo = fecha });
                                }
                            }
                            
                        }
                    }

                }
            }
            catch (Exception)
            {

            }
            // If an exception happens inside the month loop, the row has already been built and is
            // still returned.
            return ficheroRespuesta;
        }



    }
}
