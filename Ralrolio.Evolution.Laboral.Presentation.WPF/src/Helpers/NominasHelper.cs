/*
 * Generates payroll PDF files on disk for the payrolls of a period and returns the paths of the
 * files that were actually written. Both public entry points fetch NominaDto records through the
 * injected INominasService. They pass each record to the private CrearFichero(NominaDto, ...)
 * overload, which builds a base file name and fans out to CrearFicherosDeNomina,
 * CrearFicheroDeAtraso and CrearFicheroDeBonus. Each of these collects a list of receipts and
 * hands it to ExportPdf, which merges one rendered report per receipt, plus an optional severance
 * letter from GetCartaFiniquito, into one document and writes it over any existing file. The
 * second public overload also derives a folder tree from the company preferences and groups the
 * resulting paths by company and work-centre code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Reports;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    internal class NominasHelper
    {
        private IPreferenciaService preferenciaService;
        /// <summary>
        /// Resolved from the container on first access and cached in the backing field; only the
        /// company-folder overload of CrearFicherosSueldos reads it.
        /// </summary>
        private IPreferenciaService PreferenciaService => preferenciaService ?? (preferenciaService = ContainerBootstrapper.Resolve<IPreferenciaService>());
        /// <summary>
        /// Set once by the constructor and used for every data query in the class, so a null
        /// service fails at the first call rather than at construction.
        /// </summary>
        private INominasService NominasService { get; set; }



        public NominasHelper(INominasService nominasService)
        {
            NominasService = nominasService;
        }

        /// <summary>
        /// Crear Ficheros de sueldos
        /// </summary>
        /// <returns>List<string> paths de ficheros creados</returns>
        public IList<string> CrearFicherosSueldos(DateTime periodo, int empresaId, int centroId, string path, IList<int> trabajadoresIds, bool incluirAtrasos = true, bool incluirBonus = true)
        {
            // Declared outside the try so that a failure part-way through still returns the paths
            // of the payrolls processed before it.
            var ficherosCreado = new List<string>();
            try
            {
                // All files go straight into the given folder with no per-company subfolders, and
                // the two flags decide whether arrears and bonus PDFs are also produced.
                IList<NominaDto> nominas = NominasService.ObtenerNominasDelPeriodo(periodo, empresaId, centroId, trabajadoresIds);
                if (nominas != null)
                {
                    foreach (var nomina in nominas)
                    {
                        var ficherosdeEstaNomina = CrearFichero(nomina, path, incluirAtrasos, incluirBonus);
                        if (ficherosdeEstaNomina != null && ficherosdeEstaNomina.Count > 0)
                        {
                            ficherosCreado.AddRange(ficherosdeEstaNomina);
                        }
                    }
                }
            }
            catch (Exception)
            {

                // Any exception, whether from the service or from writing a file, stops the loop;
                // files already written stay on disk and their paths are returned.
                return ficherosCreado;
            }
            return ficherosCreado;
        }
        /// <summary>
        /// Crear ficheros por empresa y centro de trabajo
        /// </summary>
        /// <returns>Diccionario con empresaId_CentroTrabajo con los ficheros creados</returns>
        public Dictionary<string, List<string>> CrearFicherosSueldos(DateTime periodo, int empresaId)
        {
            // Keyed by CodigoEmpresa + "_" + CodigoCentroTrabajo, so company code 5 with centre
            // code 2 gives "5_2", and payrolls of the same centre share one list.
            var result = new Dictionary<string, List<string>>();
            // There is no try/catch around this query, so a service failure reaches the caller;
            // failures for a single payroll are absorbed inside CrearFichero instead.
            IList<NominaDto> nominas = NominasService.ObtenerNominasDelPeriodo(periodo, empresaId);

            if (nominas != null)
            {
                // Fetched once before the loop and reused for every payroll of the batch.
                var preferenciaEmpresa = this.PreferenciaService.GetPreferenciasDeEmpresa(empresaId, null);
                foreach (var nomina in nominas)
                {
                    var entryFichero = CrearFichero(preferenciaEmpresa, nomina);
                    // CrearFichero returns a default KeyValuePair, with a null key and a null
                    // list, when the report folder is missing or an error occurred; this check
                    // skips it.
                    if (!string.IsNullOrEmpty(entryFichero.Key) && entryFichero.Value != null && entryFichero.Value.Count > 0)
                    {
                        if (!result.ContainsKey(entryFichero.Key))
                        {
                            result.Add(entryFichero.Key, entryFichero.Value);
                        }
                        else
                        {
                            // Appends to the list already stored under the key, which is the list
                            // returned for the first payroll with that key.
                            result[entryFichero.Key].AddRange(entryFichero.Value);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the folder RutaInformes\Nominas\NombreEmpresaFichero\year\month from
        /// FechaDevengo, creating each level as needed, then writes the payroll files there.
        /// Month.ToString() has no padding, so month 3 gives a folder named "3", not "03".
        /// </summary>
        private KeyValuePair<string, List<string>> CrearFichero(PreferenciaDto preferenciaEmpresa, NominaDto nominaDto)
        {
            try
            {
                // Nothing is written when there are no preferences or RutaInformes does not
                // already exist; only the subfolders below it are ever created.
                if (preferenciaEmpresa != null && Directory.Exists(preferenciaEmpresa.RutaInformes))
                {
                    var path = Path.Combine(preferenciaEmpresa.RutaInformes, "Nominas");
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    var descripcionEmpresa = nominaDto.NombreEmpresaFichero;
                    path = Path.Combine(path, descripcionEmpresa);
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    var dirAnyo = nominaDto.FechaDevengo.Year.ToString();
                    path = Path.Combine(path, dirAnyo);
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    var dirMes = nominaDto.FechaDevengo.Month.ToString();
                    path = Path.Combine(path, dirMes);
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);


                    // Arrears and bonus files are always included on this path.
                    var ficherosdeEstaNomina = CrearFichero(nominaDto, path, true, true).ToList();
                    var key = nominaDto.CodigoEmpresa + "_" + nominaDto.CodigoCentroTrabajo;

                    return new KeyValuePair<string, List<string>>(key, ficherosdeEstaNomina);
                }
            }
            catch (Exception)
            {

            }
            // Reached both when the report folder is unusable and when any step above throws; the
            // caller recognises it by its null key.
            return new KeyValuePair<string, List<string>>();
        }

        /// <summary>
        /// CrearFichero desde unnominaDto
        /// </summary>
        /// <returns>List<string> paths de ficheros creados</returns>
        private IList<string> CrearFichero(NominaDto nominaDto, string path, bool incluirAtrasos = true, bool incluirBonus = true)
        {
            var ficherosCreados = new List<string>();

            // Default name: year and month of FechaInicio, company tax id, company code, centre
            // code, worker code and record number, joined by underscores. Months are unpadded, so
            // month 3 yields "_3_".
            string nombreFichero = nominaDto.FechaInicio.Year + "_" + nominaDto.FechaInicio.Month + "_" + nominaDto.NifCifEmpresa + "_"
                + nominaDto.CodigoEmpresa + "_" + nominaDto.CodigoCentroTrabajo + "_" 
                + nominaDto.CodigoTrabajador+ "_" + nominaDto.NumeroFicha;

            // A naming format on the payroll replaces the default name entirely. Its date parts
            // come from FechaDevengo, whereas the default name uses FechaInicio, and FechaAlta is
            // passed as dd-MM-yyyy or as an empty string.
            if (nominaDto.FormatoNombreDocumentosNomina != null)
            {
                FormatoNombreDocumentosDto formatoNombreDocumentosNomina = nominaDto.FormatoNombreDocumentosNomina;
                if (formatoNombreDocumentosNomina != null)
                    nombreFichero = formatoNombreDocumentosNomina.GetNombreDocumento(nominaDto.NumeroFicha.ToString(), nominaDto.CodigoCentroTrabajo, nominaDto.CodigoEmpresa, nominaDto.NombreEmpresa, nominaDto.NumeroAfiliacionSeguridadSocialEmpresa, nominaDto.NombreTrabajador, nominaDto.NifNieTrabajador, nominaDto.CodigoTrabajador, nominaDto.NumeroAfiliacionSeguridadSocial, nominaDto.FechaDevengo.Year.ToString(), nominaDto.FechaDevengo.Month.ToString(), nominaDto.FechaDevengo.Day.ToString(), nominaDto.FechaAlta.HasValue ? nominaDto.FechaAlta.Value.ToString("dd-MM-yyyy") : string.Empty);
            }

            // The producers share nombreFichero and differ only by suffix (_Nomina, _Atraso,
            // _Bonus, and _PagasExtra and _Finiquito inside CrearFicherosDeNomina), so the files
            // of one payroll do not overwrite each other.
            var ficherosdeEstaNomina = this.CrearFicherosDeNomina(nominaDto, path, nombreFichero);
            // When a flag is off, the matching service query is not made at all.
            var ficherosdeAtraso = !incluirAtrasos ? new List<string>() : this.CrearFicheroDeAtraso(nominaDto, path, nombreFichero);
            var ficherosdeBonus = !incluirBonus ? new List<string>() : this.CrearFicheroDeBonus(nominaDto, path, nombreFichero);

            if (ficherosdeEstaNomina != null && ficherosdeEstaNomina.Count > 0)
            {
                ficherosCreados.AddRange(ficherosdeEstaNomina);
            }
            if (ficherosdeAtraso != null && ficherosdeAtraso.Count > 0)
            {
                ficherosCreados.AddRange(ficherosdeAtraso);
            }
            if (ficherosdeBonus != null && ficherosdeBonus.Count > 0)
            {
                ficherosCreados.AddRange(ficherosdeBonus);
            }
            return ficherosCreados;
        }

        /// <summary>
        /// Produces the main receipt PDF and, when the payroll carries them as separate receipts,
        /// extra-pay and severance PDFs; it returns only the paths whose files exist after export.
        /// </summary>
        private IList<string> CrearFicherosDeNomina(NominaDto nominaDto, string path, string nombreFichero)
        {
            IList<string> paths = new List<string>();
            List<NominaDto> nominas = new List<NominaDto>();
            // These are settlements for the same period and record; finding any forces the merging
            // branch below even when RefundirNominas is false.
            var lastLiquidaciones = NominasService.ObtenerLiquidacionesDelPeriodo(nominaDto.FechaInicio, nominaDto.IdFicha);
            // Merging happens when RefundirNominas is set and the worker has more than one active
            // record in the months spanned by FechaInicio..FechaFin, or when settlements were
            // found.
            if ((nominaDto.RefundirNominas && NominasService.TieneMasDeUnaFichaActivaMismoMes(nominaDto.IdTrabajador, nominaDto.FechaInicio.StartOfMonth(), nominaDto.FechaFin.EndOfMonth())) || (lastLiquidaciones != null && lastLiquidaciones.Count > 0))
            {
                // Gathers the worker's payrolls from the start of FechaInicio's month up to one
                // day before FechaInicio's end of day. It then appends this payroll and the
                // settlements and lets the service fold them into one list.
                nominas = NominasService.ObtenerNominasDelPeriodo(nominaDto.FechaInicio.StartOfMonth(), nominaDto.FechaInicio.EndOfDay().AddDays(-1), nominaDto.IdTrabajador).ToList();
                // This changes the caller's DTO, and the flag stays set after the method returns.
                nominaDto.RefundirNominas = true;
                nominas.Add(nominaDto);
                if (lastLiquidaciones != null && lastLiquidaciones.Count > 0)
                {
                    nominas.AddRange(lastLiquidaciones);
                }
                nominas = NominasService.RefundirNominas(nominas, false, "", false);
            }
            else
            {
                nominas.Add(nominaDto);
            }

            var path1 = Path.Combine(path, nombreFichero + "_Nomina.pdf");
            // The merged list is exported, but receipt type and culture come from nominaDto. The
            // severance letter is appended here only when the severance receipt is not printed
            // separately, so it lands in exactly one of the two files.
            ExportPdf(path1, nominaDto, nominas, nominaDto.ImprimirCartaDeFiniquitos && nominaDto.ReciboFiniquito != null && !nominaDto.ReciboFiniquito.ReciboSeparado, nominaDto.CultureCode);
            if (File.Exists(path1))
            {
                paths.Add(path1);
            }

            // Only receipts flagged ReciboSeparado are exported here, all together in one
            // _PagasExtra file; the Count check is already implied by Any.
            if (nominaDto.RecibosPagaExtra != null && nominaDto.RecibosPagaExtra.Count > 0 && nominaDto.RecibosPagaExtra.Any(r => r.ReciboSeparado))
            {
                var path2 = Path.Combine(path, nombreFichero + "_PagasExtra.pdf");
                IList<NominaDto> pagasExtraIndividual = nominaDto.RecibosPagaExtra.Where(r => r.ReciboSeparado).ToList();
                ExportPdf(path2, nominaDto, pagasExtraIndividual, false, nominaDto.CultureCode);
                if (File.Exists(path2))
                {
                    paths.Add(path2);
                }
            }

            if (nominaDto.ReciboFiniquito != null && nominaDto.ReciboFiniquito.ReciboSeparado)
            {
                var path3 = Path.Combine(path, nombreFichero + "_Finiquito.pdf");
                IList<NominaDto> finiquitoNominaDto = new List<NominaDto>();
                finiquitoNominaDto.Add(nominaDto.ReciboFiniquito);
                // The null test repeats the enclosing condition, so here the letter depends only
                // on ImprimirCartaDeFiniquitos.
                ExportPdf(path3, nominaDto, finiquitoNominaDto, nominaDto.ImprimirCartaDeFiniquitos && nominaDto.ReciboFiniquito != null && nominaDto.ReciboFiniquito.ReciboSeparado, nominaDto.CultureCode);
                if (File.Exists(path3))
                {
                    paths.Add(path3);
                }
            }

            return paths;
        }

        /// <summary>
        /// Exports the worker's arrears for the record and period to one _Atraso file; a null or
        /// empty result writes nothing and returns an empty list.
        /// </summary>
        private IList<string> CrearFicheroDeAtraso(NominaDto nominaDto, string path, string nombreFichero)
        {
            IList<string> paths = new List<string>();
            IList<NominaDto> atraso = NominasService.GetAtrasos(nominaDto.IdTrabajador, nominaDto.IdFicha, nominaDto.FechaInicio, nominaDto.FechaFin);
            if (atraso != null && atraso.Count > 0)
            {
                var path2 = Path.Combine(path, nombreFichero + "_Atraso.pdf");
                ExportPdf(path2, nominaDto, atraso, false, nominaDto.CultureCode);
                if (File.Exists(path2))
                {
                    paths.Add(path2);
                }
            }
            return paths;
        }
        /// <summary>
        /// Follows the same pattern as the arrears file, with the _Bonus suffix and never a
        /// severance letter.
        /// </summary>
        private IList<string> CrearFicheroDeBonus(NominaDto nominaDto, string path, string nombreFichero)
        {
            IList<string> paths = new List<string>();
            IList<NominaDto> bonus = NominasService.GetBonuses(nominaDto.IdTrabajador, nominaDto.IdFicha, nominaDto.FechaInicio, nominaDto.FechaFin);
            if (bonus != null && bonus.Count > 0)
            {
                var path2 = Path.Combine(path, nombreFichero + "_Bonus.pdf");
                ExportPdf(path2, nominaDto, bonus, false, nominaDto.CultureCode);
                if (File.Exists(path2))
                {
                    paths.Add(path2);
                }
            }
            return paths;
        }

        /// <summary>
        /// Each receipt is rendered as a separate report with a one-item data source, and its pages
        /// are appended in list order, so the PDF holds the receipts one after another. The receipt
        /// layout always comes from nominaDto, even for extra-pay, arrears or bonus receipts.
        /// </summary>
        private void ExportPdf(string rutaFichero, NominaDto nominaDto, IList<NominaDto> sueldos, bool incluirCartaFiniquitos = false, string cultureCode = null)
        {
            var reportBase = new ReportBase();
            reportBase.CreateDocument();
            foreach (var sueldo in sueldos)
            {
                IList<NominaDto> sueldoAMostrar = new List<NominaDto>();
                sueldoAMostrar.Add(sueldo);
                var report = GetReportSueldo(nominaDto.TipoReciboNomina, sueldoAMostrar, cultureCode);
                reportBase.Pages.AddRange(report.Pages);
            }

            if (incluirCartaFiniquitos)
            {
                // The letter is built from the severance receipt of the record, or from the first
                // receipt when the record has none.
                var cartaFiniquitoReport = this.GetCartaFiniquito(nominaDto, nominaDto.ReciboFiniquito ?? sueldos[0], cultureCode);
                reportBase.Pages.AddRange(cartaFiniquitoReport.Pages);
            }

            // Removing an existing file first means the callers' later File.Exists checks only see
            // a file produced by this export.
            if (File.Exists(rutaFichero))
            {
                File.Delete(rutaFichero);
            }

            reportBase.ExportPDF(rutaFichero);
        }

        /// <summary>
        /// Picks the named report registered in the container for the receipt type and passes the
        /// culture as a constructor parameter; any type not listed falls back to the standard
        /// ReciboNomina layout.
        /// </summary>
        private static Ralrolio.Evolution.Reports.ReportBase GetReportSueldo(TipoReciboNominaEnum tipoReciboNomina, IList<NominaDto> sueldos, string cultureCode = "")
        {
            ReportBase result;
            switch (tipoReciboNomina)
            {
                case TipoReciboNominaEnum.ReciboEstandar:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                case TipoReciboNominaEnum.ReciboConfidencial:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                case TipoReciboNominaEnum.ReciboOficial1:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                case TipoReciboNominaEnum.ReciboOficial2:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    // Only the second official layout gets LiquidoVisibility set, and it is set to
                    // the string "false".
                    result.Parameters["LiquidoVisibility"].Value = "false";
                    break;
                case TipoReciboNominaEnum.ReciboOficial3:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                case TipoReciboNominaEnum.ReciboEuskeraCastellano:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaEuskera", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                case TipoReciboNominaEnum.ReciboOficialJaltaTo:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2JaltaTo", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                default:
                    result = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
            }
            // The receipts are assigned before CreateDocument so the generated pages show them;
            // callers read Pages afterwards.
            result.DataSource = sueldos;

            result.CreateDocument();
            return result;
        }

        /// <summary>
        /// Builds the severance letter. Company data and signature come from nominaDto, the
        /// worker's address comes from finiquitoDto, and the paragraph is the configured
        /// TextoCartaFiniquito with its bracketed placeholders replaced.
        /// </summary>
        private ReportBase GetCartaFiniquito(NominaDto nominaDto, NominaDto finiquitoDto, string cultureCode = null)
        {
            var reportBase = new ReportBase();
            reportBase.CreateDocument();

            string textoFiniquito = nominaDto.TextoCartaFiniquito.Safe();

            ReportBase report = null;
            // Unlike GetReportSueldo, this passes the culture as given, without Safe().
            report = ContainerBootstrapper.Container.Resolve<ReportBase>("CartaFiniquito", new ParameterOverride("cultureCode", cultureCode));
            report.Parameters["Titulo"].Value = ResourceProviderFactory.TranslateLabel("CartaFiniquito", cultureCode);
            report.Parameters["EmpresaNombre"].Value = nominaDto.NombreEmpresa.Safe();
            report.Parameters["EmpresaNifCif"].Value = nominaDto.NifCifEmpresa.Safe();
            report.Parameters["EmpresaDomicilio"].Value = nominaDto.DomicilioEmpresa.Safe();
            report.Parameters["NombreCompleto"].Value = nominaDto.NombreTrabajador.Safe();
            report.Parameters["NIF"].Value = nominaDto.NifNieTrabajador.Safe();
            report.Parameters["Domicilio"].Value = finiquitoDto.DomicilioTrabajador.Safe();
            // Locality and province are appended only when present, so an address A with locality
            // L and province P becomes "A L (P)"; the worker address below follows the same rule.
            if (!string.IsNullOrEmpty(nominaDto.LocalidadEmpresa))
            {
                report.Parameters["EmpresaDomicilio"].Value += " " + nominaDto.LocalidadEmpresa;
            }
            if (!string.IsNullOrEmpty(nominaDto.ProvinciaEmpresa))
            {
                report.Parameters["EmpresaDomicilio"].Value += " (" + nominaDto.ProvinciaEmpresa + ")";
            }
            if (!string.IsNullOrEmpty(finiquitoDto.LocalidadTrabajador))
            {
                report.Parameters["Domicilio"].Value += " " + finiquitoDto.LocalidadTrabajador;
            }
            if (!string.IsNullOrEmpty(finiquitoDto.ProvinciaTrabajador))
            {
                report.Parameters["Domicilio"].Value += " (" + finiquitoDto.ProvinciaTrabajador + ")";
            }
            // A placeholder whose source value is missing, such as FechaAlta, Antiguedad,
            // locality, CausaBaja or CodigoContrato, is left in the text as a literal tag.
            textoFiniquito = textoFiniquito.Replace("[FechaInicio]", nominaDto.FechaInicio.ToShortDateString());
            if (nominaDto.FechaAlta.HasValue)
            {
                textoFiniquito = textoFiniquito.Replace("[FechaInicioContrato]", nominaDto.FechaAlta.Value.ToShortDateString());
            }
            textoFiniquito = textoFiniquito.Replace("[FechaFinContrato]", nominaDto.FechaFin.ToShortDateString());
            if (nominaDto.Antiguedad.HasValue)
            {
                textoFiniquito = textoFiniquito.Replace("[FechaAntiguedad]", nominaDto.Antiguedad.Value.ToShortDateString());
            }
            // The day, month and year placeholders use the current clock and thread culture, while
            // the signing line below uses FechaFin.
            textoFiniquito = textoFiniquito.Replace("[Dia]", DateTime.Now.Day.ToString());
            textoFiniquito = textoFiniquito.Replace("[Mes]", DateTime.Now.ToString("MMMM"));
            textoFiniquito = textoFiniquito.Replace("[Anyo]", DateTime.Now.Year.ToString());
            if (!string.IsNullOrEmpty(nominaDto.LocalidadEmpresa))
            {
                textoFiniquito = textoFiniquito.Replace("[PoblacionEmpresa]", nominaDto.LocalidadEmpresa);
            }
            if (!string.IsNullOrEmpty(nominaDto.CausaBaja))
            {
                // The cause is lower-cased and stripped of every full stop before insertion.
                textoFiniquito = textoFiniquito.Replace("[CausaDeBaja]", nominaDto.CausaBaja.ToLower().Replace(".", string.Empty));
            }
            // Replaced unconditionally; a null description simply removes the tag, because
            // String.Replace treats a null replacement as empty.
            textoFiniquito = textoFiniquito.Replace("[DescripcionContrato]", nominaDto.DescripcionContrato);
            if (!string.IsNullOrEmpty(nominaDto.CodigoContrato))
            {
                textoFiniquito = textoFiniquito.Replace("[CodigoContrato]", nominaDto.CodigoContrato);
                // ModalidadContrato is substituted only when CodigoContrato is also non-empty.
                if (nominaDto.ModalidadContrato.HasValue)
                {
                    textoFiniquito = textoFiniquito.Replace("[ModalidadContrato]", nominaDto.ModalidadContrato.Value.GetTranslatedValue(false));
                }
            }
            report.Parameters["Parrafo1"].Value = textoFiniquito.Safe();
            // With FechaFin on day 5 and locality L this gives "En L, a 5 de <month name> de
            // <year>". The month name follows the current thread culture, not cultureCode.
            string fecha = "En " + (!string.IsNullOrEmpty(nominaDto.LocalidadEmpresa) ? nominaDto.LocalidadEmpresa.Safe() : string.Empty) + ", a " + nominaDto.FechaFin.Day.ToString() + " de " + nominaDto.FechaFin.ToString("MMMM") + " de " + nominaDto.FechaFin.Year.ToString();
            report.Parameters["Fecha"].Value = fecha;
            report.Parameters["firma"].Value = nominaDto.FirmaEmpresa != null ? nominaDto.FirmaEmpresa.Data : null;

            // The letter lists the unified salary concepts of the severance receipt, not those of
            // nominaDto.
            report.DataSource = finiquitoDto.ConceptosSalarialesUnificados;

            report.CreateDocument();
            // The pages are copied into a fresh ReportBase, whose pages ExportPdf then appends to
            // its own document.
            reportBase.Pages.AddRange(report.Pages);
            return reportBase;
        }
    }
}
