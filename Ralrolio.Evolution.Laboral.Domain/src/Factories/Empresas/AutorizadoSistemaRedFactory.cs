using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Empresas
{
    public static class AutorizadoSistemaRedFactory
    {
        /// <summary>
        /// Authorized submitter defaults: authorization date is now (UTC) and every file folder
        /// sits on the drive root of the system directory.
        /// </summary>
        public static AutorizadoSistemaRed CreateAutorizadoSistemaRed()
        {
            var result = new AutorizadoSistemaRed()
                 .WithFechaAutorizacion(DateTime.UtcNow);

            // GetPathRoot gives the drive root, for example "C:\", so the folders follow the drive
            // Windows runs from (the separator keeps the root "/" where the system directory is
            // empty, as under Mono).
            var defaultDrive = System.IO.Path.GetPathRoot(Environment.SystemDirectory + System.IO.Path.DirectorySeparatorChar);
            result.DirectorioFicherosFan = System.IO.Path.Combine(defaultDrive, ConstantesSiltra.DefaultDirectorioFicherosFan);
            result.DirectorioFicherosAfi = System.IO.Path.Combine(defaultDrive, ConstantesSiltra.DefaultDirectorioFicherosAfi);
            result.DirectorioFicherosFdi = System.IO.Path.Combine(defaultDrive, ConstantesSiltra.DefaultDirectorioFicherosFdi);
            result.DirectorioFicherosCra = System.IO.Path.Combine(defaultDrive, ConstantesSiltra.DefaultDirectorioFicherosCra);
            result.DirectorioInstalacionSiltra = System.IO.Path.Combine(defaultDrive, ConstantesSiltra.DefaultDirectorySiltra);
            return result;
        }
    }
}
