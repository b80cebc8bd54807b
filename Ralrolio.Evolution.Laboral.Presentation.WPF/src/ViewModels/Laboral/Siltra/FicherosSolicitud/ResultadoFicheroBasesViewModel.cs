/*
 * Shows the outcome of producing a contribution-bases file and turns that XML into an indented
 * plain-text report that opens in the shell's text viewer. The constructor stores the message and
 * XML path, and the given service serves both the base class and the name lookups. AbrirSiltra
 * hands straight off to the inherited EjecutarSiltraApp. VisualizarContenido reads the common
 * preferences, calls LeeXML to render FilePath, writes the text into the report folder and opens
 * it. LeeXML walks Bases, Liquidacion, LiquidacionMes, Trabajador and Tramo elements in document
 * order, and resolves company and worker names through FicheroBasesService with caches that last
 * only for that call.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.FicherosSolicitud
{
    /// <summary>
    /// Result screen for a generated contribution-bases file: shows the message it was built with,
    /// can launch SILTRA, and writes a readable text summary of the XML at FilePath.
    /// </summary>
    public class ResultadoFicheroBasesViewModel : FicheroSiltraViewModel
    {
        #region Variables

        /// <summary>
        /// Backing field for the lazy PreferenciaService getter; it stays null until the property
        /// is first read.
        /// </summary>
        private IPreferenciaService preferenciaService;

        #endregion

        #region Constructores
        /// <summary>
        /// Nothing is validated here: a null or wrong filePath only fails later, when LeeXML calls
        /// XmlDocument.Load.
        /// </summary>
        public ResultadoFicheroBasesViewModel(IFicheroBasesService service, string mensaje, string filePath, int? autorizadoSistemaRedId)
            : base(service, autorizadoSistemaRedId)
        {
            DisplayName = Ralrolio.Evolution.Presentation.Resources.Labels.Resultado;
            // LeeXML calls GetNombreEmpresaByCCC and GetNombreDePersonaPorNAF through this
            // property, not through the base class.
            FicheroBasesService = service;
            Mensaje = mensaje;
            FilePath = filePath;
        }
        #endregion

        #region Propiedades

        /// <summary>
        /// The setter is public, so the service can be swapped after construction; LeeXML uses
        /// whatever instance is set when it runs.
        /// </summary>
        public IFicheroBasesService FicheroBasesService { get; set; }

        /// <summary>
        /// Resolved from the container on first access and cached, so later reads reuse the same
        /// instance.
        /// </summary>
        public IPreferenciaService PreferenciaService
        {
            get
            {
                if (preferenciaService == null)
                {
                    // Uses the static container rather than the constructor, so the container must
                    // already be configured when VisualizarContenido first runs.
                    preferenciaService = ContainerBootstrapper.Container.Resolve<IPreferenciaService>();
                }
                return preferenciaService;
            }
        }

        public string Mensaje { get; set; }
        public string FilePath { get; set; }
        #endregion

        #region Métodos
        public void AbrirSiltra()
        {
            // No state of this view model is passed along; what launching involves is up to the
            // inherited method.
            EjecutarSiltraApp();
        }

        public void VisualizarContenido()
        {
            // May return null or preferences without RutaInformes; both fall through to the
            // DirectoryNotFoundException branch below.
            PreferenciaDto prefDto = PreferenciaService.GetPreferenciasComun();
            // Requires common preferences with a report folder that already exists; otherwise this
            // throws DirectoryNotFoundException and the caller must handle it.
            if (prefDto != null && !string.IsNullOrEmpty(prefDto.RutaInformes) && Directory.Exists(prefDto.RutaInformes))
            {
                //Genero txt con el contenido mostrado
                string filePathVisualizar = FileHelper.GenerarFileName(prefDto.RutaInformes,
                                                                    DateTime.Now.ToString("yyyyddMMmmss"), "txt");
                // The whole report is built in memory first, so if LeeXML throws on a missing
                // element, no text file is written and nothing is opened.
                string xmlContent = LeeXML();
                // Writing finishes before Process.Start, so the viewer always opens a complete
                // file. The name stamp uses year, day, month, minute and second but no hour, so
                // runs in different hours at the same minute and second yield the same stamp.
                FileHelper.WriteAllLines(filePathVisualizar, xmlContent);
                // Opens the text file with whatever program the shell associates with .txt.
                Process.Start(filePathVisualizar);
            }
            else
                throw new DirectoryNotFoundException(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.ErrorRutaInformes);
        }

        /// <summary>
        /// Every field is read as Item(0).FirstChild.InnerText, so a missing or empty element
        /// throws NullReferenceException. The XML must carry all the elements read here.
        /// </summary>
        public string LeeXML()
        {
            // Names are cached per call, so each CCC and each NAF hits the service only once
            // however often it repeats in the file.
            Dictionary<string, string> empresas = new Dictionary<string, string>();
            // Keyed by NAF; values are the names returned by GetNombreDePersonaPorNAF.
            Dictionary<string, string> trabajadores = new Dictionary<string, string>();

            // Indentation unit. Liquidation lines use one unit (2 spaces), liquidation periods
            // two, workers three, tramo dates four and every data line five (10 spaces).
            string espacio = "  ";
            // The report is built by string concatenation, starting with the XML path exactly as
            // stored in FilePath.
            string result = "Nombre del fichero XML: " + FilePath + Environment.NewLine;

            XmlDocument xmlFile = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xmlFile.XmlResolver = null;
            // Load throws for a missing file or malformed XML, and the exception goes out through
            // VisualizarContenido to its caller.
            xmlFile.Load(FilePath);

            // GetElementsByTagName matches descendants at any depth, not just children. Item(0)
            // therefore takes the first match in document order, including matches nested inside
            // sub-elements.
            foreach (XmlElement bases in xmlFile.GetElementsByTagName("Bases"))
            {
                // One Autorizado and one ReferenciaExterna header is written per Bases element, so
                // a file with several Bases gets several headers.
                result += "Autorizado: " + bases.GetElementsByTagName("Autorizado").Item(0).FirstChild.InnerText + Environment.NewLine;
                result += "Referencia Externa: " + bases.GetElementsByTagName("ReferenciaExterna").Item(0).FirstChild.InnerText + Environment.NewLine;

                // Per Liquidacion the output order is fixed: CCC lines, period, type, out-of-time
                // rectifications, control dates, liquidation data, then the monthly blocks.
                foreach (XmlElement liquidacion in bases.GetElementsByTagName("Liquidacion"))
                {
                    // CCC lines have no indentation, so each company starts flush left above its
                    // liquidation details.
                    foreach (XmlElement ccc in liquidacion.GetElementsByTagName("Ccc"))
                    {
                        // Example: Regimen "0111", Provincia "28", Numero "1234567" gives the
                        // lookup key "281234567" and the cache key and display "0111281234567".
                        // The same company under two regimes is looked up twice.
                        string cccSinRegimen = ccc.GetElementsByTagName("Provincia").Item(0).FirstChild.InnerText + ccc.GetElementsByTagName("Numero").Item(0).FirstChild.InnerText;
                        string cccConRegimen = ccc.GetElementsByTagName("Regimen").Item(0).FirstChild.InnerText + cccSinRegimen;
                        string nombreEmpresa = string.Empty;
                        if (empresas.ContainsKey(cccConRegimen))
                        {
                            nombreEmpresa = empresas[cccConRegimen];
                        }
                        else
                        {
                            // The service gets the CCC without the regime, but the result is
                            // cached under the key with the regime.
                            nombreEmpresa = FicheroBasesService.GetNombreEmpresaByCCC(cccSinRegimen);
                            // Add cannot hit a duplicate key here, since this branch runs only
                            // when ContainsKey was false.
                            empresas.Add(cccConRegimen, nombreEmpresa);
                        }
                        result += "Empresa " + nombreEmpresa + ", CCC: " + cccConRegimen + Environment.NewLine;
                    }

                    // "Desde" text does not end the line; the following "hasta" completes it.
                    // Without a PeriodoHasta, the next text joins this line.
                    foreach (XmlElement periodoLiq in liquidacion.GetElementsByTagName("PeriodoDesde"))
                    {
                        // Mes and Anho are copied as text, with no parsing or zero padding.
                        result += espacio + "Desde " + periodoLiq.GetElementsByTagName("Mes").Item(0).FirstChild.InnerText + "/" +
                            periodoLiq.GetElementsByTagName("Anho").Item(0).FirstChild.InnerText;
                    }
                    foreach (XmlElement periodoLiq in liquidacion.GetElementsByTagName("PeriodoHasta"))
                    {
                        result += " hasta " + periodoLiq.GetElementsByTagName("Mes").Item(0).FirstChild.InnerText + "/" +
                          periodoLiq.GetElementsByTagName("Anho").Item(0).FirstChild.InnerText + Environment.NewLine;
                    }
                    // Tipo is required for every Liquidacion; without it, the whole report fails.
                    result += espacio + "Tipo de liquidación: " + liquidacion.GetElementsByTagName("Tipo").Item(0).FirstChild.InnerText + Environment.NewLine;
                    XmlNodeList rectificacionesFuera = liquidacion.GetElementsByTagName("RectificacionFueraPlazo");
                    if (rectificacionesFuera != null && rectificacionesFuera.Count > 0)
                    {
                        foreach (XmlElement rff in rectificacionesFuera)
                        {
                            // Each RectificacionFueraPlazo must carry both NumeroLiquidacion and
                            // MotivoRectificacion, or the report throws.
                            result += espacio + "Rectificación Fuera Plazo, Núm Liquidación: " + rff.GetElementsByTagName("NumeroLiquidacion").Item(0).FirstChild.InnerText +
                                " Motivo: " + rff.GetElementsByTagName("MotivoRectificacion").Item(0).FirstChild.InnerText + Environment.NewLine;
                        }
                    }
                    XmlNodeList fechasControl = liquidacion.GetElementsByTagName("FechaControl");
                    if (fechasControl != null && fechasControl.Count > 0)
                    {
                        foreach (XmlElement fc in fechasControl)
                        {
                            // Control dates print at the same depth as the liquidation period, one
                            // line per FechaControl.
                            result += espacio + "Fecha Control " + fc.GetElementsByTagName("Mes").Item(0).FirstChild.InnerText + "/" +
                            fc.GetElementsByTagName("Anho").Item(0).FirstChild.InnerText + Environment.NewLine;
                        }
                    }
                    XmlNodeList datosLiquidacionList = liquidacion.GetElementsByTagName("DatosLiquidacion");
                    // GetElementsByTagName returns an empty list rather than null, so an absent
                    // DatosLiquidacion just skips the loop.
                    if (datosLiquidacionList != null)
                    {
                        foreach (XmlElement datosLiquidacion in datosLiquidacionList)
                        {
                            XmlNodeList datos = datosLiquidacion.GetElementsByTagName("Dato");
                            // Each Dato needs Valor, TipoDato and Codigo; any one missing throws.
                            foreach (XmlElement dato in datos)
                            {
                                string valorDB = dato.GetElementsByTagName("Valor").Item(0).FirstChild.InnerText;
                                decimal valor;
                                // A value is divided by 100 only when it parses as a decimal and
                                // TipoDato is neither "H" nor "I". Example: TipoDato "B", Valor
                                // "123456" prints 1234.56, with the current culture's decimal
                                // separator; TipoDato "H", Valor "150" prints 150; a non-numeric
                                // Valor prints as is. Parsing also follows the current culture.
                                result += espacio + espacio + espacio + espacio + espacio + string.Format("Dato de tipo {0} con código {1}: {2}",
                                dato.GetElementsByTagName("TipoDato").Item(0).FirstChild.InnerText,
                                dato.GetElementsByTagName("Codigo").Item(0).FirstChild.InnerText,
                                decimal.TryParse(valorDB, out valor) && dato.GetElementsByTagName("TipoDato").Item(0).FirstChild.InnerText != "H" &&
                                dato.GetElementsByTagName("TipoDato").Item(0).FirstChild.InnerText != "I" ?
                                (decimal.Parse(valorDB) / 100).ToString() : valorDB) + Environment.NewLine;
                            }
                        }
                    }
                    // For each month, all liquidation periods are written first, then all workers.
                    foreach (XmlElement liquidacionMes in liquidacion.GetElementsByTagName("LiquidacionMes"))
                    {
                        foreach (XmlElement mesLiquidativo in liquidacionMes.GetElementsByTagName("MesLiquidativo"))
                        {
                            // Printed two units deep, between the liquidation lines and the
                            // workers.
                            result += espacio + espacio + "Periodo liquidativo " + mesLiquidativo.GetElementsByTagName("Mes").Item(0).FirstChild.InnerText + "/" +
                             mesLiquidativo.GetElementsByTagName("Anho").Item(0).FirstChild.InnerText + Environment.NewLine;
                        }
                        foreach (XmlElement trabs in liquidacionMes.GetElementsByTagName("Trabajadores"))
                        {
                            foreach (XmlElement trab in trabs.GetElementsByTagName("Trabajador"))
                            {
                                // The NAF text is both the cache key and the argument of the name
                                // lookup, so equal NAFs with different whitespace count as
                                // different workers.
                                string naf = trab.GetElementsByTagName("Naf").Item(0).FirstChild.InnerText;
                                string nombreTrabajador = string.Empty;
                                if (trabajadores.ContainsKey(naf))
                                {
                                    nombreTrabajador = trabajadores[naf];
                                }
                                else
                                {
                                    // Queried once per distinct NAF within one LeeXML call; the
                                    // cache is discarded when the method returns.
                                    nombreTrabajador = FicheroBasesService.GetNombreDePersonaPorNAF(naf);
                                    trabajadores.Add(naf, nombreTrabajador);
                                }
                                // The worker line ends the line itself, so its tramo lines always
                                // start on a fresh line.
                                result += espacio + espacio + espacio + "Trabajador " + nombreTrabajador + ",  NAF: " + naf + Environment.NewLine;

                                // Each tramo prints "from" and "to" dates on one line, followed by
                                // its data lines, using the same /100 rule as the liquidation
                                // data.
                                foreach (XmlElement tramosList in trab.GetElementsByTagName("Tramos"))
                                {
                                    foreach (XmlElement tramo in tramosList.GetElementsByTagName("Tramo"))
                                    {
                                        foreach (XmlElement fechaDesde in tramo.GetElementsByTagName("FechaDesde"))
                                        {
                                            // Dates print as Dia/Mes/Anho text without a line
                                            // break; the matching FechaHasta closes the line.
                                            result += espacio + espacio + espacio + espacio + "Tramo del " + fechaDesde.GetElementsByTagName("Dia").Item(0).FirstChild.InnerText + "/" +
                                            fechaDesde.GetElementsByTagName("Mes").Item(0).FirstChild.InnerText + "/" +
                             fechaDesde.GetElementsByTagName("Anho").Item(0).FirstChild.InnerText;
                                        }
                                        foreach (XmlElement fechaHasta in tramo.GetElementsByTagName("FechaHasta"))
                                        {
                                            // A tramo without FechaHasta leaves its "Tramo del"
                                            // text open, and the first data line joins it.
                                            result += " al " + fechaHasta.GetElementsByTagName("Dia").Item(0).FirstChild.InnerText + "/" +
                                            fechaHasta.GetElementsByTagName("Mes").Item(0).FirstChild.InnerText + "/" +
                             fechaHasta.GetElementsByTagName("Anho").Item(0).FirstChild.InnerText + Environment.NewLine;
                                        }
                                        foreach (XmlElement datosTramoList in tramo.GetElementsByTagName("DatosTramo"))
                                        {
                                            foreach (XmlElement datoTramo in datosTramoList.GetElementsByTagName("Dato"))
                                            {
                                                // Tramo data follow the same required-element and
                                                // /100 rules as the liquidation data above.
                                                string valorDB = datoTramo.GetElementsByTagName("Valor").Item(0).FirstChild.InnerText;
                                                decimal valor2;
                                                result += espacio + espacio + espacio + espacio + espacio + string.Format("Dato de tipo {0} con código {1}: {2}",
                                             datoTramo.GetElementsByTagName("TipoDato").Item(0).FirstChild.InnerText,
                                             datoTramo.GetElementsByTagName("Codigo").Item(0).FirstChild.InnerText,
                                             decimal.TryParse(valorDB, out valor2) && datoTramo.GetElementsByTagName("TipoDato").Item(0).FirstChild.InnerText != "H" &&
                                    datoTramo.GetElementsByTagName("TipoDato").Item(0).FirstChild.InnerText != "I" ?
                                             (decimal.Parse(valorDB) / 100).ToString() : valorDB) + Environment.NewLine;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every written line ends with a newline. With no Bases elements, the result holds
            // only the file-name line.
            return result;
        }
        #endregion

        /// <summary>
        /// This screen has no list to refresh.
        /// </summary>
        protected override void ActualizarLista()
        {
        }
    }
}
