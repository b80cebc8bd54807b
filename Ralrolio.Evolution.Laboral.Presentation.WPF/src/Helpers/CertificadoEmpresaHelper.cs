/*
 * Produces files for ERE (collective employment procedure) filings and company certificates. It
 * validates an ERE XML file against a schema stored as a translated resource. It serializes
 * service-built ERE and per-worker activity-period objects to XML files. It also fills Excel
 * request templates, one workbook per contribution account code (CCC). The injected certificate
 * service supplies all data, coefficients and lookups, and this class writes them out. For the
 * Excel output, one certificate is gathered per worker, the certificates are grouped by CCC, a
 * template is chosen by certificate type and period, and each group's workbook goes to a
 * cell-filling method.
 */
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        /// <summary>
        /// Both services are set once by the constructor and used by every method that builds or
        /// looks up data.
        /// </summary>
        private ICertificadoEmpresaService CertificadoEmpresaService { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }

        public CertificadoEmpresaHelper(ICertificadoEmpresaService certificadoEmpresaService, ITrabajadorService trabajadorService)
        {
            CertificadoEmpresaService = certificadoEmpresaService;
            TrabajadorService = trabajadorService;
        }

        /// <summary>
        /// Returns the message of the first schema violation, or an empty string when the document
        /// is valid; load errors such as a missing file or malformed XML are not caught and
        /// propagate to the caller.
        /// </summary>
        public string ValidarProcedimientoEREXml(string ficheroXML)
        {
            var xsd = ResourceProviderFactory.TranslateLabel("ProcedimientoEREXSD");

            var xDocument = XDocument.Load(ficheroXML);

            var xmlSchemas = new XmlSchemaSet();
            // A null target namespace makes the schema set use the targetNamespace declared inside
            // the XSD itself.
            xmlSchemas.Add(default(string), XmlReader.Create(new StringReader(xsd)));

            try
            {
                // With a null event handler, Validate throws on the first error instead of
                // collecting them, so only one message is ever returned.
                xDocument.Validate(xmlSchemas, null);
            }
            catch (XmlSchemaValidationException exception)
            {
                return exception.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Overwrites the file at ruta with the ERE_TYPE object the service builds from the DTO,
        /// encoded as ISO-8859-1.
        /// </summary>
        public void GenerarProcedimientoEREXml(ProcedimientoEREDto procedimientoERE, string ruta)
        {
            string path = ruta;
            XmlSerializer xmlializer = new XmlSerializer(typeof(ERE_TYPE));

            StreamWriter file = new StreamWriter(path, false, Encoding.GetEncoding( "ISO-8859-1" ));
            var xml = CertificadoEmpresaService.GetERE_TYPE(procedimientoERE);
            xmlializer.Serialize(file, xml);
            file.Close();
        }

        /// <summary>
        /// Writes one XML file per dictionary entry returned by the service and returns one result
        /// line per written file, in the service's enumeration order; an empty dictionary writes
        /// nothing and returns an empty list.
        /// </summary>
        public IList<LineaResultadoCalculoDto> GenerarPeriodosActividadFijosDiscontinuos_ERE(string path, EmpresaListDto empresa, IList<TrabajadorListadoCalendarioDto> trabajadoresSelected, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE)
        {
            var procedimientoPeriodosActividad = CertificadoEmpresaService.GetPeriodosActividadFijosDiscontinuos_ERE(empresa, trabajadoresSelected, periodo, tipoActividad, numeroERE);

            var lineas = new List<LineaResultadoCalculoDto>();

            // Ensures the folder ends with a separator before plain string concatenation, e.g.
            // "C:\out" becomes "C:\out\".
            if (!path.EndsWith("\\"))
            {
                path = path + "\\";
            }

            if (procedimientoPeriodosActividad.Count > 0)
            {
                foreach (var entry in procedimientoPeriodosActividad)
                {
                    // Example: key "123" at 14:05:09 on 2 March 2021 gives
                    // "C:\out\PerActTrabERE_123_02032021020509.xml"; hh is the 12-hour clock.
                    string fileName = string.Format("{0}{1}_{2}_{3}{4}",
                        path, "PerActTrabERE", entry.Key, DateTime.Now.ToString("ddMMyyyyhhmmss"), ".xml");

                    //Generamos un archivo xml por trabajador
                    XmlSerializer xmlializer = new XmlSerializer(typeof(COMUNICACION_UNICATYPE));

                    // Unlike the ERE file above, this writer uses the StreamWriter default
                    // encoding (UTF-8) and overwrites any existing file.
                    StreamWriter file = new StreamWriter(fileName);
                    xmlializer.Serialize(file, entry.Value);

                    file.Close();

                    // The line records the company tax id, the entry key, the written path and the
                    // serialized object itself, so callers can show or reuse the result without
                    // rereading the file.
                    lineas.Add(new LineaResultadoCalculoDto()
                    {
                        Columna01 = entry.Value.Datos_Empresa.CIF_NIF,
                        Columna02 = entry.Key,
                        Columna03 = fileName,
                        ObjetoExtra = entry.Value
                    });
                }
            }

            return lineas;
        }

        /// <summary>
        /// Builds a certificate for every worker, groups them by company CCC and writes one filled
        /// Excel workbook per group into ruta.
        /// </summary>
        public void ImprimirExcelCovid(List<TrabajadorListadoDto> trabajadores, List<CentroListadoDto> centros, CausasERETemporalEnum causaERE, string numeroERE, AmbitoGeograficoEREEnum ambitoGeografico, TipoMedidaEREEnum tipoMedida, DateTime? fechaInicialSuspension, DateTime? fechaFinalSuspension, IList<EmpresaLaboralListadoDto> empresas, string ruta, DateTime periodo, TipoModeloCertificadoEmpresaEnum? tipoCertificado)
        {
            IList<CertificadoEmpresaDto> data = new List<CertificadoEmpresaDto>();

            foreach (var trabajador in trabajadores)
            {
                var cert = new CertificadoEmpresaDto();
                // The 180-day span and period are set on the DTO before the service call because
                // the service receives this object and fills the rest of it.
                cert.Dias = 180;
                cert.PeridoViewModel = periodo;

                cert = CertificadoEmpresaService.GetDatosCertificadoEmpresa(trabajador.IdEmpresa, trabajador.IdCentro, trabajador.Id, trabajador.IdFichaReferida, cert, true, TipoModeloCertificadoEmpresaEnum.ERTECovid);
                // Forces the base calculation mode after the service call, overriding whatever the
                // service set.
                cert.CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.UltimoAnoPercibidoAntesSuspension;
                // Fixed-discontinuous with an end date takes bases from 180 days before that end
                // date up to it. Otherwise, a start date takes bases from 181 days before it to
                // the day before it. Example: start 1 April 2020 gives suspension 31 March 2020
                // (end of day) and bases from 3 October 2019 to 31 March 2020. With neither date,
                // the service's bases stay.
                if (tipoCertificado.HasValue && tipoCertificado == TipoModeloCertificadoEmpresaEnum.FijosDiscontinuosDesempleo && fechaFinalSuspension != null)
                {
                    cert.Trabajador.FechaSuspension = fechaFinalSuspension.Value.EndOfDay();
                    cert.Trabajador.LineasBaseCotizacion = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(CertificadoEmpresaService.GetBasesCotizadas(trabajador.Id, trabajador.IdFichaReferida, cert, true, fechaFinalSuspension.Value.AddDays(-180), fechaFinalSuspension.Value));
                }
                else if (fechaInicialSuspension != null)
                {
                    cert.Trabajador.FechaSuspension = fechaInicialSuspension.Value.AddDays(-1).EndOfDay();
                    cert.Trabajador.LineasBaseCotizacion = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(CertificadoEmpresaService.GetBasesCotizadas(trabajador.Id, trabajador.IdFichaReferida, cert, true, fechaInicialSuspension.Value.AddDays(-181), fechaInicialSuspension.Value.AddDays(-1), null));
                }

                data.Add(cert);
            }

            // Each distinct CCC becomes one workbook; certificates keep their worker order within
            // a group.
            var empresasPeriodos = data.GroupBy(x => x.Empresa.CCC).ToDictionary(x => x.Key, x => x.ToList());

            string original;
            // Template choice: the fixed-discontinuous type wins first, then periods on or after 1
            // October 2020 use the newer COVID template, and earlier periods use the older one.
            if (tipoCertificado.HasValue && tipoCertificado == TipoModeloCertificadoEmpresaEnum.FijosDiscontinuosDesempleo)
            {
                original = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla SOLICITUD-COLECTIVA-FIJDIS-19v-2.xlsx");
            }
            else if (periodo >= new DateTime(2020, 10, 1))
            {
                original = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla_SOLICITUD_COLECTIVA_ERTE-COVID-19 v-27.xlsx");
            }
            else
            {
                original = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla-ERES- COVID-19-v19 Env.xlsx");
            }

            foreach (var empresaPeriodo in empresasPeriodos)
            {
                var periodoSeleccionado = empresaPeriodo.Value.FirstOrDefault();
                if (empresaPeriodo.Value != null && empresaPeriodo.Value.Count > 0)
                {
                    // Default name carries company name, CCC and timestamp. The two checks below
                    // overwrite it, so fixed-discontinuous files are always "F" + regime code +
                    // CCC. Those and October-2020-onward names have no timestamp, so a rerun
                    // targets the same path.
                    string fileDestiny = System.IO.Path.Combine(ruta,  "_" + periodoSeleccionado.Empresa.Nombre.Safe() + "_" + empresaPeriodo.Key + "_" + DateTime.Now.ToString("yyyy MM dd HHmmss") + ".xlsx");

                    if (periodo >= new DateTime(2020, 10, 1))
                    {
                        fileDestiny = System.IO.Path.Combine(ruta, (periodoSeleccionado.Empresa.Regimen != null ? periodoSeleccionado.Empresa.Regimen.CodigoSeguridadSocial.Safe() : string.Empty) + periodoSeleccionado.Empresa.CCC.Safe() + ".xlsx");

                    }

                    if (tipoCertificado.HasValue && tipoCertificado == TipoModeloCertificadoEmpresaEnum.FijosDiscontinuosDesempleo)
                    {
                        fileDestiny = System.IO.Path.Combine(ruta, "F" + (periodoSeleccionado.Empresa.Regimen != null ? periodoSeleccionado.Empresa.Regimen.CodigoSeguridadSocial.Safe() : string.Empty) + periodoSeleccionado.Empresa.CCC.Safe() + ".xlsx");
                    }

                    // Every group opens its own copy of the template file, so cell values never
                    // carry over between CCC groups.
                    var workbook = new XLWorkbook(original);

                    var worksheet = workbook.Worksheet("Plantilla");
                    // The range spans the used area, so the fillers' Cell(row, column) positions
                    // are relative to the first used cell, not to A1.
                    var range = worksheet.Range(worksheet.FirstRowUsed().RowNumber(), worksheet.FirstColumnUsed().ColumnNumber(), worksheet.LastRowUsed().RowNumber(), worksheet.LastColumnUsed().ColumnNumber());

                    // The centre of the group's first worker drives the regime-code and
                    // representative lookups for the whole workbook.
                    var idCentro = trabajadores.Where(x => x.Id == periodoSeleccionado.Trabajador.Id).FirstOrDefault().IdCentro;

                    if (tipoCertificado.HasValue && tipoCertificado == TipoModeloCertificadoEmpresaEnum.FijosDiscontinuosDesempleo)
                    {
                        RellenarCeldasExcelCovidFijosDiscontinuos(causaERE, numeroERE, ambitoGeografico, empresaPeriodo, periodoSeleccionado, fileDestiny, workbook, range, idCentro, trabajadores, tipoMedida, periodo, fechaInicialSuspension, fechaFinalSuspension);
                    }
                    else
                    {
                        RellenarCeldasExcelCovid(causaERE, numeroERE, ambitoGeografico, empresaPeriodo, periodoSeleccionado, fileDestiny, workbook, range, idCentro, trabajadores, tipoMedida, periodo, fechaInicialSuspension, fechaFinalSuspension);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the header cells, then one row per certificate starting at range row 16, and saves
        /// the workbook to fileDestiny.
        /// </summary>
        private void RellenarCeldasExcelCovidFijosDiscontinuos(CausasERETemporalEnum causaERE, string numeroERE, AmbitoGeograficoEREEnum ambitoGeografico, KeyValuePair<string, List<CertificadoEmpresaDto>> dictionaryValue, CertificadoEmpresaDto c, string fileDestiny, XLWorkbook original, IXLRange xlRange, int idCentro, List<TrabajadorListadoDto> trabajadores, TipoMedidaEREEnum tipoMedida, DateTime periodo, DateTime? fechaInicialSuspension, DateTime? fechaFinalSuspension)
        {
            xlRange.Cell(3, 2).Value = c.Empresa.Nombre;
            xlRange.Cell(4, 2).Value = c.Empresa.NifCif;

            xlRange.Cell(6, 2).Value = numeroERE;
            xlRange.Cell(3, 9).Value = causaERE.GetTranslatedValue();
            // Declared worker count is the number of certificates in this CCC group.
            xlRange.Cell(4, 9).Value = dictionaryValue.Value.Count.ToString();

            var cccFechaAlta = CertificadoEmpresaService.GetCCCFechaAlta(c.Trabajador.Id, c.Trabajador.FichaId);
            if (!string.IsNullOrEmpty(cccFechaAlta.Item1))
            {
                xlRange.Cell(5, 9).Value = cccFechaAlta.Item1;
            }

            var codigoRegimen = CertificadoEmpresaService.GetCodigoSeguridadSocial(idCentro);
            if (!string.IsNullOrEmpty(codigoRegimen))
            {
                // The regime code is prefixed to the CCC, e.g. regime "0111" and CCC "28123456789"
                // give "011128123456789".
                xlRange.Cell(5, 2).Value = codigoRegimen + dictionaryValue.Key;
            }
            else
            {
                xlRange.Cell(5, 2).Value = dictionaryValue.Key;
            }

            // Representative name, id, mobile and email are written only when a representative is
            // found; otherwise those cells keep the template's content.
            var representanteEntidad = CertificadoEmpresaService.GetRepresentanteDto(idCentro, null);
            if (representanteEntidad != null)
            {
                xlRange.Cell(8, 2).Value = representanteEntidad.NombreCompleto.Safe();
                xlRange.Cell(9, 2).Value = representanteEntidad.NifCif.Safe();
                xlRange.Cell(10, 2).Value = representanteEntidad.Movil.Safe();
                xlRange.Cell(11, 2).Value = representanteEntidad.Email.Safe();
            }

            int offset = 16;
            foreach (var certificado in dictionaryValue.Value)
            {
                // Certificates are matched back to the listing by file reference, giving the id
                // and name columns.
                var trabajador = trabajadores.Where(x => x.IdFichaReferida == certificado.Trabajador.FichaId).FirstOrDefault();

                xlRange.Cell(offset, 1).Value = trabajador.NifCif; 
                xlRange.Cell(offset, 2).Value = trabajador.Nombre;
                xlRange.Cell(offset, 3).Value = trabajador.Apellido;
                xlRange.Cell(offset, 4).Value = trabajador.SegundoApellido;
                xlRange.Cell(offset, 5).Value = (!string.IsNullOrEmpty(certificado.Trabajador.Movil) ? certificado.Trabajador.Movil : certificado.Trabajador.Telefono);
                // Postal code is padded to five characters. The IBAN is split into its first four
                // characters and the next twenty after accents and dots are removed.
                xlRange.Cell(offset, 6).Value = certificado.Trabajador.CodigoPostal.Safe().SubstringPadLeftSafe(5, '0');
                xlRange.Cell(offset, 7).Value = certificado.Trabajador.IBAN.SubstringSafe(0, 4);
                xlRange.Cell(offset, 8).Value = certificado.Trabajador.IBAN.Safe().RemoveAccents().Replace(".","").SubstringSafe(4, 20);
                // Any measure other than suspension is labelled "REDUC. JORN".
                xlRange.Cell(offset, 9).Value = tipoMedida==TipoMedidaEREEnum.Suspension? tipoMedida.GetTranslatedValue() : "REDUC. JORN";
                xlRange.Cell(offset, 10).Value = fechaFinalSuspension;

                // Column 12 averages the part-time coefficient per counted day. The earliest line
                // counts its Dias backward from its month end; later lines count forward from
                // month start. Every day where the service's Item1 is true adds Item2 and one to
                // the counter. Example: March, Dias 10 spans 22–31 March.
                if (certificado.Trabajador.LineasBaseCotizacion != null)
                {
                    decimal bccMedia = 0;
                    int mesesTrabajados = 0;
                    foreach (var linea in certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion))
                    {
                        if(linea.PeriodoBaseCotizacion != null && linea.Dias != null)
                        {
                            // The earliest line is found by position in a freshly sorted list;
                            // lines with a null period or day count are skipped, and because null
                            // periods sort first, their presence means no line gets the month-end
                            // treatment.
                            if(certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion).ToList().IndexOf(linea) == 0)
                            {
                                var finMesBCC1 = linea.PeriodoBaseCotizacion.Value.EndOfMonth();
                                DateTime fechaInicialBCC1 = finMesBCC1.AddDays((double)(-linea.Dias.Value + 1));
                                foreach (DateTime day in fechaInicialBCC1.EachDay(linea.PeriodoBaseCotizacion.Value.EndOfMonth()))
                                {
                                    var coeficienteHoraTrabajador = CertificadoEmpresaService.GetCoeficienteTiempoParcial(certificado.Trabajador.Id, day);

                                    if (coeficienteHoraTrabajador.Item1)
                                    {                                                                                                                                
                                        bccMedia += coeficienteHoraTrabajador.Item2;  
                                        mesesTrabajados++;
                                    }
                                }                                                                                
                            }
                            else // Resto de registros
                            {
                                DateTime fechaInicialbc2 = linea.PeriodoBaseCotizacion.Value.StartOfMonth();
                                DateTime fechaFinalBC2 = linea.PeriodoBaseCotizacion.Value.StartOfMonth().AddDays((double)(linea.Dias.Value) - 1);
                                foreach (DateTime day in fechaInicialbc2.EachDay(fechaFinalBC2))
                                {                                    
                                    var coeficienteHoraTrabajador = CertificadoEmpresaService.GetCoeficienteTiempoParcial(certificado.Trabajador.Id, day);

                                    if (coeficienteHoraTrabajador.Item1)
                                    {                                                                                                                                
                                        bccMedia += coeficienteHoraTrabajador.Item2;                                        
                                        mesesTrabajados++;
                                    }
                                }
                            }
                        }
                    }
                    // The average is divided by 1000 and rounded, e.g. 10 days of 500 give 500 and
                    // then 0.5. When no day counted, PorcentajeTiempoParcial/1000 is used; a zero
                    // or missing value leaves the cell empty.
                    if(mesesTrabajados != 0)
                    {
                        bccMedia = bccMedia / mesesTrabajados;

                        xlRange.Cell(offset, 12).Value = bccMedia != 0 ? (bccMedia / 1000).Redondear() : (decimal?)null;
                    }
                    else
                    {
                        xlRange.Cell(offset, 12).Value = certificado.Trabajador.PorcentajeTiempoParcial.HasValue && certificado.Trabajador.PorcentajeTiempoParcial.Value != 0 ? (certificado.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear() : (decimal?)null;
                    }
                }

                // Column 14 holds total base divided by total days across all lines, e.g. 3000
                // over 60 days gives 50. Null days or bases count as zero, and it stays 0 when
                // there are no lines or no days.
                decimal bccMensual = 0;

                if (certificado.Trabajador.LineasBaseCotizacion != null && certificado.Trabajador.LineasBaseCotizacion.Count > 0)
                {
                    var totalDias = certificado.Trabajador.LineasBaseCotizacion.Sum(x => x.Dias.HasValue ? x.Dias.Value : 0 );
                    var totalBCC = certificado.Trabajador.LineasBaseCotizacion.Sum(x => x.BCC.HasValue ? x.BCC.Value : 0);

                    if (totalDias > 0)
                    {
                        bccMensual = totalBCC / totalDias;
                    }
                }

                xlRange.Cell(offset, 14).Value = bccMensual.Redondear();

                offset++;
            }

            // SaveAs writes to the destination path, so the temporary template file itself is not
            // modified.
            original.SaveAs(fileDestiny);
        }
    }
}
