/*
 * Fills embedded Excel templates and a PDF form for ERTE-related company filings:
 * end-of-suspension and end-of-ERTE lists, a company and worker list for extraordinary measures,
 * and an unemployment benefit request. Each Excel method copies its template to a temp file with
 * PdfHelper.CreateTempFileFromResource, opens it with ClosedXML, writes cells relative to the used
 * range of a named sheet and saves the result into the chosen folder. Per-worker and per-company
 * data comes from CertificadoEmpresaService, so that service must be set on the instance before
 * any method runs.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Helpers;
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        /// <summary>
        /// Both branches build one CertificadoEmpresaDto per worker through
        /// GetDatosCertificadoEmpresa with 180 days and the given period, and both ask for the
        /// BajaOrdinariaEmpresa model whatever value certificado has.
        /// </summary>
        public void ImprimirExcelBajaOrFinCOVID(TipoModeloCertificadoEmpresaEnum certificado, List<TrabajadorListadoDto> trabajadores, List<CentroListadoDto> centros, List<EmpresaLaboralListadoDto> empresas, DateTime periodo, string ruta, string identificacion, string telefono, string correo)
        {
            // Any other certificado value takes the end-of-ERTE branch, which writes a single
            // workbook.
            if (certificado == TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_BajaERTECOVID19)
            {
                IList<CertificadoEmpresaDto> certificados = new List<CertificadoEmpresaDto>();
                foreach (var t in trabajadores)
                {

                    CertificadoEmpresaDto certificadoEmpresaDto = new CertificadoEmpresaDto();
                    certificadoEmpresaDto.Dias = 180;
                    certificadoEmpresaDto.PeridoViewModel = periodo;
                    // The service's return value replaces the local DTO, so the data kept is
                    // whatever the service hands back.
                    certificadoEmpresaDto = CertificadoEmpresaService.GetDatosCertificadoEmpresa(t.IdEmpresa, t.IdCentro, t.Id, t.IdFichaReferida, certificadoEmpresaDto, true, TipoModeloCertificadoEmpresaEnum.BajaOrdinariaEmpresa);
                    certificados.Add(certificadoEmpresaDto);
                }
                // Each ProvinciaCCC group becomes its own file; a company with a null ProvinciaCCC
                // makes ToDictionary throw, because dictionary keys cannot be null.
                foreach (KeyValuePair<string, List<CertificadoEmpresaDto>> item in certificados.GroupBy(x => x.Empresa.ProvinciaCCC).ToDictionary(x => x.Key, x => x.ToList()))
                {
                    // A name made in the same hour for the same identification repeats, so every
                    // province after the first normally reaches the retry loop, since the earlier
                    // file is already saved.
                    string filePath = ("B" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe()).SubstringSafe(0, 19) + ".xlsx";
                    while (File.Exists(Path.Combine(ruta, filePath)))
                    {
                        // Next(0, 9999) yields 0 to 9998; with the identification stripped of
                        // spaces and cut to 8 characters, "B" plus 6 date digits plus 8 plus up to
                        // 4 digits fills the 19 passed to SubstringSafe. The loop runs until no
                        // file with that name exists.
                        string rnd = new System.Random().Next(0, 9999).ToString();
                        filePath = ("B" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe().RemoveEspacios().SubstringSafe(0, 8) + rnd).SubstringSafe(0, 19) + ".xlsx";
                    }
                    // The template is copied afresh for each province, so every file starts from
                    // an unfilled sheet.
                    string path = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla-BAJA-ERTE-COVID-19.xlsx");
                    var output = Path.Combine(ruta, filePath);
                    XLWorkbook wb = new XLWorkbook(path);
                    var ws = wb.Worksheet("Listado de bajas");
                    var firstRow = ws.FirstRowUsed().RowNumber();
                    var firstCol = ws.FirstColumnUsed().ColumnNumber();
                    var lastRow = ws.LastRowUsed().RowNumber();
                    var lastCol = ws.LastColumnUsed().ColumnNumber();
                    // ClosedXML counts range.Cell(row, column) from the range's top-left cell, so
                    // the coordinates below are relative to the first used cell, not to A1.
                    var range = ws.Range(firstRow, firstCol, lastRow, lastCol);
                    // The identification, phone and e-mail passed in go to rows 3 to 5 of the
                    // second column.
                    range.Cell(3, 2).Value = identificacion.Safe();
                    range.Cell(4, 2).Value = telefono.Safe();
                    range.Cell(5, 2).Value = correo.Safe();

                    if (item.Value != null && item.Value.Count > 0)
                    {
                        // Worker rows start at row 9 of the range, one row per certificate in this
                        // province.
                        int index = 9;
                        foreach (CertificadoEmpresaDto data in item.Value)
                        {
                            range.Cell(index, 1).Value = data.Empresa.RegimenMasCCC;
                            range.Cell(index, 2).Value = data.Trabajador.NIF;
                            // A worker with no suspension end date keeps column 3 blank; otherwise
                            // the day after the end is written, so an end on 30 June gives 1 July.
                            if (data.Trabajador.FechaFinSupensionERTE != null)
                                range.Cell(index, 3).Value = data.Trabajador.FechaFinSupensionERTE.Value.AddDays(1);
                            index++;
                        }
                    }
                    wb.SaveAs(output);
                }
            }
            else
            {
                // Same naming as the suspension branch with an "F" prefix; the retry name cuts the
                // identification to 8 characters without removing spaces.
                string filePath = ("F" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe()).SubstringSafe(0, 19) + ".xlsx";
                while (File.Exists(Path.Combine(ruta, filePath)))
                {
                    string rnd = new System.Random().Next(0, 9999).ToString();
                    filePath = ("F" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe().SubstringSafe(0, 8) + rnd).SubstringSafe(0, 19) + ".xlsx";
                }
                string path = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla-FIN-ERTE-COVID-19.xlsx");
                var output = Path.Combine(ruta, filePath);
                XLWorkbook wb = new XLWorkbook(path);
                var ws = wb.Worksheet("Listado de bajas");
                var firstRow = ws.FirstRowUsed().RowNumber();
                var firstCol = ws.FirstColumnUsed().ColumnNumber();
                var lastRow = ws.LastRowUsed().RowNumber();
                var lastCol = ws.LastColumnUsed().ColumnNumber();
                var range = ws.Range(firstRow, firstCol, lastRow, lastCol);
                range.Cell(3, 2).Value = identificacion.Safe();
                range.Cell(4, 2).Value = telefono.Safe();
                range.Cell(5, 2).Value = correo.Safe();
                IList<CertificadoEmpresaDto> certificados = new List<CertificadoEmpresaDto>();
                foreach (var t in trabajadores)
                {
                    var certEmpresaDto = new CertificadoEmpresaDto();
                    certEmpresaDto.Dias = 180;
                    certEmpresaDto.PeridoViewModel = periodo;
                    certEmpresaDto = CertificadoEmpresaService.GetDatosCertificadoEmpresa(t.IdEmpresa, t.IdCentro, t.Id, t.IdFichaReferida, certEmpresaDto, true, TipoModeloCertificadoEmpresaEnum.BajaOrdinariaEmpresa);
                    certificados.Add(certEmpresaDto);
                }
                // Groups by RegimenMasCCC; all groups share one sheet and each group takes at most
                // one row, starting at row 9.
                var q = certificados.GroupBy(x => x.Empresa.RegimenMasCCC).ToDictionary(x => x.Key, x => x.ToList());
                var index = 9;
                foreach (KeyValuePair<string, List<CertificadoEmpresaDto>> item in q)
                {
                    if (item.Value != null && item.Value.Count > 0)
                    {
                        // A group is written only when every worker has an end date on the same
                        // calendar day as the first one; missing or mixed dates leave the group
                        // out. Three workers ending 30 June give a row with the CCC, "3" and 1
                        // July.
                        var arrFechas = item.Value.Select(x => x.Trabajador.FechaFinSupensionERTE).ToList();
                        var anterior = arrFechas.FirstOrDefault();
                        if (anterior != null)
                        {
                            // The null check runs first, and && stops there, so the second All
                            // never reads Value from a null date.
                            if (arrFechas.All(x => x != null) && arrFechas.All(x => x.Value.Year == anterior.Value.Year && x.Value.Month == anterior.Value.Month && x.Value.Day == anterior.Value.Day))
                            {
                                range.Cell(index, 1).Value = item.Key.Safe();
                                range.Cell(index, 2).Value = item.Value.Count.ToString();
                                range.Cell(index, 3).Value = anterior.Value.AddDays(1);
                                index++;

                            }
                        }
                    }
                }
                wb.SaveAs(output);
            }

            // Shown once, after every file has been saved.
            DisplayMessagesHelper.ShowMessageBox("", "Se han generado los archivos en : " + ruta);
        }

        /// <summary>
        /// Fills both sheets of the extraordinary-measures template for the first company in
        /// empresas and writes one row per worker, then offers to open the submission page.
        /// </summary>
        public void GenerarExcelTrabajadoresERTEMedidasExtraordinarias(List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas, DateTime PeriodoInicial, DateTime? PeriodoInicioSuspension, AmbitoGeograficoEREEnum SelectedAmbitoGeografico, AutoridadLaboral SelectedAutoridadLaboral, string NumeroERE, TipoERTE SelectedTipoERTE, string ruta, ProvinciaDto provincia)
        {
            string path = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla ListadoTrabajadoresERTEPrevioMEdidasExtraordinarias.xlsx");
            EmpresaLaboralListadoDto empresa = empresas.FirstOrDefault();
            // The name joins an underscore, the company's ToString() and ddMMyyyyhhmmss, where hh
            // is the 12-hour clock. An empty empresas list leaves empresa null, and this line
            // throws.
            var output = Path.Combine(ruta, "_" + empresa.ToString() + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".xlsx");
            XLWorkbook wb = new XLWorkbook(path);
            var ws = wb.Worksheet("Datos de personas trabajadoras");
            var wsEmpresa = wb.Worksheet("Datos de la empresa");
            // Both ranges span each sheet's used cells, so the fill helpers' row and column
            // numbers are relative to the first used cell.
            var xlRangeTrabajadores = ws.Range(ws.FirstRowUsed().RowNumber(), ws.FirstColumnUsed().ColumnNumber(), ws.LastRowUsed().RowNumber(), ws.LastColumnUsed().ColumnNumber());
            var xlRangeEmpresa = wsEmpresa.Range(wsEmpresa.FirstRowUsed().RowNumber(), wsEmpresa.FirstColumnUsed().ColumnNumber(), wsEmpresa.LastRowUsed().RowNumber(), wsEmpresa.LastColumnUsed().ColumnNumber());
            // The centre with code "0" supplies the id for the representative lookup; without one,
            // representante stays null and the company sheet gets blank representative cells.
            int? idFichaReferidaEmpresa = empresa.Centros.Any(x => x.CodigoCentro == "0") ? empresa.Centros.FirstOrDefault(x => x.CodigoCentro == "0").Id : (int?)null;
            RepresentanteDto representante = null;
            if (idFichaReferidaEmpresa != null)
            {
                representante = CertificadoEmpresaService.GetRepresentanteDto(idFichaReferidaEmpresa.Value, PeriodoInicial);
            }
            DomicilioDto domicilio = CertificadoEmpresaService.GetDomicilioFiscalDto(empresa.Id);
            RellenarHojaEmpresa(xlRangeEmpresa, empresa, domicilio.Email, representante);
            // Each call finds its own row from the worker's position in the list, so the loop
            // order does not change the layout.
            foreach (TrabajadorListadoDto t in trabajadores)
            {
                RellenarHojaTrabajadores(trabajadores, xlRangeTrabajadores, t, PeriodoInicial, SelectedTipoERTE, NumeroERE, SelectedAutoridadLaboral, provincia);
            }
            wb.SaveAs(output);

            DisplayMessagesHelper.ShowMessageBox("", "Se han generado el archivo " + output);
            // Only a confirmed answer passes the procedure's page address to Process.Start.
            var opcion = DisplayMessagesHelper.ShowConfirmationBox("", "¿Desea abrir la página para presentarlo?");
            if (opcion)
            {
                Process.Start("https://expinterweb.mites.gob.es/ley11/inicio/elegirTramite.action?tramiteSel=1&procedimientoSel=342&proc=1");
            }

        }

        /// <summary>
        /// Writes the company name, tax id, the CCC of centre "0" (empty when there is none),
        /// e-mail and the representative's name and tax id into rows 2 to 7 of the range's second
        /// column.
        /// </summary>
        private void RellenarHojaEmpresa(IXLRange xlRangeEmpresa, EmpresaLaboralListadoDto empresa, string email, RepresentanteDto representante)
        {
            xlRangeEmpresa.Cell(2, 2).Value = empresa.NombreEmpresa;
            xlRangeEmpresa.Cell(3, 2).Value = empresa.NifCif;
            xlRangeEmpresa.Cell(4, 2).Value = empresa.Centros.Any(x => x.CodigoCentro == "0") ? empresa.Centros.FirstOrDefault(x => x.CodigoCentro == "0").CodigoCuentaCotizacion : String.Empty;
            xlRangeEmpresa.Cell(5, 2).Value = email.Safe();
            xlRangeEmpresa.Cell(6, 2).Value = representante != null ? representante.NombreCompleto : string.Empty;
            xlRangeEmpresa.Cell(7, 2).Value = representante != null ? representante.NifCif : string.Empty;

        }

        /// <summary>
        /// xlRangeEmpresa receives the worker-sheet range from the caller. The row is the worker's
        /// index plus 2, so the first worker (index 0) goes to row 2 of the range. CCC and start
        /// date come from one service call per worker.
        /// </summary>
        private void RellenarHojaTrabajadores(List<TrabajadorListadoDto> trabajadores, IXLRange xlRangeEmpresa, TrabajadorListadoDto t, DateTime periodo, TipoERTE SelectedTipoERTE, string numeroERE, AutoridadLaboral SelectedAutoridadLaboral, ProvinciaDto provincia)
        {
            int numeroColumnasaSaltar = 2;
            int index = trabajadores.IndexOf(t) + numeroColumnasaSaltar;
            var cccYFechaAlta = CertificadoEmpresaService.GetCCCFechaAlta(t.Id, t.IdFichaReferida);
            xlRangeEmpresa.Cell(index, 1).Value = cccYFechaAlta.Item1;
            xlRangeEmpresa.Cell(index, 2).Value = t.NAF;
            // Uses the province code when a province is given, else the labour authority's integer
            // value.
            xlRangeEmpresa.Cell(index, 3).Value = provincia != null ? provincia.Codigo : SelectedAutoridadLaboral.GetIntValue().ToString();
            xlRangeEmpresa.Cell(index, 4).Value = numeroERE;
            xlRangeEmpresa.Cell(index, 5).Value = SelectedTipoERTE.GetValueAttribute();
            // Dates are written as yyyyMMdd text, so 1 April 2020 becomes "20200401"; a missing
            // start date leaves column 9 empty.
            xlRangeEmpresa.Cell(index, 6).Value = periodo.ToString("yyyyMMdd");
            xlRangeEmpresa.Cell(index, 7).Value = t.NombreCompleto;
            xlRangeEmpresa.Cell(index, 8).Value = t.NifCif;
            xlRangeEmpresa.Cell(index, 9).Value = cccYFechaAlta.Item2 != null ? cccYFechaAlta.Item2.Value.ToString("yyyyMMdd") : string.Empty;
            // A reduction below 100 is rounded with Redondear; 100 or more leaves the cell null.
            xlRangeEmpresa.Cell(index, 10).Value = t.PorcentajeReduccion < 100 ? t.PorcentajeReduccion.Redondear() : (decimal?)null;
        }

        /// <summary>
        /// Copies the PDF template chosen by regime to a temp file and hands its path, the folder,
        /// the year and the data to the matching filler. The value returned is ruta unchanged.
        /// </summary>
        public string GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(CertificadoEmpresaDto datos, string ruta, int year, string cultureCode = null)
        {
            String completePath = ruta;
            String tmpFilename = string.Empty;
                        
            // The SEA regime uses its own PDF template and filler; every other regime, including a
            // company whose regime is not set, goes to the general path.
            if (datos.Empresa.Regimen != null && datos.Empresa.Regimen.Value == RegimenEnum.Agrario)
            {
                tmpFilename = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Solicitud_Prestacion_Desempleo_SEA.pdf");

                GenerarSolicitudPrestacionDesempleoRegimenSEA(datos, year, completePath, tmpFilename);
            }
            else
            {
                tmpFilename = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Solicitud_Prestacion_Desempleo.pdf");

                GenerarSolicitudPrestacionDesempleoRegimenGeneral(datos, year, completePath, tmpFilename);
            }
            return completePath;
        }

    }
}
