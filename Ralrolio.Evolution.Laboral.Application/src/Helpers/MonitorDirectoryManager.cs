/*
 * Watches folders on disk and passes each newly created matching file to an import service. The
 * constructor first sets up one RLC watcher for each distinct Siltra installation directory that
 * has an XDCR\RLC subfolder, matching *.xml. Then, when an AEAT folder exists at the root of the
 * system drive, it sets up watchers on that folder for model 111, 190, 216 and 296 files by
 * extension. RLC files go to the RLC reading service, and AEAT files go to the declaration
 * service, whose handler logs failures instead of throwing. Services are resolved from the
 * container at each use rather than stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Helpers;

using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Helpers
{
    public class MonitorDirectoryManager
    {
        /// <summary>
        /// Each access calls the container again, so handlers get whatever instance the container's
        /// registration supplies at event time, not one captured at construction.
        /// </summary>
        private IAutorizadoSistemaRedService AutorizadoSistemaRedService
        {
            get { return ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>(); }
        }
        private ILecturaFicheroRLCService LecturaFicheroRLCService
        {
            get { return ContainerBootstrapper.Resolve<ILecturaFicheroRLCService>(); }
        }
        private IDeclaracionService DeclaracionService
        {
            get { return ContainerBootstrapper.Resolve<IDeclaracionService>(); }
        }

        #region RLC

        /// <summary>
        /// Filled by InitializeMonitorDirectorySiltraRLC with at most one watcher per distinct
        /// installation directory; empty when no directory qualifies.
        /// </summary>
        private IList<MonitorDirectory> MonitorDirectoryRLCList
        { get; set; }

        /// <summary>
        /// Each AEAT watcher below stays null unless its model subfolder existed when the
        /// constructor ran.
        /// </summary>
        private MonitorDirectory MonitorDirectory111AEAT
        { get; set; }

        private MonitorDirectory MonitorDirectory111Navarra
        { get; set; }

        private MonitorDirectory MonitorDirectory111Guipuzcoa
        { get; set; }

        private MonitorDirectory MonitorDirectory111Vizcaya
        { get; set; }

        private MonitorDirectory MonitorDirectory111Alava
        { get; set; }

        private MonitorDirectory MonitorDirectory111
        { get; set; }

        private MonitorDirectory MonitorDirectory216AEAT
        { get; set; }

        private MonitorDirectory MonitorDirectory190AEAT
        { get; set; }

        private MonitorDirectory MonitorDirectory190Navarra
        { get; set; }

        private MonitorDirectory MonitorDirectory190Guipuzcoa
        { get; set; }

        private MonitorDirectory MonitorDirectory190Vizcaya
        { get; set; }

        private MonitorDirectory MonitorDirectory190Alava
        { get; set; }

        private MonitorDirectory MonitorDirectory296AEAT
        { get; set; }

        #endregion

        /// <summary>
        /// Runs both setups synchronously, RLC first. Any exception from the service query or the
        /// directory checks propagates out of the constructor, and folders created later are not
        /// picked up because the checks are not repeated.
        /// </summary>
        public MonitorDirectoryManager()
        {


            InitializeMonitorDirectorySiltraRLC();

            InitializeMonitorDirectoryAEAT();
        }

        private void InitializeMonitorDirectorySiltraRLC()
        {
            // Lanzar monitorizacion para empresas con descarga xml siltra.
            MonitorDirectoryRLCList = new List<MonitorDirectory>();
            // Null and empty paths are dropped, but whitespace-only ones are not. Distinct
            // compares with the default case-sensitive string comparer, so "C:\Siltra" and
            // "c:\Siltra" would each get a watcher for the same folder.
            var empresasDirectorio = AutorizadoSistemaRedService.GetAll().Where(x => x.DirectorioInstalacionSiltra != null && x.DirectorioInstalacionSiltra != string.Empty).Select(x=>x.DirectorioInstalacionSiltra).Distinct().ToList();

            foreach (var empresa in empresasDirectorio)
            {

                if (Directory.Exists(empresa)) // solo si el directorio existe creamos el monitor
                {
                    // For an installation directory "C:\Siltra" this yields "C:\Siltra\XDCR\RLC\";
                    // the second Exists check skips installations that lack that subfolder.
                    var directorio = string.Format("{0}\\XDCR\\RLC\\", empresa);

                    if (Directory.Exists(directorio)) // solo si el directorio existe creamos el monitor
                    {
                        var monitorDirectoryRLC = new MonitorDirectory(directorio, "*.xml");
                        monitorDirectoryRLC.OnCreated += monitorDirectory_OnCreatedRLC;

                        MonitorDirectoryRLCList.Add(monitorDirectoryRLC);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the AEAT handler, this one has no try/catch, so an exception from the import
        /// reaches whatever raised OnCreated.
        /// </summary>
        private void monitorDirectory_OnCreatedRLC(object source, FileSystemEventArgs e)
        {
            LecturaFicheroRLCService.UpDocumentoLaboralRLCAsesorDesk(e.FullPath, false);
        }

        private void InitializeMonitorDirectoryAEAT()
        {
            // GetPathRoot of the system directory gives the system drive root, for example "C:\",
            // which yields "C:\AEAT".
            var directorioRaiz = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "AEAT");

            if (Directory.Exists(directorioRaiz)) // solo si el directorio existe creamos el monitor
            {
                var mod111 = Path.Combine(directorioRaiz, "111");
                var mod190 = Path.Combine(directorioRaiz, "190");
                var mod216 = Path.Combine(directorioRaiz, "216");
                var mod296 = Path.Combine(directorioRaiz, "296");


                // The model subfolder's existence only decides whether watchers are created; they
                // watch the AEAT root itself, one per extension pattern, so "*.111" and each
                // regional variant such as "*.111Navarra" has its own watcher.
                if (Directory.Exists(mod111))
                {
                    MonitorDirectory111AEAT = new MonitorDirectory(directorioRaiz, "*.111");
                    MonitorDirectory111AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;

                    MonitorDirectory111Navarra = new MonitorDirectory(directorioRaiz, "*.111Navarra");
                    MonitorDirectory111Navarra.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    MonitorDirectory111Guipuzcoa = new MonitorDirectory(directorioRaiz, "*.111Guipuzcoa");
                    MonitorDirectory111Guipuzcoa.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    MonitorDirectory111Vizcaya = new MonitorDirectory(directorioRaiz, "*.111Vizcaya");
                    MonitorDirectory111Vizcaya.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    MonitorDirectory111Alava = new MonitorDirectory(directorioRaiz, "*.111Alava");
                    MonitorDirectory111Alava.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }

                if (Directory.Exists(mod216))
                {
                    MonitorDirectory216AEAT = new MonitorDirectory(directorioRaiz, "*.216");
                    MonitorDirectory216AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }

                if (Directory.Exists(mod190))
                {
                    MonitorDirectory190AEAT = new MonitorDirectory(directorioRaiz, "*.190");
                    MonitorDirectory190AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;

                    MonitorDirectory190Navarra = new MonitorDirectory(directorioRaiz, "*.190Navarra");
                    MonitorDirectory190Navarra.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    MonitorDirectory190Guipuzcoa = new MonitorDirectory(directorioRaiz, "*.190Guipuzcoa");
                    MonitorDirectory190Guipuzcoa.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    MonitorDirectory190Vizcaya = new MonitorDirectory(directorioRaiz, "*.190Vizcaya");
                    MonitorDirectory190Vizcaya.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    MonitorDirectory190Alava = new MonitorDirectory(directorioRaiz, "*.190Alava");
                    MonitorDirectory190Alava.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }

                if (Directory.Exists(mod296))
                {
                    MonitorDirectory296AEAT = new MonitorDirectory(directorioRaiz, "*.296");
                    MonitorDirectory296AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }
            }
        }

        /// <summary>
        /// Every AEAT watcher shares this handler, so the model or region reaches the declaration
        /// service only through the file path.
        /// </summary>
        private void MonitorDirectoryAEAT_OnCreated(object source, FileSystemEventArgs e)
        {
            // Any failure while importing a declaration is logged and not rethrown, so one bad
            // file does not stop the watcher.
            try
            {
                #region Declaraciones Laborales

                DeclaracionService.UpDocumentoLaboralDeclaracionAsesorDesk(e.FullPath);

                #endregion
            }
            catch (Exception ex)
            {
                Ralrolio.Core.Infraestructure.CrossCutting.Logging.LoggerManager.GetLogger<MonitorDirectoryManager>().Error("Declaration file '" + e.FullPath + "' could not be stored", ex);
            }
        }
    }
}
