/*
 * Builds two outputs for one worker's IRPF withholding calculation: a report filled with monthly
 * salaries and calculation figures, and a filled PDF form. GetReportBase turns the twelve monthly
 * salaries of the calculation DTO into rows for the report's data source. It resolves a named
 * report from the container and copies company and worker identity plus the calculated amounts
 * into its parameters. GetPdf stamps the DTO values into the fields of a PDF template, writes them
 * to an intermediate temp file, and copies page 1 of that file into the final file. It then
 * deletes the intermediate and can open the result. The two methods share no state beyond the
 * enum-to-text dictionaries.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Reports;
using DevExpress.XtraReports.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class DatosCalculoIRPFHelper
    {
        /// <summary>
        /// Each get calls GetTranslatedValues again and returns a new dictionary. GetReportBase
        /// indexes these directly, so an enum value missing from the keys throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<SITUACION_FAMILIAR, string> SituacionesFamiliares { get { return EnumExtensions.GetTranslatedValues<SITUACION_FAMILIAR>(false); } }
        public Dictionary<DISCAPACIDAD, string> Discapacidades { get { return EnumExtensions.GetTranslatedValues<DISCAPACIDAD>(false); } }
        public Dictionary<TIPO_CONTRATO, string> TiposContratosLaborales { get { return EnumExtensions.GetTranslatedValues<TIPO_CONTRATO>(false); } }

        /// <summary>
        /// Formats with group separators, at least one integer digit and two decimals, followed by
        /// a euro sign. Separators come from the current culture, e.g. 1234.5 gives "1.234,50 €"
        /// under es-ES.
        /// </summary>
        private string ToEuro(decimal value)
        {
            return value.ToString("###,###,##0.00 €");
        }

        /// <summary>
        /// Returns null when no calculation is selected. Otherwise fichaDto and its DatosIrpf are
        /// dereferenced, so both must be non-null. periodoString must parse as a date under the
        /// current culture.
        /// </summary>
        public ReportBase GetReportBase(int idTrabajador, FichaDto fichaDto, DatosCalculoIRPFDto selectedImporteCalculadoIrpf, string NifEmpresa, string NombreEmpresa, string CodigoEmpresa, string NifTrabajador, string NombreTrabajador, string CodigoTrabajador, string periodoString, string cultureCode = "")
        {
            if (selectedImporteCalculadoIrpf != null)
            {
                List<ObjetoStrSDecimalDto> listaSalarios = new List<ObjetoStrSDecimalDto>();

                // Convert.ToDateTime throws FormatException on an unparsable string. Only the year
                // is used afterwards: for the service query date and to pick the fixed amounts.
                DateTime periodo = Convert.ToDateTime(periodoString);

                var servicio = ContainerBootstrapper.Container.Resolve<INominasService>();
                List<TrabajadorDto> lstTrab = new List<TrabajadorDto>();
                TrabajadorDto trabajador = new TrabajadorDto();
                trabajador.Id = idTrabajador;
                lstTrab.Add(trabajador);

                // The service receives a new DTO carrying only the worker Id. The query date is
                // midnight on December 1 of the year before the period, e.g. period 2023-05-01
                // queries 2022-12-01 00:00. Only the Retribuciones of the result are kept, as the
                // fallback for RETRIBA. The call runs even when a fixed amount for the year
                // exists.
                trabajador = new TrabajadorDto();
                trabajador.Id = idTrabajador;
                var RetribucionesIT = servicio.GetDatosCalculoIRPF(trabajador, new DateTime(periodo.Year - 1, 12, 1).StartOfDay(), false, null, false, false, true).Retribuciones;

                // One row per month, January to December in that order. Campo1 is the translated
                // month label and Campo2 the month's salary after Safe().
                listaSalarios.Add(new ObjetoStrSDecimalDto(){Campo1 = Labels.Enero, Campo2 = selectedImporteCalculadoIrpf.SalarioEnero.Safe()});

                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Febrero, Campo2 = selectedImporteCalculadoIrpf.SalarioFebrero.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Marzo, Campo2 = selectedImporteCalculadoIrpf.SalarioMarzo.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Abril, Campo2 = selectedImporteCalculadoIrpf.SalarioAbril.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Mayo, Campo2 = selectedImporteCalculadoIrpf.SalarioMayo.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Junio, Campo2 = selectedImporteCalculadoIrpf.SalarioJunio.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Julio, Campo2 = selectedImporteCalculadoIrpf.SalarioJulio.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Agosto, Campo2 = selectedImporteCalculadoIrpf.SalarioAgosto.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Septiembre, Campo2 = selectedImporteCalculadoIrpf.SalarioSeptiembre.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Octubre, Campo2 = selectedImporteCalculadoIrpf.SalarioOctubre.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Noviembre, Campo2 = selectedImporteCalculadoIrpf.SalarioNoviembre.Safe() });
                listaSalarios.Add(new ObjetoStrSDecimalDto() { Campo1 = Labels.Diciembre, Campo2 = selectedImporteCalculadoIrpf.SalarioDiciembre.Safe() });

                // The registration is looked up by name. ParameterOverride feeds cultureCode into
                // the constructor parameter of that name, so the default "" still reaches it as a
                // string.
                ReportBase report = ContainerBootstrapper.Container.Resolve<ReportBase>("ResultadoCalculoIRPFReport", new ParameterOverride("cultureCode", cultureCode.Safe()));

                // The twelve-row list is the report's data source, so the report lays out one
                // detail row per month.
                report.DataSource = listaSalarios;

                // Each indexer name must match a parameter defined in the resolved report.
                report.Parameters["NifEmpresa"].Value = NifEmpresa;
                report.Parameters["NombreEmpresa"].Value = NombreEmpresa;
                report.Parameters["CodigoEmpresa"].Value = CodigoEmpresa;
                report.Parameters["NifTrabajador"].Value = NifTrabajador;
                report.Parameters["NombreTrabajador"].Value = NombreTrabajador;
                report.Parameters["CodigoTrabajador"].Value = CodigoTrabajador;

                report.Parameters["Periodo"].Value = periodoString;
                report.Parameters["SITUACION_FAMILIAR"].Value = SituacionesFamiliares[selectedImporteCalculadoIrpf.SITUFAM];

                // Disability text gets " - Movilidad reducida" appended when MOVILPER is true,
                // e.g. "<translated DISCAPER> - Movilidad reducida".
                report.Parameters["DISCAPACIDAD"].Value = Discapacidades[selectedImporteCalculadoIrpf.DISCAPER] + (selectedImporteCalculadoIrpf.MOVILPER ? " - Movilidad reducida" : string.Empty);
                // With no contract type the CONTRATO parameter keeps whatever value the report
                // already holds.
                if (selectedImporteCalculadoIrpf.CONTRATO.HasValue)
                {
                    report.Parameters["CONTRATO"].Value = TiposContratosLaborales[selectedImporteCalculadoIrpf.CONTRATO.Value];
                }
                // A fixed annual gross amount registered for the period's year takes precedence
                // over the service value. When several entries share that year, the first in list
                // order wins.
                if (fichaDto.DatosIrpf.ImportesFijosIrpf.Where(x => x.Ejercicio == periodo.Year).ToList().Count() > 0)
                {
                    report.Parameters["RETRIBA"].Value = fichaDto.DatosIrpf.ImportesFijosIrpf.Where(x => x.Ejercicio == periodo.Year).ToList().FirstOrDefault().RetribucionBrutaAnual;
                }
                else
                {
                    report.Parameters["RETRIBA"].Value = RetribucionesIT;
                }
                report.Parameters["RETRIB"].Value = selectedImporteCalculadoIrpf.RETRIB;
                report.Parameters["IMPORTEANUALRETENCION"].Value = selectedImporteCalculadoIrpf.IMPORTE;
                report.Parameters["IRREGULAR1"].Value = selectedImporteCalculadoIrpf.IRREGULAR1;
                report.Parameters["IRREGULAR2"].Value = selectedImporteCalculadoIrpf.IRREGULAR2;
                report.Parameters["COTIZACIONES"].Value = selectedImporteCalculadoIrpf.COTIZACIONES;
                report.Parameters["OTROS_GASTOS_DEDUCIBLES"].Value = selectedImporteCalculadoIrpf.OTROSGASTOS;
                // Derived gross estimate: RETRIB minus IRREGULAR1, IRREGULAR2, COTIZACIONES and
                // OTROSGASTOS. For example, 30000 - (0 + 0 + 1905 + 2000) = 26095.
                report.Parameters["SalarioBrutoAnualEstimado"].Value = selectedImporteCalculadoIrpf.RETRIB - (selectedImporteCalculadoIrpf.IRREGULAR1 + selectedImporteCalculadoIrpf.IRREGULAR2 + selectedImporteCalculadoIrpf.COTIZACIONES + selectedImporteCalculadoIrpf.OTROSGASTOS);
                report.Parameters["MINPERFAA"].Value = selectedImporteCalculadoIrpf.MINPERFAA;
                report.Parameters["PERCIBIDO"].Value = selectedImporteCalculadoIrpf.PERCIBIDO;
                report.Parameters["RETENIDO"].Value = selectedImporteCalculadoIrpf.RETENIDO;
                report.Parameters["RETRIBAA"].Value = selectedImporteCalculadoIrpf.RETRIBA;
                report.Parameters["BASEA"].Value = selectedImporteCalculadoIrpf.BASEA;
                report.Parameters["RED20"].Value = selectedImporteCalculadoIrpf.RED20;
                report.Parameters["MINPER"].Value = selectedImporteCalculadoIrpf.MINPER;
                // MINFA is the sum of MINDES, MINAS and MINDIS. DISDES on the next lines receives
                // MINDIS alone.
                report.Parameters["MINFA"].Value = selectedImporteCalculadoIrpf.MINDES + selectedImporteCalculadoIrpf.MINAS + selectedImporteCalculadoIrpf.MINDIS;
                report.Parameters["HIJOS"].Value = selectedImporteCalculadoIrpf.HIJOS;
                report.Parameters["DISDES"].Value = selectedImporteCalculadoIrpf.MINDIS;
                report.Parameters["MINAS"].Value = selectedImporteCalculadoIrpf.MINAS;
                report.Parameters["DISAS"].Value = selectedImporteCalculadoIrpf.DISAS;
                report.Parameters["CONYUGE"].Value = selectedImporteCalculadoIrpf.CONYUGE;
                report.Parameters["ANUALIDADES"].Value = selectedImporteCalculadoIrpf.ANUALIDADES;
                report.Parameters["PENSION"].Value = selectedImporteCalculadoIrpf.PENSION;
                report.Parameters["BaseLiquidable"].Value = selectedImporteCalculadoIrpf.BASE;
                // The "%" format specifier multiplies by 100, so GetTIPO is divided by 100 first.
                // For example, 15.25 becomes 0.1525 and then "15.25 %", with separators per
                // culture.
                report.Parameters["TIPO"].Value = (selectedImporteCalculadoIrpf.GetTIPO / 100m).ToString("###,###,##0.00 %");
                // Both CuotaRetencionesCalculada and RETENIDO receive the same RETENIDO value.
                report.Parameters["CuotaRetencionesCalculada"].Value = selectedImporteCalculadoIrpf.RETENIDO;

                // Turning off RequestParameters stops the preview from prompting the user for the
                // values set above.
                report.RequestParameters = false;

                return report;
            }

            return null;
        }

        /// <summary>
        /// Requires non-null trabajador, ficha, ficha.DatosIrpf and datos, since all are
        /// dereferenced. Periodo is written to the form as given. Returns the full path of the
        /// final PDF whether or not it is opened.
        /// </summary>
        public string GetPdf(TrabajadorDto trabajador, FichaDto ficha, DatosCalculoIRPFDto datos, string NifEmpresa, string NombreEmpresa, string CodigoEmpresa, string NifTrabajador, string NombreTrabajador, string CodigoTrabajador, string Periodo, bool abrir = true, string path = "", string cultureCode = null)
        {
            // The template is extracted from the named resource assembly into a temporary file,
            // which PdfReader then opens.
            string Template = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "InformeIRPFCompleto.pdf");
            string Temp     = PdfHelper.GetTempFilePath("Temp_IRPF_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            // An empty path puts the final file in the temp folder; otherwise the name is appended
            // with a backslash. For example, path "C:\Out" gives
            // "C:\Out\IRPF_<timestamp>_<NifCif>.pdf".
            string Final = string.IsNullOrEmpty(path) ? PdfHelper.GetTempFilePath("IRPF_" + DateTime.Now.ToString("ddMMyyyyhhmmss")  + "_" + trabajador.NifCif + ".pdf") : path + "\\" + "IRPF_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + "_" + trabajador.NifCif + ".pdf";

            // This is a static iTextSharp switch, so it affects every PdfReader created afterwards
            // in the process. It lets the stamper modify a template that has owner restrictions.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader Reader = new PdfReader(Template);
            // Amounts are written with two decimals and counts with none, so zero renders as
            // "0.00" and "0". Separators follow the current culture.
            string formatoDecimal = "###,###,###,###,###,###,###,##0.00";
            string formatoEntero = "###,###,###,###,###,###,###,##0";

            var TrabajadorService = ContainerBootstrapper.Resolve<ITrabajadorService>();

            // Disposing the stamper at the end of this block writes and closes the intermediate
            // file. That must happen before the file is reopened for the copy step below.
            using (PdfStamper Stamper = new PdfStamper(Reader, new FileStream(Temp, FileMode.Create)))
            {
                // AcroFields.SetField returns false instead of throwing when no field has the
                // given name. Names must therefore match the template exactly, accents and spacing
                // included.
                AcroFields Form = Stamper.AcroFields;

                Form.SetField("AÑO PRESENTACIÓN", Periodo);
                Form.SetField("FECHA CREACIÓN", DateTime.Now.ToString("dd/MM/yyyy"));
                Form.SetField("BASE PARA CALCULAR EL TIPO DE RETENCIÓN", datos.BASE.ToString(formatoDecimal));
                Form.SetField("MÍNIMO PERSONAL Y FAMILIAR PARA CALCULAR EL TIPO DE RETENCIÓN", datos.MINPERFA.ToString(formatoDecimal));
                Form.SetField("MINORACIÓN POR PAGOS DE PRÉSTAMOS PARA VIVIENDA HABITUAL", datos.MINOPAGO.ToString(formatoDecimal));
                // Unlike the report, the rate goes in as a plain number with no division by 100,
                // e.g. 15.25 is written "15.25".
                Form.SetField("TIPO DE RETENCIÓN APLICABLE", datos.GetTIPO.ToString(formatoDecimal));
                Form.SetField("IMPORTE ANUAL DE LAS RETENCIONES E INGRESOS A CUENTA", datos.IMPORTE.ToString(formatoDecimal));
                Form.SetField("NIF Perceptor", NifTrabajador);
                // Birth year is written as four digits, or left blank when the date of birth is
                // unknown.
                Form.SetField("Año de nacimiento", trabajador.FechaNacimiento.HasValue ? trabajador.FechaNacimiento.Value.Year.ToString("0000") : string.Empty);

                Form.SetField("Tipo de contrato o relación", ficha.DatosIrpf.GetTipoContratoRelacion());
                // The situation is written as the enum's numeric value, not its translated name.
                Form.SetField("Situación familiar", ficha.DatosIrpf.SituacionFamiliar.HasValue ? ((int)ficha.DatosIrpf.SituacionFamiliar).ToString("0") : string.Empty);
                Form.SetField("Movilidad geográfica", ficha.DatosIrpf.MovilidadGeografica ? "SI" : "NO");
                // Becomes "SI" only when a disability value is set and differs from
                // SinDiscapacidad. A null value gives "NO".
                Form.SetField("Discapacidad", ficha.DatosIrpf.Discapacidad.HasValue && ficha.DatosIrpf.Discapacidad != DiscapacidadEnum.SinDiscapacidad ? "SI" : "NO");
                // The labour situation enum name is passed through TranslateLabel before being
                // written.
                Form.SetField("Situación laboral", ficha.DatosIrpf.SituacionLaboral.HasValue ? ficha.DatosIrpf.SituacionLaboral.Value.ToString().TranslateLabel() : string.Empty);
                Form.SetField("Residente en Ceuta o Melilla", ficha.DatosIrpf.ResidenciaHabitualCeutaMelilla ? "SI" : "NO");

                Form.SetField("Retribuciones totales anuales", datos.RETRIB.ToString(formatoDecimal));
                Form.SetField("Rendimientos obtenidos en Ceuta o Melilla", datos.RENCEME ? "SI" : "NO");
                Form.SetField("Reducciones Art 182 LIRPF", datos.IRREGULAR1.ToString(formatoDecimal));
                Form.SetField("Pensión compensatoria al cónyuge", datos.CONYUGE.ToString(formatoDecimal));
                Form.SetField("transitorias 11 y 12 de la LIRPF", datos.IRREGULAR2.ToString(formatoDecimal));
                Form.SetField("Anualidades por alimentos a los hijos", datos.ANUALIDADES.ToString(formatoDecimal));
                Form.SetField("Gastos deducibles", datos.GASTOS.ToString(formatoDecimal));
                Form.SetField("Pagos por préstamos para vivienda habitual", datos.PRESVIV ? "SI" : "NO");
                // Each descendant and ascendant category has a total and a "por entero" count,
                // both written as integers.
                Form.SetField("Menor de 3 total", datos.NUMDES3.ToString(formatoEntero));
                Form.SetField("Menor de 3 por entero", datos.NUMDES3EN.ToString(formatoEntero));
                Form.SetField("Resto total", datos.NUMDES325.ToString(formatoEntero));
                Form.SetField("Resto por entero", datos.NUMDES325EN.ToString(formatoEntero));

                Form.SetField("menores de 75 total", datos.NUMAS65A.ToString(formatoEntero));
                Form.SetField("menores de 75 por entero", datos.NUMAS65AEN.ToString(formatoEntero));
                Form.SetField("mayores de 75 por entero", datos.NUMAS75AEN.ToString(formatoEntero));
                Form.SetField("AMovilidad reducida total", datos.NUMASMOV.ToString(formatoEntero));
                Form.SetField("mayores de 75 total", datos.NUMAS75A.ToString(formatoEntero));


                // Child N is filled only when at least N descendants exist. It reads "Entero" for
                // POR_ENTERO and "Por mitad" for any other value. For example, two descendants
                // fill Hijo 1 and Hijo 2 and leave Hijo 3 blank.
                Form.SetField("Hijo 1", datos.DESCENDIENTES.Count > 0 ? datos.COMHIJO1 == DETALLE_COMPUTO_HIJO.POR_ENTERO ? "Entero" : "Por mitad" : string.Empty);
                Form.SetField("Hijo 2", datos.DESCENDIENTES.Count > 1 ? datos.COMHIJO2 == DETALLE_COMPUTO_HIJO.POR_ENTERO ? "Entero" : "Por mitad" : string.Empty);
                Form.SetField("Hijo 3", datos.DESCENDIENTES.Count > 2 ? datos.COMHIJO3 == DETALLE_COMPUTO_HIJO.POR_ENTERO ? "Entero" : "Por mitad" : string.Empty);
                Form.SetField("A>=33% y <65% total", datos.NUMAS3365.ToString(formatoEntero));
                Form.SetField("4 y sucesivos total", datos.NUMDESMAS3.ToString(formatoEntero));
                Form.SetField("4 y sucesivos por entero", datos.NUMDESMASEN.ToString(formatoEntero));
                Form.SetField("A>=33% y <65% por entero", datos.NUMAS3365EN.ToString(formatoEntero));
                Form.SetField("AMovilidad reducida por entero", datos.NUMASMOVEN.ToString(formatoEntero));
                Form.SetField("A>=65% total", datos.NUMAS65.ToString(formatoEntero));
                Form.SetField("A>=65% por entero", datos.NUMAS65EN.ToString(formatoEntero));
                Form.SetField("D>=33% y <65% total", datos.NUMDES3365.ToString(formatoEntero));
                Form.SetField("D>=33% y <65% por entero", datos.NUMDES3365EN.ToString(formatoEntero));
                Form.SetField("DMovilidad reducida total", datos.NUMDESMOV.ToString(formatoEntero));
                Form.SetField("DMovilidad reducida por entero", datos.NUMDESMOVEN.ToString(formatoEntero));
                Form.SetField("D>=65% total", datos.NUMDES65.ToString(formatoEntero));
                Form.SetField("D>=65% por entero", datos.NUMDES65EN.ToString(formatoEntero));


                // The regularisation fields are written only when REGULARIZACION is true.
                // Otherwise they keep the template's contents.
                if (datos.REGULARIZACION)
                {
                    // Selected causes are joined in ascending order, separated by commas. For
                    // example, CAUSA2 and CAUSA5 give "2, 5"; no cause gives an empty string.
                    string causas = string.Empty;

                    if (datos.CAUSA1) causas += "1";
                    if (datos.CAUSA2) causas += causas.Length == 0 ? "2" : ", 2";
                    if (datos.CAUSA3) causas += causas.Length == 0 ? "3" : ", 3";
                    if (datos.CAUSA4) causas += causas.Length == 0 ? "4" : ", 4";
                    if (datos.CAUSA5) causas += causas.Length == 0 ? "5" : ", 5";
                    if (datos.CAUSA6) causas += causas.Length == 0 ? "6" : ", 6";
                    if (datos.CAUSA7) causas += causas.Length == 0 ? "7" : ", 7";
                    if (datos.CAUSA8) causas += causas.Length == 0 ? "8" : ", 8";
                    if (datos.CAUSA9) causas += causas.Length == 0 ? "9" : ", 9";
                    if (datos.CAUSA10) causas += causas.Length == 0 ? "10" : ", 10";
                    if (datos.CAUSA11) causas += causas.Length == 0 ? "11" : ", 11";

                    Form.SetField("Causas de regularización", causas);
                    Form.SetField("Retribuciones ya satisfechas con anterioridad a la regularización", datos.PERCIBIDO.ToString(formatoDecimal));
                    Form.SetField("Retenciones e ingresos a cuenta ya practicados con anterioridad a la regularización", datos.RETENIDO.ToString(formatoDecimal));
                    Form.SetField("Retribuciones anuales consideradas con anterioridad a la regularización", datos.RETRIBA.ToString(formatoDecimal));
                    Form.SetField("Importe anual de las retenciones e ingresos a cuenta determinado antes de la regularización", datos.IMPORTEA.ToString(formatoDecimal));
                    Form.SetField("Los rendimientos anteriores a la regularización fueron obtenidos en Ceuta o Melilla", datos.RENCEMEA ? "SI" : "NO");
                    Form.SetField("Base para calcular el tipo de retención determinada antes de la regularización", datos.BASEA.ToString(formatoDecimal));
                    Form.SetField("Mínimo personal y familiar determinado antes de la regularización", datos.MINPERFAA.ToString(formatoDecimal));
                    Form.SetField("Tipo de retención aplicado antes de la regularización", datos.TIPOA.ToString(formatoDecimal));
                    Form.SetField("En algún momento antes de la regularización se aplicó minoración por pagos de préstamos para vivienda", datos.MINORADO ? "SI" : "NO");

                    // The previous reduction amount is written only when a reduction was applied
                    // before. The SI/NO flag above is written in both cases.
                    if (datos.MINORADO)
                    {
                        Form.SetField("Importe de la minoración por pagos de préstamos para vivienda determinado antes de la regularización", datos.MINOPAGOA.ToString(formatoDecimal));
                    }
                }

                // With flattening off, the filled fields stay editable in the output instead of
                // becoming static page content.
                Stamper.FormFlattening = false;
            }
            Reader.Close();
            PdfImportedPage page = null;
            // The second pass reopens the stamped intermediate and copies only its first page into
            // the final file, marked as PDF 1.7. Any further template pages do not reach the
            // output.
            PdfReader ReaderFinal = new PdfReader(Temp);
            using (FileStream fs = new FileStream(Final, FileMode.OpenOrCreate))
            using (Document document = new Document())
            using (PdfCopy copy = new PdfCopy(document, fs))
            {
                document.Open();
                page = copy.GetImportedPage(ReaderFinal, 1);
                copy.AddPage(page);
                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                // FreeReader releases the copy's cached data for this reader before the document
                // is closed.
                copy.FreeReader(ReaderFinal);
                document.Close();
            }
            ReaderFinal.Close();

            // Only the intermediate file is removed here. The final file stays in place for the
            // caller to use.
            PdfHelper.DeleteFile(Temp);
            if (abrir)
            {
                // The final path is passed to Process.Start only when abrir is true; the same path
                // is returned in both cases.
                Process.Start(Final);
            }

            return Final;
        }
    }
}
