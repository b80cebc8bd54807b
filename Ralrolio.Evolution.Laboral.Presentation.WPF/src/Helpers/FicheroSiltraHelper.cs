/*
 * Writes one kind of SILTRA request file to disk and can launch the SILTRA application. The kind
 * depends on the constructor that built the instance: bases, draft request, worker sections,
 * confirmation or calculations. Each constructor stores one service and sets the file-name prefix,
 * the external-reference prefix, UTF-8 encoding and the configured subfolder. A Generar call
 * builds the file name once through GenerarFileName. It then asks the stored service for the
 * content, passing the same external reference, writes that content and returns the full path, or
 * null when the service returns no content. The name and reference stay cached on the instance, so
 * repeated calls overwrite the same file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class FicheroSiltraHelper
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// Bounds for the random number in the external reference; Random.Next excludes the upper
        /// bound, so the number runs from 1000000 to 9999998 and always has seven digits.
        /// </summary>
        private const int MinRefExt = 1000000;
        private const int MaxRefExt = 9999999;
        /// <summary>
        /// Backing field for ReferenciaExterna; the Generar methods pass this field to their
        /// service, so the reference inside the content matches the one in the file name.
        /// </summary>
        private string referenciaExterna;
        #endregion

        #region PROPERTIES
        public IFicheroBasesService FicheroBasesService { get; set; }
        protected string PrefixReferenciaExterna { get; set; }
        public TipoLiquidacion Tipo { get; set; }
        public DateTime PeriodoDesde { get; set; }
        public DateTime PeriodoHasta { get; set; }
        public TipoLiquidacion Tipo2 { get; set; }
        protected string PrefixFileName { get; set; }
        protected Encoding Encoding { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Subfolder under the sender's SILTRA install folder; every constructor reads the same
        /// configuration key, so all request kinds land in one folder.
        /// </summary>
        protected string SubCarpeta { get; set; }

        /// <summary>
        /// The first read generates a reference when none is set; a value set beforehand is kept by
        /// the first pass of GenerarFileName.
        /// </summary>
        public string ReferenciaExterna
        {
            get

            {
                if (string.IsNullOrEmpty(referenciaExterna))
                {
                    GenerarReferenciaExterna();
                }

                return referenciaExterna;
            }
            set { referenciaExterna = value; }
        }

        /// <summary>
        /// Filled by the Generar methods from the chosen sender; while it is empty ObtenerPath
        /// returns null and so FullFileName is null.
        /// </summary>
        public string DirectorioInstalacionSiltra { get; set; }

        /// <summary>
        /// Null while either the folder or FileName is missing; the Generar methods test it to
        /// decide whether a name must still be built.
        /// </summary>
        public string FullFileName
        {
            get
            {
                // ObtenerPath runs twice here and creates the folder when it is missing, so
                // reading this property touches the disk.
                if (ObtenerPath() == null || FileName == null)
                {
                    return null;
                }

                return Path.Combine(ObtenerPath(), FileName);
            }
        }
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Only this constructor sets FicheroBasesService, which both GenerarFicheroBases and
        /// EjecutarSiltraApp call.
        /// </summary>
        public FicheroSiltraHelper(IFicheroBasesService ficheroBasesService)
        {
            FicheroBasesService = ficheroBasesService;
            Encoding = Encoding.GetEncoding("UTF-8");
            PrefixFileName = ConstantesSiltra.prefixFileNameBases;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtBases;
            SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud");
        }
        #endregion

        #region PUBLIC METHODS

        public string GenerarFicheroBases(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, 
            TipoLiquidacionFiltroEnum liquidacion, bool indicadorRectificacion, bool solicitudRecepcionRNT, 
            bool rectificacionFueraPlazo, string numeroLiquidacion, IList<EmpresaBasesDto> empresas, IList<TrabajadorBasesDto> trabajadores, 
            IList<EmpresaSolicitudBorradorDto> empresasBorrador, bool incluirTrabajadoresPracticas)
        {
            // The folder must be set before FullFileName can be anything but null.
            DirectorioInstalacionSiltra = FicheroBasesService.GetAutorizadoSistemaRed(autorizadoSistemaRedId).DirectorioInstalacionSiltra;

            PeriodoDesde = fechaInicio;
            PeriodoHasta = fechaFin;

            TipoLiquidacionEnum tipo;
            TipoLiquidacionEnum? tipo2;

            // Example: the L00yL13 filter yields L00 and L13, and both appear in the file name.
            GetTiposLiquidacionBases(liquidacion, out tipo, out tipo2);

            Tipo = new TipoLiquidacion(tipo);

            // When the filter maps to a single type, Tipo2 keeps its previous value; on a fresh
            // instance that value is null and the name carries one type.
            if (tipo2 != null)
            {
                Tipo2 = new TipoLiquidacion(tipo2.Value);
            }

            // The name carries the liquidation types set just above. Once FullFileName is set,
            // later calls reuse it and overwrite the same file.
            if (string.IsNullOrEmpty(FullFileName))
            {
                GenerarFileName();
            }

            // Passes the field rather than the property; on a repeat call it still holds the
            // reference that is already in the cached name.
            var content = FicheroBasesService.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, 
                liquidacion, indicadorRectificacion, solicitudRecepcionRNT, empresas, trabajadores, out empresasBorrador);

            // With null content nothing is written and null is returned, but the generated name
            // stays cached for the next call.
            if (content != null)
            {
                // Append is false, so an existing file with this name is replaced.
                using (var fichSol = new StreamWriter(FullFileName, false, Encoding))
                {
                    fichSol.Write(content);
                    fichSol.Close();
                }
            }
            else
            {
                return null;
            }

            return FullFileName;

        }

        /// <summary>
        /// Maps the screen filter to one liquidation type, or to two for the combined filters.
        /// </summary>
        private void GetTiposLiquidacionBases(TipoLiquidacionFiltroEnum liquidacion, out TipoLiquidacionEnum liquidacion1, out TipoLiquidacionEnum? liquidacion2)
        {
            // L00yL13 and Todas produce the same pair of types.
            if (liquidacion == TipoLiquidacionFiltroEnum.L00yL13)
            {
                liquidacion1 = TipoLiquidacionEnum.L00;
                liquidacion2 = TipoLiquidacionEnum.L13;
                return;
            }

            if (liquidacion == TipoLiquidacionFiltroEnum.Todas)
            {
                liquidacion1 = TipoLiquidacionEnum.L00;
                liquidacion2 = TipoLiquidacionEnum.L13;
                return;
            }

            // Example of the shift: a filter whose numeric value is 5 becomes the liquidation type
            // with value 3.
            liquidacion1 = (TipoLiquidacionEnum) (liquidacion - 2); //porque el origen del filtro en la Pantalla es distinto
            liquidacion2 = null;
        }

        /// <summary>
        /// Builds FileName as prefix, type part, separator, period, separator, reference and
        /// extension, and retries with a new reference while a file of that name already exists.
        /// </summary>
        private string GenerarFileName()
        {
            // On the first pass this is false, which keeps any reference set earlier; each retry
            // forces a fresh random number.
            var refExtInUse = false;

            do
            {
                GenerarReferenciaExterna(refExtInUse);

                var tipo = ObtenerTipoEnNombreFichero();
                var periodo = ObtenerPeriodoEnNombreFichero();

                FileName = PrefixFileName + tipo
                                          + ConstantesSiltra.separatorFileName + periodo
                                          + ConstantesSiltra.separatorFileName + ReferenciaExterna
                                          + ConstantesSiltra.extensionFicherosSolicitud;

                // The loop ends after one pass when ObtenerPath is null, because no folder exists
                // to check for a clash.
                refExtInUse = true;

            } while (ObtenerPath() != null && File.Exists(FullFileName));

            return FileName;
        }

        /// <summary>
        /// The request files go under the SILTRA folder of the chosen sender, as the bases file does.
        /// </summary>
        private void ObtenerDirectorioInstalacionSiltra(IFicheroSiltraService service, int autorizadoSistemaRedId)
        {
            // First throws InvalidOperationException when no sender in the service's list has this
            // Id.
            DirectorioInstalacionSiltra = service.GetAutorizadosSistemaRed().First(a => a.Id == autorizadoSistemaRedId).DirectorioInstalacionSiltra;
        }

        /// <summary>
        /// Returns the install folder combined with SubCarpeta and creates that directory; returns
        /// null when no install folder is set.
        /// </summary>
        private string ObtenerPath()
        {
            string dirSolicitudSiltra = null;
            if (!string.IsNullOrEmpty(DirectorioInstalacionSiltra))
            {

                if (string.IsNullOrEmpty(DirectorioInstalacionSiltra))
                {
                    throw new Exception(ResourceProviderFactory.TranslateLabel("AutorizadoNoRutaSiltra"));
                }

                // SubCarpeta must be non-null here, because Path.Combine throws on a null part.
                dirSolicitudSiltra = Path.Combine(DirectorioInstalacionSiltra, SubCarpeta);
                // CreateDirectory does nothing when the folder already exists, so repeated reads
                // only create it once.
                Directory.CreateDirectory(dirSolicitudSiltra);
            }

            return dirSolicitudSiltra;
        }

        /// <summary>
        /// With forceNew the current reference is replaced; otherwise only an empty one is filled.
        /// The result is the prefix followed by the seven-digit number.
        /// </summary>
        private void GenerarReferenciaExterna(bool forceNew = false)
        {
            if (string.IsNullOrEmpty(referenciaExterna) | forceNew)
            {
                referenciaExterna = PrefixReferenciaExterna + new Random().Next(MinRefExt, MaxRefExt);
            }
        }

        /// <summary>
        /// Returns the separator plus Tipo, and the separator plus Tipo2 when set, using their
        /// string forms; when Tipo is null the result is null, and the concatenation in
        /// GenerarFileName adds nothing.
        /// </summary>
        private string ObtenerTipoEnNombreFichero()
        {
            string tipo = null;

            if (Tipo != null)
            {
                tipo = ConstantesSiltra.separatorFileName + Tipo;

                if (Tipo2 != null)
                {
                    tipo += ConstantesSiltra.separatorFileName + Tipo2;
                }
            }

            return tipo;
        }

        /// <summary>
        /// A range within one month gives that month as "MMyyyy"; a range that spans months gives
        /// "MMyyyy_a_MMyyyy", with the start month first.
        /// </summary>
        private string ObtenerPeriodoEnNombreFichero()
        {
            if (PeriodoDesde.ToString("MMyyyy") == PeriodoHasta.ToString("MMyyyy"))
            {
                // Both dates are still at their default when nothing assigned them, because only
                // GenerarFicheroBases sets the period; the current time as "HHmmss" then takes the
                // place of the period.
                if (PeriodoDesde == new DateTime(1, 1, 1))
                {
                    return DateTime.Now.ToString("HHmmss");
                }

                return PeriodoDesde.ToString("MMyyyy");
            }

            return PeriodoDesde.ToString("MMyyyy") + "_a_" + PeriodoHasta.ToString("MMyyyy");
        }

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Draft-request constructor; it builds names with the draft prefixes.
        /// </summary>
        public FicheroSiltraHelper(IFicheroSolicitudBorradorService ficheroSolicitudBorradorService)
        {
            FicheroSolicitudBorradorService = ficheroSolicitudBorradorService;
            Encoding = Encoding.GetEncoding("UTF-8");
            PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudBorrador;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudBorrador;
            SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud");
        }
        #endregion

        #region PROPERTIES
        public IFicheroSolicitudBorradorService FicheroSolicitudBorradorService { get; set; }
        #endregion

        #region FUNCIONES PUBLICAS

        /// <summary>
        /// Finds the install folder in the service's sender list, then follows the same name,
        /// content and write steps as the bases method.
        /// </summary>
        public string GenerarFicheroSolicitud(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion,
            IList<EmpresaSolicitudBorradorDto> empresas, bool solicitudRecepcionRNT)
        {
            ObtenerDirectorioInstalacionSiltra(FicheroSolicitudBorradorService, autorizadoSistemaRedId);

            if (string.IsNullOrEmpty(FullFileName))
            {
                GenerarFileName();
            }

            var content = FicheroSolicitudBorradorService.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, empresas
            , solicitudRecepcionRNT);

            if (content != null)
            {
                using (var fichSol = new StreamWriter(FullFileName, false, Encoding))
                {
                    fichSol.Write(content);
                    fichSol.Close();
                }
            }
            else
            {
                return null;
            }

            return FullFileName;

        }

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Worker-sections constructor; its service is private, so only
        /// GenerarFicheroEmpresaSolicitudTram uses it.
        /// </summary>
        public FicheroSiltraHelper(IFicheroSolicitudTrabTramosService ficheroSolicitudTrabTramosService)
        {
            FicheroSolicitudTrabTramosService = ficheroSolicitudTrabTramosService;
            Encoding = Encoding.GetEncoding("UTF-8");
            PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudTrabTramos;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudTrabTramos;
            SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud");
        }
        #endregion

        #region PROPERTIES

        private IFicheroSolicitudTrabTramosService FicheroSolicitudTrabTramosService { get; set; }

        #endregion

        #region FUNCIONES PUBLICAS

        /// <summary>
        /// Same flow as the draft request, with the control date passed on to the service.
        /// </summary>
        public string GenerarFicheroEmpresaSolicitudTram(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin,
            TipoLiquidacionEnum liquidacion, DateTime fechaControl, IList<EmpresaSolicitudTrabTramosDto> empresas)
        {
            ObtenerDirectorioInstalacionSiltra(FicheroSolicitudTrabTramosService, autorizadoSistemaRedId);

            if (string.IsNullOrEmpty(FullFileName))
            {
                GenerarFileName();
            }

            var content = FicheroSolicitudTrabTramosService.GenerarFichero(
                autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, fechaControl, empresas);

            if (content != null)
            {
                using (var fichSol = new StreamWriter(FullFileName, false, Encoding))
                {
                    fichSol.Write(content);
                    fichSol.Close();
                }
            }
            else
            {
                return null;
            }

            return FullFileName;
        }

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Confirmation constructor; it builds names with the confirmation prefixes.
        /// </summary>
        public FicheroSiltraHelper(IFicheroSolicitudConfirmacionService ficheroSolicitudConfirmacionService)
        {
            FicheroSolicitudConfirmacionService = ficheroSolicitudConfirmacionService;
            Encoding = Encoding.GetEncoding("UTF-8");
            PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudConfirmacion;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudConfirmacion;
            SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud");
        }
        #endregion

        #region PROPERTIES

        private IFicheroSolicitudConfirmacionService FicheroSolicitudConfirmacionService { get; set; }

        #endregion

        #region FUNCIONES PUBLICAS

        /// <summary>
        /// Does not look up the sender's folder: FullFileName depends on a
        /// DirectorioInstalacionSiltra this instance already holds.
        /// </summary>
        public string GenerarFicheroSolicitudConfirmacion(int autorizadoSistemaRedId, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta, 
            bool solicitudRecepcionRNT)
        {
            if (string.IsNullOrEmpty(FullFileName))
            {
                GenerarFileName();
            }

            var content = FicheroSolicitudConfirmacionService.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, ficherosRespuesta, solicitudRecepcionRNT);

            if (content != null)
            {
                using (var fichSol = new StreamWriter(FullFileName, false, Encoding))
                {
                    fichSol.Write(content);
                    fichSol.Close();
                }
            }
            else
            {
                return null;
            }

            return FullFileName;

        }

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Calculations constructor, shared by both GenerarFicheroSolicitudCalculos overloads.
        /// </summary>
        public FicheroSiltraHelper(IFicheroSolicitudCalculosService ficheroSolicitudCalculosService)
        {
            FicheroSolicitudCalculosService = ficheroSolicitudCalculosService;
            Encoding = Encoding.GetEncoding("UTF-8");
            PrefixFileName = ConstantesSiltra.prefixFileNameSolicitudCalculos;
            PrefixReferenciaExterna = ConstantesSiltra.prefixRefExtSolicitudCalculos;
            SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud");
        }
        #endregion

        #region PROPERTIES

        private IFicheroSolicitudCalculosService FicheroSolicitudCalculosService { get; set; }

        #endregion

        #region FUNCIONES PUBLICAS

        /// <summary>
        /// Overload built from dates, liquidation type, accrual period and companies; it looks up
        /// the sender's folder first.
        /// </summary>
        public string GenerarFicheroSolicitudCalculos(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, 
            TipoLiquidacionEnum liquidacion, DateTime periodoDeDevengo, IList<EmpresaSolicitudCalculosDto> empresas)
        {
            ObtenerDirectorioInstalacionSiltra(FicheroSolicitudCalculosService, autorizadoSistemaRedId);

            if (string.IsNullOrEmpty(FullFileName))
            {
                GenerarFileName();
            }

            var content = FicheroSolicitudCalculosService.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, 
                fechaInicio, fechaFin, liquidacion, periodoDeDevengo, empresas);

            if (content != null)
            {
                using (var fichSol = new StreamWriter(FullFileName, false, Encoding))
                {
                    fichSol.Write(content);
                    fichSol.Close();
                }
            }
            else
            {
                return null;
            }

            return FullFileName;
        }

        /// <summary>
        /// Overload built from response files; like the confirmation method, it relies on the
        /// folder this instance already holds.
        /// </summary>
        public string GenerarFicheroSolicitudCalculos(int autorizadoSistemaRedId, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta)
        {
            if (string.IsNullOrEmpty(FullFileName))
            {
                GenerarFileName();
            }

            var content = FicheroSolicitudCalculosService.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, ficherosRespuesta);

            if (content != null)
            {
                using (var fichSol = new StreamWriter(FullFileName, false, Encoding))
                {
                    fichSol.Write(content);
                    fichSol.Close();
                }
            }
            else
            {
                return null;
            }

            return FullFileName;
        }

        /// <summary>
        /// Starts SILTRA.jar with java in the sender's folder, with no window, and does not wait
        /// for it to finish. It does nothing when the sender lookup returns null and throws
        /// FileNotFoundException carrying the jar path when the jar is missing.
        /// </summary>
        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            var autorizadoSistemaRed = FicheroBasesService.GetAutorizadoSistemaRed(autorizadoSistemaRedId);
            if (autorizadoSistemaRed != null)
            {
                var rutaSiltra = autorizadoSistemaRed.DirectorioInstalacionSiltra;

                var fileJar = Path.Combine(rutaSiltra, "SILTRA.jar");

                if (File.Exists(fileJar))
                {
                    var oProceso = new Process();

                    // A double-quote character that wraps the jar path, so a path containing
                    // spaces stays one argument.
                    string login = '"'.ToString();

                    oProceso.StartInfo.WorkingDirectory = rutaSiltra;
                    oProceso.StartInfo.FileName = "java";
                    oProceso.StartInfo.Arguments = "-jar " + login + fileJar + login;

                    oProceso.StartInfo.CreateNoWindow = true;
                    oProceso.StartInfo.UseShellExecute = false;

                    oProceso.Start();
                }
                else { throw new FileNotFoundException(fileJar); }
            }
        }

        #endregion
    }
}
