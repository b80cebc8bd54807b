/*
 * Lists the .msj response files in a sender's SILTRA received-files subfolder that belong to that
 * sender. ObtenerFicheros returns an empty collection unless the sender, its install folder and
 * the subfolder name are all present and both folders exist. When a period is given, it keeps only
 * files last written within that month. A file is kept when its fifth line holds "ETIFIE" and the
 * sender's authorization key. Each kept file is stamped with its read time when the list of
 * already-read files from the lecture service has an entry with the same name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class LecturaFicheroINSSEmpresaHelper
    {
        public IList<FicheroRespuestaDto> ObtenerFicheros(AutorizadoSistemaRedDto autorizado, DateTime? periodo, string Siltra_Subcarpeta_Ficheros_Recibidos)
        {
            IList<FicheroRespuestaDto> result = new ObservableCollection<FicheroRespuestaDto>();
            var directorioSiltra = string.Empty;

            if (autorizado != null && !string.IsNullOrEmpty(autorizado.DirectorioInstalacionSiltra) && Directory.Exists(autorizado.DirectorioInstalacionSiltra) && !string.IsNullOrEmpty(Siltra_Subcarpeta_Ficheros_Recibidos))
            {
                directorioSiltra = Path.Combine(autorizado.DirectorioInstalacionSiltra, Siltra_Subcarpeta_Ficheros_Recibidos);

                if (Directory.Exists(directorioSiltra))
                {
                    var pathDirectorio = new DirectoryInfo(directorioSiltra);
                    // The extension comparison is ordinal and case-sensitive, so ".MSJ" files are
                    // skipped.
                    IList<FileInfo> ficherosEnDirectorio = pathDirectorio.GetFiles().ToList().Where(x => x.Extension.Equals(".msj")).ToList();

                    if (ficherosEnDirectorio != null && ficherosEnDirectorio.Count > 0)
                    {
                        if (periodo.HasValue)
                        {
                            // Keeps files whose last write time falls between the start and end of
                            // the month that contains periodo.
                            ficherosEnDirectorio = ficherosEnDirectorio.Where(x => (x.LastWriteTime).Between(periodo.Value.StartOfMonth(), periodo.Value.EndOfMonth())).ToList();
                        }

                        // The read-file list is fetched once per call, and each file is then
                        // matched against it in memory.
                        IList<FicheroSiltraLecturaDto> ficherosLecturaFirheros = ContainerBootstrapper.Resolve<ILecturaFicheroSiltraService>().GetFicherosSiltraLectura();

                        foreach (var fichero in ficherosEnDirectorio)
                        {
                            if (EsFicheroFIEWithAutorizado(fichero.FullName, autorizado.ClaveAutorizacion))
                            {
                                var ficheroRespuesta = new FicheroRespuestaDto().WithFichero(fichero.FullName).WithFechaFichero(fichero.LastWriteTime);

                                // Matches on the bare file name without its folder; if several
                                // records share that name, the first is used.
                                var ficheroYaLeido = ficherosLecturaFirheros.Where(x => x.Fichero == fichero.Name).FirstOrDefault();
                                if (ficheroYaLeido != null)
                                {
                                    // Leido must hold a value in a matched record, because .Value
                                    // throws otherwise.
                                    ficheroRespuesta = ficheroRespuesta.WithFechaHoraLectura(ficheroYaLeido.Leido.Value);
                                }

                                result.Add(ficheroRespuesta);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the file lazily only as far as its fifth line; a file with fewer than five lines
        /// yields null and returns false.
        /// </summary>
        private bool EsFicheroFIEWithAutorizado(string fichero, string claveAutorizacion)
        {
            var fichFie = new FicheroINSSEmpresaDto();
            var lineaEtiqueta = File.ReadLines(fichero).Skip(4).Take(1).FirstOrDefault();

            if (!string.IsNullOrEmpty(lineaEtiqueta))
            {
                // Both texts may appear anywhere in the line and in either order.
                if (lineaEtiqueta.Contains("ETIFIE") && lineaEtiqueta.Contains(claveAutorizacion))
                {
                    return true;
                }

            }
            return false;
        }

    }
}
