/*
 * Fills Excel workbooks with worker and company data, and reads the centre, record, representative
 * and address data the certificate code needs. Each workbook is a temporary copy of an embedded
 * template. It is opened through Excel interop, written cell by cell, saved into the target folder
 * with SaveAs, closed, and then Excel is quit. ImprimirExcelBajaOrFinCOVID writes one workbook per
 * group of workers for the BajaERTE model, or a single summary workbook for any other model.
 * GenerarExcelTrabajadoresERTEMedidasExtraordinarias fills a company sheet and a worker sheet for
 * the first company given. The data methods at the end load entities by id through
 * RepositoryFactory and return DTOs or tuples.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Ralrolio.Core.Presentation.Helpers;


using Excel = Microsoft.Office.Interop.Excel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region medidasExt

        /// <summary>
        /// Writes Excel files into ruta from the given workers, then shows one message naming the
        /// folder. The centros and empresas arguments are not read here. identificacion, telefono
        /// and correo go into the same header cells of every file.
        /// </summary>
        public void ImprimirExcelBajaOrFinCOVID(TipoModeloCertificadoEmpresaEnum certificado, List<TrabajadorListadoDto> trabajadores, List<CentroListadoDto> centros,
            List<EmpresaLaboralListadoDto> empresas, DateTime periodo, string ruta, string identificacion, string telefono, string correo)
        {
            // BajaERTE produces one file per value of Empresa.ProvinciaCCC, with one row per
            // worker. Every other model produces a single file with one summary row per
            // RegimenMasCCC.
            if (certificado == TipoModeloCertificadoEmpresaEnum.BajaERTE)
            {
                IList<CertificadoEmpresaDto> lTrabajadores = new List<CertificadoEmpresaDto>();

                foreach (var tr in trabajadores)
                {
                    // Dias and PeridoViewModel are set on the DTO before
                    // GetDatosCertificadoEmpresa receives it. The call then returns the DTO that
                    // is kept, always built with the Completo model whatever certificado is.
                    CertificadoEmpresaDto s = new CertificadoEmpresaDto();
                    s.Dias = 180; s.PeridoViewModel = periodo;
                    s = GetDatosCertificadoEmpresa(tr.IdEmpresa, tr.IdCentro, tr.Id, tr.IdFichaReferida, s, true, TipoModeloCertificadoEmpresaEnum.Completo);
                    lTrabajadores.Add(s);
                }


                // Workers sharing a ProvinciaCCC value land in the same list. Each list becomes
                // its own workbook in the loop below.
                Dictionary<string, List<CertificadoEmpresaDto>> dictCertResultadosPorProvincia = lTrabajadores.
                    GroupBy(x => x.Empresa.ProvinciaCCC).ToDictionary(x => x.Key, x => x.ToList());


                foreach (KeyValuePair<string, List<CertificadoEmpresaDto>> keyValuePair in dictCertResultadosPorProvincia)
                {
                    // The name is "B", then day, month and hour as ddMMHH, then identificacion,
                    // with SubstringSafe(0, 19) applied to that stem. For example, at 14:00 on 3
                    // March with identificacion "ABC" the name is "B030314ABC.xlsx".
                    var nombreFichero = ("B" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe()).SubstringSafe(0, 19) + ".xlsx";
                    while (File.Exists(Path.Combine(ruta, nombreFichero)))
                    {
                        // Next(0, 9999) gives 0 to 9998. Its digits replace the tail of the name,
                        // after the identification is stripped of spaces and cut to 8 characters,
                        // so 1 + 6 + 8 + 4 fits in 19. Names are retried until no file with that
                        // name exists in ruta.
                        var codigoAleatorio = new Random().Next(0, 9999).ToString();
                        nombreFichero = ("B" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe().RemoveEspacios().SubstringSafe(0, 8) + codigoAleatorio).SubstringSafe(0, 19) + ".xlsx";
                    }
                    // Each group gets a fresh temporary copy of the template, so the rows of one
                    // province never appear in another province's file.
                    var resourcePath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports",
                                                                                    "Plantilla-BAJA-ERTE-COVID-19.xlsx");
                    var filePath = Path.Combine(ruta, nombreFichero);






                    var excel = new Excel.Application();
                    var wBook = excel.Workbooks.Open(resourcePath, ReadOnly: false);
                    // The sheet is looked up by its name, so the template must contain a sheet
                    // called "Listado de bajas".
                    var wSheet = (Excel._Worksheet)wBook.Worksheets["Listado de bajas"];
                    var xlRange = wSheet.UsedRange;


                    xlRange.Cells[3, 2] = identificacion.Safe();
                    xlRange.Cells[4, 2] = telefono.Safe();
                    xlRange.Cells[5, 2] = correo.Safe();
                    if (keyValuePair.Value != null && keyValuePair.Value.Count > 0)
                    {
                        // Worker rows start at row 9, below the header block in rows 3 to 5.
                        var rowItem = 9;
                        foreach (var t in keyValuePair.Value)
                        {
                            var cer = t;
                            xlRange.Cells[rowItem, 1] = cer.Empresa.RegimenMasCCC;
                            xlRange.Cells[rowItem, 2] = cer.Trabajador.NIF;
                            // Column 3 stays empty for a worker with no suspension end date.
                            if (cer.Trabajador.FechaFinSupensionERTE != null)
                            {
                                // The date written is the day after the suspension ends. An end of
                                // 30 June is written as 1 July.
                                xlRange.Cells[rowItem, 3] = cer.Trabajador.FechaFinSupensionERTE.Value.AddDays(1);
                            }

                            rowItem = rowItem + 1;
                        }
                    }

                    // misValue fills the optional COM parameters. Because the workbook is saved
                    // under filePath in ruta, the temporary template copy is not the file that is
                    // delivered.
                    wBook.SaveAs(filePath, misValue, misValue, misValue, misValue, misValue,
                        Excel.XlSaveAsAccessMode.xlNoChange, misValue, misValue, misValue, misValue, misValue);

                    // Close is called after SaveAs, and Quit ends the Excel instance started for
                    // this group. Each province therefore opens and quits its own Excel instance.
                    wBook.Close(true, misValue, misValue);
                    excel.Quit();
                }
            }
            else
            {
                // Same naming scheme as the BajaERTE branch, but with an "F" first letter and the
                // identification not stripped of spaces.
                var nombreFichero = ("F" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe()).SubstringSafe(0, 19) + ".xlsx";
                while (File.Exists(Path.Combine(ruta, nombreFichero)))
                {
                    var codigoAleatorio = new Random().Next(0, 9999).ToString();
                    nombreFichero = ("B" + DateTime.Now.ToString("ddMMHH") + identificacion.Safe().SubstringSafe(0, 8) + codigoAleatorio).SubstringSafe(0, 19) + ".xlsx";
                }
                var resourcePath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports",
                                                                                "Plantilla-FIN-ERTE-COVID-19.xlsx");
                var filePath = Path.Combine(ruta, nombreFichero);






                var excel = new Excel.Application();
                var wBook = excel.Workbooks.Open(resourcePath, ReadOnly: false);
                var wSheet = (Excel._Worksheet)wBook.Worksheets["Listado de bajas"];
                var xlRange = wSheet.UsedRange;

                
                xlRange.Cells[3, 2] = identificacion.Safe();
                xlRange.Cells[4, 2] = telefono.Safe();
                xlRange.Cells[5, 2] = correo.Safe();
                // The workers are loaded after the header cells are written. All groups share this
                // one workbook.
                IList<CertificadoEmpresaDto> lTrabajadores = new List<CertificadoEmpresaDto>();

                foreach(var tr in trabajadores)
                {
                    CertificadoEmpresaDto s = new CertificadoEmpresaDto();
                    s.Dias = 180; s.PeridoViewModel = periodo;
                    s = GetDatosCertificadoEmpresa(tr.IdEmpresa,tr.IdCentro,tr.Id,tr.IdFichaReferida,s,true, TipoModeloCertificadoEmpresaEnum.Completo);
                    lTrabajadores.Add(s);
                }
                   

                // Unlike the BajaERTE branch, this grouping is by RegimenMasCCC, so each key is an
                // account and not a province.
                Dictionary<string, List<CertificadoEmpresaDto>> dictCertResultadosPorProvincia = lTrabajadores.
                                                GroupBy(x => x.Empresa.RegimenMasCCC).ToDictionary(x => x.Key, x => x.ToList());
                // rowItem is declared outside the loop, so each written group takes the next free
                // row from 9 down, in one sheet.
                var rowItem = 9;
                foreach (KeyValuePair<string, List<CertificadoEmpresaDto>> keyValuePair in dictCertResultadosPorProvincia)
                {
                    if (keyValuePair.Value != null && keyValuePair.Value.Count > 0)
                    {
                        // The group's date is simply the first worker's FechaFinSupensionERTE; no
                        // comparison picks a largest value.
                        var fechaMayor = keyValuePair.Value.Select(x => x.Trabajador.FechaFinSupensionERTE).ToList().
                            FirstOrDefault();
                        // A group is written only when every worker has a non-null end date and
                        // all of those dates are equal. A group with a missing or differing date
                        // gets no row and leaves no gap.
                        if (fechaMayor != null && (fechaMayor != null) && ((keyValuePair.Value.Select(x => x.Trabajador.FechaFinSupensionERTE).ToList())
                            .All(x => x != null) && (((keyValuePair.Value.Select(x => x.Trabajador.FechaFinSupensionERTE).ToList())
                            .All(x => x == fechaMayor)))))
                        {
                            // One row per account: the key, the number of workers in the group as
                            // text, and the day after their common end date. For example, 3
                            // workers all ending 15 May give "3" and 16 May.
                            xlRange.Cells[rowItem, 1] = keyValuePair.Key.Safe();
                            xlRange.Cells[rowItem, 2] = (keyValuePair.Value.Count).ToString();
                            xlRange.Cells[rowItem, 3] = fechaMayor.Value.AddDays(1);

                            rowItem = rowItem + 1;
                        }
                        
                    }
                }
                wBook.SaveAs(filePath, misValue, misValue, misValue, misValue, misValue,
                    Excel.XlSaveAsAccessMode.xlNoChange, misValue, misValue, misValue, misValue, misValue);

                wBook.Close(true, misValue, misValue);
                excel.Quit();
            }
            DisplayMessagesHelper.ShowMessageBox("", "Se han generado los archivos en : " + ruta);

        }


        /// <summary>
        /// Missing.Value is the interop placeholder for omitted optional arguments in the SaveAs
        /// and Close calls.
        /// </summary>
        public Missing misValue
        {
            get { return System.Reflection.Missing.Value; }
        }



        /// <summary>
        /// Fills the template's "Datos de la empresa" and "Datos de personas trabajadoras" sheets
        /// for the first entry of empresas only. The file is saved as "_" + that entry's ToString()
        /// + a ddMMyyyyhhmmss stamp in ruta. The user is then asked whether to open the filing web
        /// page.
        /// </summary>
        public void GenerarExcelTrabajadoresERTEMedidasExtraordinarias(List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas,
           DateTime PeriodoInicial, DateTime? PeriodoInicioSuspension, AmbitoGeograficoEREEnum SelectedAmbitoGeografico, AutoridadLaboral SelectedAutoridadLaboral,
           string NumeroERE, TipoERTE SelectedTipoERTE, string ruta, ProvinciaDto provincia)
        {
            var resourcePath = string.Empty;

            resourcePath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports",
                                                                                "Plantilla ListadoTrabajadoresERTEPrevioMEdidasExtraordinarias.xlsx");


            // Only this entry is used, both for the company sheet and for the file name. Any other
            // entries of empresas are not read.
            var firstEmpresa = empresas.FirstOrDefault();

            var filePath = Path.Combine(ruta, "_" + firstEmpresa.ToString() + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".xlsx");





            var excel = new Excel.Application();
            var wBook = excel.Workbooks.Open(resourcePath, ReadOnly: false);
            var wSheet = (Excel._Worksheet)wBook.Worksheets["Datos de personas trabajadoras"];
            var wSheetEmpresa = (Excel._Worksheet)wBook.Worksheets["Datos de la empresa"];
            var xlRange = wSheet.UsedRange;
            var xlRangeEmpresa = wSheetEmpresa.UsedRange;

            // The centre with code "0" supplies the company's contribution account and its
            // representative. If no centre has that code, centre stays null and no representative
            // is written.
            int? rCentroTrabajo = firstEmpresa.Centros.Any(x => x.CodigoCentro == "0") ? (firstEmpresa.Centros
                       .FirstOrDefault(x => x.CodigoCentro == "0").Id) : (int?)null;


            // The Centro entity is loaded only when a centre with code "0" exists, and is passed
            // on for the company sheet and each worker row.
            Centro centro = null;
            if (rCentroTrabajo.HasValue)
                centro = RepositoryFactory.GetById<Centro>(rCentroTrabajo.Value);

            // Only a representative with neither Desde nor Hasta set is taken. A representative
            // with any date bound is ignored here, unlike in GetRepresentanteDto.
            Representante rp = centro != null ? centro.Representantes.Where(x => (x.Desde == null) && (x.Hasta == null)).FirstOrDefault() : null;


            // The fiscal address comes from the core Empresa entity, not from the listing DTO.
            // RellenarHojaEmpresa reads its email.
            var empresateObj = RepositoryFactory.GetById<Evolution.Domain.Entities.Empresas.Empresa>(firstEmpresa.Id);
            var domicilio = empresateObj.DomicilioFiscal;


            RellenarHojaEmpresa(xlRangeEmpresa, firstEmpresa, centro, rp, domicilio);

            foreach (var tr in trabajadores)
            {
                // Called once per worker. It receives the whole list plus the current worker and
                // the shared range, so the row placement is left to RellenarHojaTrabajadores.
                RellenarHojaTrabajadores(trabajadores, xlRange, tr, PeriodoInicial,
                    SelectedTipoERTE, NumeroERE, SelectedAutoridadLaboral, centro, provincia);
            }

            wBook.SaveAs(filePath, misValue, misValue, misValue, misValue, misValue,
                   Excel.XlSaveAsAccessMode.xlNoChange, misValue, misValue, misValue, misValue, misValue);

            wBook.Close(true, misValue, misValue);
            excel.Quit();



            DisplayMessagesHelper.ShowMessageBox("", "Se han generado el archivo " + filePath);

            // When the user confirms, Process.Start hands the address to the system, which opens
            // it in the default browser.
            if (DisplayMessagesHelper.ShowConfirmationBox("", "¿Desea abrir la página para presentarlo?"))
            {
                Process.Start("https://expinterweb.mites.gob.es/ley11/inicio/elegirTramite.action?tramiteSel=1&procedimientoSel=342&proc=1");
            }

        }

        /// <summary>
        /// Writes column 2, rows 2 to 7: name, tax id, the contribution account of centre code "0",
        /// the fiscal email, and the representative's name and tax id. Each value that is absent
        /// becomes an empty string.
        /// </summary>
        private void RellenarHojaEmpresa(Excel.Range xlRangeEmpresa, EmpresaLaboralListadoDto empresa, Centro centro, Representante representante, Domicilio domicilio)
        {
            xlRangeEmpresa[2, 2] = empresa.NombreEmpresa;
            xlRangeEmpresa[3, 2] = empresa.NifCif;
            // The account is read from the DTO's own centre list, not from the loaded Centro
            // entity. It is empty when no centre has code "0".
            xlRangeEmpresa[4, 2] = empresa.Centros.Any(x => x.CodigoCentro == "0") ? empresa.Centros
                       .FirstOrDefault(x => x.CodigoCentro == "0").CodigoCuentaCotizacion : string.Empty;
            xlRangeEmpresa[5, 2] = domicilio != null ? domicilio.Email : string.Empty;
            xlRangeEmpresa[6, 2] = representante != null ? representante.NombreCompleto : string.Empty;
            xlRangeEmpresa[7, 2] = representante != null ? representante.NifCif : string.Empty;
        }

        #endregion

        #region Datos de los listados

        /// <summary>
        /// The workforce-regulation variation of the record in the month of the period.
        /// </summary>
        public VariacionDiaYHoraDto FindVariacionExpedienteRegulacion(int fichaId, DateTime periodo)
        {
            var ficha = RepositoryFactory.GetById<Ficha>(fichaId);
            // Variations are matched on FechaPeriodo equal to periodo.StartOfMonth(). Any day of a
            // month finds the variation recorded for that month, so 17 April finds the April one.
            // It returns null when the record has none.
            var variacion = ficha.Variaciones.OfType<VariacionDiaYHora>()
                .Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo && x.FechaPeriodo == periodo.StartOfMonth()).FirstOrDefault();
            return variacion != null ? variacion.ProjectedAs<VariacionDiaYHoraDto>() : null;
        }

        /// <summary>
        /// The contribution account of the record, prefixed by the regime code of its centre, and
        /// the start of the chain of consecutive records it belongs to.
        /// </summary>
        public Tuple<string, DateTime?> GetCCCFechaAlta(int idTrabajador, int idFicha)
        {
            var trabajador = RepositoryFactory.GetById<Trabajador>(idTrabajador);
            var ficha = trabajador.Fichas.FirstOrDefault(x => x.Id == idFicha);
            var centro = ficha.DatosIdentificacion.CentroTrabajo;
            // The regime code goes first and the centre's account for this worker and record is
            // appended. Safe() is applied to the regime code, which GetCodigoSeguridadSocial
            // returns as null when there is none.
            string cuentaCotizacion = GetCodigoSeguridadSocial(centro.Id).Safe() + centro.GetCodigoCuentaCotizacion(trabajador, ficha);
            return new Tuple<string, DateTime?>(cuentaCotizacion, trabajador.FechaAltaOriginalFicha(ficha));
        }

        /// <summary>
        /// The regime code of the centre; null when it has no regime.
        /// </summary>
        public string GetCodigoSeguridadSocial(int idCentro)
        {
            var centro = RepositoryFactory.GetById<Centro>(idCentro);
            return centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.RegimenLaboral != null
                ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial : null;
        }

        /// <summary>
        /// The part-time coefficient of the record in force on the day; false when the worker has
        /// no record that day.
        /// </summary>
        public Tuple<bool, decimal> GetCoeficienteTiempoParcial(int idTrabajador, DateTime day)
        {
            // The record is searched over the whole day, from StartOfDay to EndOfDay, so any
            // record in force at some moment of that day qualifies.
            var ficha = RepositoryFactory.GetById<Trabajador>(idTrabajador).GetFichaDelPeriodo(day.StartOfDay(), day.EndOfDay());
            // A found record with no coefficient still returns true with 0. Callers can therefore
            // tell "no record" from "no coefficient" only through the flag.
            return ficha != null ? new Tuple<bool, decimal>(true, ficha.DatosContrato.CoeficienteTiempoParcial.GetValueOrDefault(0)) : new Tuple<bool, decimal>(false, 0);
        }

        public DomicilioDto GetDomicilioFiscalDto(int idEmpresa)
        {
            // The fiscal address is projected without a null check on it.
            return RepositoryFactory.GetById<Evolution.Domain.Entities.Empresas.Empresa>(idEmpresa).DomicilioFiscal.ProjectedAs<DomicilioDto>();
        }

        /// <summary>
        /// The representative of the centre: the first one, or with a period the first one whose
        /// dates, where it has them, enclose it.
        /// </summary>
        public RepresentanteDto GetRepresentanteDto(int idCentro, DateTime? periodoInicial)
        {
            var representantes = RepositoryFactory.GetById<Centro>(idCentro).Representantes;
            // A null Desde or Hasta counts as open on that side. For example, Desde 1 January with
            // no Hasta matches a period of 1 March. The first match in collection order wins.
            var representante = periodoInicial.HasValue
                ? representantes.FirstOrDefault(x => (x.Desde == null || x.Desde <= periodoInicial) && (x.Hasta == null || x.Hasta >= periodoInicial))
                : representantes.FirstOrDefault();
            return representante != null ? representante.ProjectedAs<RepresentanteDto>() : null;
        }

        #endregion
    }
}
