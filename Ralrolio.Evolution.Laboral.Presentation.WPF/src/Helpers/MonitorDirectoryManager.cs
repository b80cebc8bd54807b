/*
 * Watches folders for newly created files and hands each one to the importer that stores it. On
 * construction it loads every authorised system-network record through the container-resolved
 * service and builds one XML watcher per distinct existing Siltra RLC folder. It then creates
 * watchers on the AEAT folder of the system drive for each declaration model whose subfolder
 * exists. RLC files go to LecturaFicheroRLCHelper and declaration files go to DeclaracionHelper;
 * both handlers receive only the created file's full path. The container must already resolve
 * these services when the manager is constructed, because the constructor calls them immediately.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class MonitorDirectoryManager
    {
        #region Properties

        /// <summary>
        /// Resolves from the container on each access; nothing is cached in this class.
        /// </summary>
        private IAutorizadoSistemaRedService AutorizadoSistemaRedService
        {
            get { return ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>(); }
        }

        /// <summary>
        /// Expression-bodied, so every access constructs a new helper, and the RLC handler gets a
        /// fresh instance for each created file.
        /// </summary>
        private LecturaFicheroRLCHelper LecturaFicheroRLCHelper => new LecturaFicheroRLCHelper();


        private IDeclaracionService DeclaracionService => ContainerBootstrapper.Resolve<IDeclaracionService>();


        #endregion

        #region Monitors
        /// <summary>
        /// Holds one watcher per distinct Siltra installation whose XDCR\RLC subfolder exists. It
        /// is empty when none qualify and is not null once the constructor completes.
        /// </summary>
        private IList<MonitorDirectory> MonitorDirectoryRLCList { get; set; }

        /// <summary>
        /// The AEAT watchers are kept in properties so the manager holds a reference to each for
        /// its own lifetime. A property stays null when its model's subfolder was missing at
        /// startup.
        /// </summary>
        private MonitorDirectory MonitorDirectory111AEAT { get; set; }

        private MonitorDirectory MonitorDirectory111Navarra { get; set; }
        private MonitorDirectory MonitorDirectory111Guipuzcoa { get; set; }
        private MonitorDirectory MonitorDirectory111Vizcaya { get; set; }
        private MonitorDirectory MonitorDirectory111Alava { get; set; }
        private MonitorDirectory MonitorDirectory111 { get; set; }
        private MonitorDirectory MonitorDirectory216AEAT { get; set; }
        private MonitorDirectory MonitorDirectory190AEAT { get; set; }
        private MonitorDirectory MonitorDirectory190Navarra { get; set; }
        private MonitorDirectory MonitorDirectory190Guipuzcoa { get; set; }
        private MonitorDirectory MonitorDirectory190Vizcaya { get; set; }
        private MonitorDirectory MonitorDirectory190Alava { get; set; }
        private MonitorDirectory MonitorDirectory296AEAT { get; set; }
        
        #endregion


        /// <summary>
        /// RLC setup runs first, then AEAT setup. An exception from the service call in the RLC
        /// step aborts construction before any AEAT watcher exists.
        /// </summary>
        public MonitorDirectoryManager()
        {
            //Inicializacion Monitor Directorio SiltraRLC
            InitializeMonitorDirectorySiltraRLC();

            //Inicializacion Monitor Directorios AEAT
            InitializeMonitorDirectoryAEAT();

        }


        #region SiltraRLC
        private void InitializeMonitorDirectorySiltraRLC()
        {
            MonitorDirectoryRLCList = new List<MonitorDirectory>();

            // Every authorised record is loaded, and several records can name the same
            // installation folder, which is why Distinct is applied below.
            var autorizadosSistemaRedDto = AutorizadoSistemaRedService.GetAll();
            // Null and empty folders are dropped. Distinct compares strings exactly, so paths that
            // differ only in letter case or a trailing backslash stay separate entries.
            var distinctDirectorioInstalacionSiltraList =
                                    autorizadosSistemaRedDto.Where(x => x.DirectorioInstalacionSiltra != null
                                    && x.DirectorioInstalacionSiltra != string.Empty).Select(x => x.DirectorioInstalacionSiltra).Distinct().ToList();

            foreach (var directorioInstalacionSiltra in distinctDirectorioInstalacionSiltraList)
            {
                if (Directory.Exists(directorioInstalacionSiltra))
                {
                    // Example: an installation at C:\Siltra gives C:\Siltra\XDCR\RLC\. Folders
                    // missing at either level are skipped silently, and existence is checked only
                    // here, so folders created later are not watched by this manager.
                    var directorioInstalacionSiltraRLC = string.Format("{0}\\XDCR\\RLC\\", directorioInstalacionSiltra);

                    if (Directory.Exists(directorioInstalacionSiltraRLC))
                    {
                        var monitorDirectory = new MonitorDirectory(directorioInstalacionSiltraRLC, "*.xml");
                        monitorDirectory.OnCreated += monitorDirectory_OnCreatedRLC;
                        MonitorDirectoryRLCList.Add(monitorDirectory);
                    }
                }
            }
        }


        private void monitorDirectory_OnCreatedRLC(object source, FileSystemEventArgs e)
        {
            // The property getter builds a new helper for each event, and this handler does not
            // catch exceptions from it.
            LecturaFicheroRLCHelper.UpDocumentoLaboralRLCAsesorDesk(e.FullPath, false);
        }
        #endregion

        #region AEAT

        private void InitializeMonitorDirectoryAEAT()
        {
            // Example: a system directory of C:\Windows\system32 has the root C:\, which gives
            // C:\AEAT. Nothing is watched when that folder is absent.
            var defaultDrive = Path.GetPathRoot(Environment.SystemDirectory);
            var directorioInstalacionAEATDeclaracion = Path.Combine(defaultDrive, "AEAT");
            

            if (Directory.Exists(directorioInstalacionAEATDeclaracion))
            {
                // The model subfolders only decide which watchers are created. Every watcher below
                // is placed on the AEAT root itself and picks its model by extension filter, so a
                // new C:\AEAT\x.190Vizcaya matches only *.190Vizcaya.
                var directorioInstalacionAEAT111 = Path.Combine(directorioInstalacionAEATDeclaracion, "111");
                var directorioInstalacionAEAT190 = Path.Combine(directorioInstalacionAEATDeclaracion, "190");
                var directorioInstalacionAEAT216 = Path.Combine(directorioInstalacionAEATDeclaracion, "216");
                var directorioInstalacionAEAT296 = Path.Combine(directorioInstalacionAEATDeclaracion, "296");

                //Monitor 111 a AEAT
                if (Directory.Exists(directorioInstalacionAEAT111))
                {
                    // Model 111 gets five watchers, one for the plain extension and one for each
                    // regional suffix, and all of them share one handler.
                    MonitorDirectory111AEAT = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.111");
                    MonitorDirectory111AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;

                    MonitorDirectory111Navarra = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.111Navarra");
                    MonitorDirectory111Navarra.OnCreated += MonitorDirectoryAEAT_OnCreated;

                    MonitorDirectory111Guipuzcoa = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.111Guipuzcoa");
                    MonitorDirectory111Guipuzcoa.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    
                    MonitorDirectory111Vizcaya = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.111Vizcaya");
                    MonitorDirectory111Vizcaya.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    
                    MonitorDirectory111Alava = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.111Alava");
                    MonitorDirectory111Alava.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }

                //Monitor 216 a AEAT
                if (Directory.Exists(directorioInstalacionAEAT216))
                {
                    // Models 216 and 296 each get a single plain-extension watcher with no
                    // regional variants.
                    MonitorDirectory216AEAT = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.216");
                    MonitorDirectory216AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }

                //Monitor 190 a AEAT
                if (Directory.Exists(directorioInstalacionAEAT190))
                {
                    // Model 190 follows the same pattern as 111, with the plain extension plus
                    // four regional suffixes, gated by the 190 subfolder.
                    MonitorDirectory190AEAT = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.190");
                    MonitorDirectory190AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;

                    MonitorDirectory190Navarra = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.190Navarra");
                    MonitorDirectory190Navarra.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    
                    MonitorDirectory190Guipuzcoa = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.190Guipuzcoa");
                    MonitorDirectory190Guipuzcoa.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    
                    MonitorDirectory190Vizcaya = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.190Vizcaya");
                    MonitorDirectory190Vizcaya.OnCreated += MonitorDirectoryAEAT_OnCreated;
                    
                    MonitorDirectory190Alava = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.190Alava");
                    MonitorDirectory190Alava.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }

                //Monitor 296 a AEAT
                if (Directory.Exists(directorioInstalacionAEAT296))
                {
                    MonitorDirectory296AEAT = new MonitorDirectory(directorioInstalacionAEATDeclaracion, "*.296");
                    MonitorDirectory296AEAT.OnCreated += MonitorDirectoryAEAT_OnCreated;
                }
            }
        }

        private void MonitorDirectoryAEAT_OnCreated(object source, FileSystemEventArgs e)
        {
            // Failures while filing a declaration are logged and not rethrown so one bad file does
            // not stop the watcher or surface on its thread.
            try
            {
                // A new DeclaracionHelper is built for each file with a freshly resolved service,
                // so events share no state.
                var declaracionHelper = new DeclaracionHelper(DeclaracionService);
                declaracionHelper.UpDocumentoLaboralDeclaracionAsesorDesk(e.FullPath);
            }
            catch (Exception ex)
            {
                // The message includes the full path so the failing file can be found, and the
                // exception is passed along for its details.
                Ralrolio.Core.Infraestructure.CrossCutting.Logging.LoggerManager.GetLogger<MonitorDirectoryManager>().Error("Declaration file '" + e.FullPath + "' could not be stored", ex);
            }
        }

        #endregion

    }
}
