/*
 * Lists the ".msj" files received under an authorized user's Siltra installation and parses one of
 * them into a nested company and worker structure. ObtenerFicheros builds the folder from the
 * user's install directory plus a configured subfolder. It keeps only files whose fifth line
 * carries "ETIFIE" and the authorization key, and attaches any read timestamp stored in
 * FicheroSiltraLectura records. LeerDatosDeFichero runs a FileHelpers MultiRecordEngine whose
 * selector maps each line's three-character prefix to a record type. GetFicheroINNSEmpresa then
 * folds the flat record array, in file order, into companies that each own a list of workers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows;

using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;


using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;


using FileHelpers;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra.LecturaFicheros
{
    /// <summary>
    /// Keeps no per-call state beyond the two injected collaborators; each method works from its
    /// arguments, the file system, configuration and the repository.
    /// </summary>
    public class LecturaFicheroINSSEmpresaService : ILecturaFicheroINSSEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Used only to load the FicheroSiltraLectura read log in ObtenerFicheros.
        /// </summary>
        private IRepositoryFactory _RepositoryFactory;
        private IRepositoryFactory RepositoryFactory
        {
            get
            {
                return _RepositoryFactory;
            }
            set
            {
                _RepositoryFactory = value;
            }
        }

        private ITypeAdapter _typeAdapter;
        private ITypeAdapter TypeAdapter
        {
            get
            {
                return _typeAdapter;
            }
            set
            {
                _typeAdapter= value;
            }
        }

        /// <summary>
        /// The injected values are stored without null checks, so a null factory only shows up once
        /// ObtenerFicheros reaches the repository query.
        /// </summary>
        public LecturaFicheroINSSEmpresaService(IRepositoryFactory repositoryFactory,
                                                ITypeAdapter typeAdapter)
        {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
        }

        /// <summary>
        /// Devolver los ficheros generados por un autorizado.
        /// </summary>
        /// <param name="autorizado">Autorizado</param>
        /// <returns>Lista de ficheros generados por un autorizado.</returns>
        public IList<FicheroRespuestaDto> ObtenerFicheros(AutorizadoSistemaRedDto autorizado, DateTime? periodo)
        {
            // The result is never null: whenever a guard below fails, the method falls through and
            // returns this empty collection.
            IList<FicheroRespuestaDto> ficheros = new ObservableCollection<FicheroRespuestaDto>();

            string subcarpetaFicheroRecibidos = string.Empty;

            // A null authorized user, an empty install path or a missing install directory all
            // give an empty list without reading configuration.
            if ((autorizado != null) && (!string.IsNullOrEmpty(autorizado.DirectorioInstalacionSiltra) && (Directory.Exists(autorizado.DirectorioInstalacionSiltra))))
            {
                // An empty or missing configuration value for the subfolder also ends the search
                // with no files.
                subcarpetaFicheroRecibidos = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Recibidos");
                
                if (!string.IsNullOrEmpty(subcarpetaFicheroRecibidos))
                {
                    // Path.Combine keeps only the second part when the configured value is a
                    // rooted path, so the subfolder setting can also point outside the install
                    // directory.
                    subcarpetaFicheroRecibidos = Path.Combine(autorizado.DirectorioInstalacionSiltra, subcarpetaFicheroRecibidos);
                    
                    if(Directory.Exists(subcarpetaFicheroRecibidos))
                    {
                        DirectoryInfo directory = new DirectoryInfo(subcarpetaFicheroRecibidos);
                        
                        // The extension test is an exact, case-sensitive match on ".msj", so
                        // "A.MSJ" is left out; only files directly in this folder are listed, not
                        // those in subfolders.
                        IList<FileInfo> ficherosDirectorio = directory.GetFiles().ToList<FileInfo>().Where(x => x.Extension.Equals(".msj")).ToList<FileInfo>();
                        
                        if ((ficherosDirectorio != null) &&
                            (ficherosDirectorio.Count > 0))
                        {
                            // Fecha de creación - mes
                            if (periodo.HasValue)
                            {
                                // Keeps files last written within the calendar month of periodo,
                                // as bounded by StartOfMonth, EndOfMonth and Between. For example,
                                // a periodo of 15 March keeps only files written during March;
                                // with no periodo every .msj file stays.
                                ficherosDirectorio = ficherosDirectorio.Where(x => x.LastWriteTime.Between(periodo.Value.StartOfMonth(), periodo.Value.EndOfMonth())).ToList();
                            }

                            // The whole read log is loaded once before the loop, so each file is
                            // matched in memory instead of with one query per file.
                            IList<FicheroSiltraLectura> ficherosLeidos = RepositoryFactory.GetAll<FicheroSiltraLectura>().ToList();
                            
                            foreach (FileInfo fileInfo in ficherosDirectorio)
                            {
                                // Each candidate file is opened and read up to its fifth line.
                                // Files that fail the check are dropped silently, and read errors
                                // such as a locked file propagate to the caller.
                                if (EsFicheroFIEWithAutorizado(fileInfo.FullName, autorizado.ClaveAutorizacion))
                                {
                                    FicheroRespuestaDto fichero = new FicheroRespuestaDto().WithFichero(fileInfo.FullName).WithFechaFichero(fileInfo.LastWriteTime);

                                    // Matches on the bare file name (Name, not FullName), so a log
                                    // entry applies to any file with that name; if several entries
                                    // share the name, the first one wins.
                                    FicheroSiltraLectura ficheroLeido = ficherosLeidos.Where(x => x.Fichero == fileInfo.Name).FirstOrDefault<FicheroSiltraLectura>();

                                    if (ficheroLeido != null)
                                    {
                                        // A matching log entry is expected to carry a Leido value;
                                        // Value throws InvalidOperationException when it is null.
                                        fichero = fichero.WithFechaHoraLectura(ficheroLeido.Leido.Value);
                                    }

                                    ficheros.Add(fichero);
                                }
                            }
                        }
                    }
                }
            }

            return ficheros;
        }

        /// <summary>
        /// Comprobar si el fichero es un fichero FIE con la clave de autorización indicada.
        /// </summary>
        /// <param name="fichero">Nombre del fichero</param>
        /// <param name="claveAutorizacion">Clave de autorización</param>
        /// <returns>true, si el fichero es un fichero FIE con la clave de autorización, false en caso contrario.</returns>
        private bool EsFicheroFIEWithAutorizado(string fichero, string claveAutorizacion)
        {
            // File.ReadLines is lazy, so reading stops after the fifth line instead of loading the
            // whole file. A file with fewer than five lines yields null here and is rejected.
            var linea = File.ReadLines(fichero)
                            .Skip(4) // quiero la línea 5 (zero based)
                            .Take(1) // quiero solo una línea
                            .FirstOrDefault(); // iterar sobre lo obtenido, sólo me interesa el primero

            // Both tests look for the substring anywhere in the line, not at a fixed column, so a
            // fifth line holding "ETIFIE" and the key in any order passes.
            if (!string.IsNullOrEmpty(linea) && linea.Contains("ETIFIE") && linea.Contains(claveAutorizacion))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Procesar el fichero y rellenar la estructura de datos FicheroINSSEmpresaDto.
        /// </summary>
        /// <param name="fichero">Nombre del fichero.</param>
        /// <returns>Estructura de datos FicheroINSSEmpresaDto.</returns>
        public FicheroINSSEmpresaDto LeerDatosDeFichero(string fichero)
        {
            // This empty DTO is the result when reading fails, so callers always receive an
            // object, never null.
            FicheroINSSEmpresaDto ficheroINNSEmpresa = new FicheroINSSEmpresaDto();

            // Lists every record type the engine may produce; the selector below must return only
            // types from this list.
            MultiRecordEngine engine = new MultiRecordEngine(typeof(EtiquetaInicioProcesoDto),
                                                             typeof(IdentificacionEmpresaDto),
                                                             typeof(RazonSocialDto),
                                                             typeof(TrabajadorDto),
                                                             typeof(ApellidosYNombreDto),
                                                             typeof(DatosAfiliacionDto),
                                                             typeof(DatosIncapacidadTemporalDto),
                                                             typeof(DatosIncapacidadTemporal2Dto),
                                                             typeof(ITPagoDirectoDto),
                                                             typeof(OtrosDatosITDto),
                                                             typeof(ContinuacionSituacionITDto),
                                                             typeof(DatosIncapacidadPermanenteDto),
                                                             typeof(DatosJubilacionDto),
                                                             typeof(DatosOtrasPrestacionesDto),
                                                             typeof(DatosNacimientosDto),
                                                             typeof(EtiquetaFinProcesoDto)                                                             
                                                            );

            // The selector has to be assigned before ReadFile so that each line is routed by its
            // prefix.
            engine.RecordSelector = new RecordTypeSelector(CustomSelectectorFicheroINNSEmpresa);

            try
            {
                // ReadFile returns the records in file order, and GetFicheroINNSEmpresa depends on
                // that order to link detail records to their worker and company.
                var result = engine.ReadFile(fichero);

                ficheroINNSEmpresa = GetFicheroINNSEmpresa(result);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or a malformed or short line, is shown in an
                // error message box and swallowed. The caller then gets the empty DTO created
                // above.
                DisplayMessagesHelper.ShowMessageBoxError(ex);
            }

            return ficheroINNSEmpresa;

        }

        /// <summary>
        /// Rellenar la estructura de datos FicheroINSSEmpresaDto a partirir de los datos leidos del fichero.
        /// </summary>
        /// <param name="registros">Registros leidos del fichero.</param>
        /// <returns>Estructura de datos FicheroINSSEmpresaDto.</returns>
        private FicheroINSSEmpresaDto GetFicheroINNSEmpresa(object[] registros)
        {
            FicheroINSSEmpresaDto ficheroINNSEmpresa = new FicheroINSSEmpresaDto();

            // Works as a single pass: datosTrabajador holds the worker being built, and it is only
            // added to the most recent company when the next TRA, EMP or ETF record arrives.
            if ((registros != null) && (registros.Count() > 0))
            {
                DatosTrabajadorDto datosTrabajador = null;

                foreach(var item in registros)
                {
                    if (item is EtiquetaInicioProcesoDto)
                        ficheroINNSEmpresa.EtiquetaInicioProceso = item as EtiquetaInicioProcesoDto;
                    else if (item is IdentificacionEmpresaDto)
                    {
                        // Commits the previous company's pending worker before a new company
                        // starts; without this step the last worker of each company would be lost.
                        if (datosTrabajador != null)
                            ficheroINNSEmpresa.DatosINSSEmpresa.LastOrDefault().DatosTrabajadores.Add(datosTrabajador);

                        DatosINSSEmpresaDto datosINSSEmpresa = new DatosINSSEmpresaDto();

                        ficheroINNSEmpresa.DatosINSSEmpresa.Add(datosINSSEmpresa);

                        // LastOrDefault is the entry added just above, so the identification lands
                        // on the new company.
                        ficheroINNSEmpresa.DatosINSSEmpresa.LastOrDefault().IdentificacionEmpresa = item as IdentificacionEmpresaDto;

                        // The reset makes detail records that follow an EMP, with no TRA yet,
                        // match no branch, so they are dropped.
                        datosTrabajador = null;
                    }
                    else if (item is RazonSocialDto)
                        ficheroINNSEmpresa.DatosINSSEmpresa.LastOrDefault().RazonSocial = item as RazonSocialDto;
                    else if (item is TrabajadorDto)
                    {
                        // A new TRA closes the current worker before opening the next one.
                        if (datosTrabajador != null)
                            ficheroINNSEmpresa.DatosINSSEmpresa.LastOrDefault().DatosTrabajadores.Add(datosTrabajador);

                        datosTrabajador = new DatosTrabajadorDto();
                        datosTrabajador.Trabajador = item as TrabajadorDto;
                    }
                    else if ((item is ApellidosYNombreDto) && (datosTrabajador != null))
                        datosTrabajador.ApellidosYNombre = item as ApellidosYNombreDto;
                    else if ((item is DatosAfiliacionDto) && (datosTrabajador != null))
                        datosTrabajador.DatosAfiliacion = item as DatosAfiliacionDto;
                    else if ((item is DatosIncapacidadTemporalDto) && (datosTrabajador != null))
                        datosTrabajador.DatosIncapacidadesTemporales.Add(item as DatosIncapacidadTemporalDto);
                    else if ((item is DatosIncapacidadTemporal2Dto) && (datosTrabajador != null))
                        datosTrabajador.DatosIncapacidadTemporal2 = item as DatosIncapacidadTemporal2Dto;
                    else if ((item is ITPagoDirectoDto) && (datosTrabajador != null))
                        datosTrabajador.ITsPagosDirectos.Add(item as ITPagoDirectoDto);
                    else if ((item is OtrosDatosITDto) && (datosTrabajador != null))
                        datosTrabajador.OtrosDatosIT = item as OtrosDatosITDto;
                    else if ((item is ContinuacionSituacionITDto) && (datosTrabajador != null))
                        datosTrabajador.ContinuacionSituacionIT = item as ContinuacionSituacionITDto;
                    else if ((item is DatosIncapacidadPermanenteDto) && (datosTrabajador != null))
                        datosTrabajador.DatosIncapacidadPermanente = item as DatosIncapacidadPermanenteDto;
                    else if ((item is DatosJubilacionDto) && (datosTrabajador != null))
                        datosTrabajador.DatosJubilacion = item as DatosJubilacionDto;
                    else if ((item is DatosOtrasPrestacionesDto) && (datosTrabajador != null))
                        datosTrabajador.DatosOtrasPrestaciones = item as DatosOtrasPrestacionesDto;
                    else if ((item is DatosNacimientosDto) && (datosTrabajador != null))
                        datosTrabajador.DatosNacimientos = item as DatosNacimientosDto;
                    else if (item is EtiquetaFinProcesoDto)
                    {
                        // The end label commits the final pending worker, which no later TRA or
                        // EMP would otherwise flush.
                        if (datosTrabajador != null)
                            ficheroINNSEmpresa.DatosINSSEmpresa.LastOrDefault().DatosTrabajadores.Add(datosTrabajador);

                        ficheroINNSEmpresa.EtiquetaFinProceso = item as EtiquetaFinProcesoDto;
                    }
                }
            }

            return ficheroINNSEmpresa;
        }

        /// <summary>
        /// Devolver el tipo DTO para realizar el enlace con cada tipo de registro detectado en el fichero.
        /// </summary>
        /// <param name="engine">Motor de los FileHelpers</param>
        /// <param name="recordLine">Línea de registro a procesar</param>
        /// <returns>Tipo DTO del registro, o null si no se reconoce.</returns>
        private Type CustomSelectectorFicheroINNSEmpresa(MultiRecordEngine engine, string recordLine)
        {
            // Returning null makes the engine skip the line, so blank lines produce no record.
            if (recordLine.Length == 0)
                return null;

            // The first three characters are the record code; a line shorter than three characters
            // makes Substring throw, and that exception ends up in the catch in
            // LeerDatosDeFichero.
            string tipoRegistro = recordLine.Substring(0, 3);

            if (!string.IsNullOrEmpty(tipoRegistro))
            {
                // Codes must match exactly, case included; for example a line starting "TRA"
                // becomes a TrabajadorDto, and "IT2" becomes a DatosIncapacidadTemporal2Dto.
                switch (tipoRegistro)
                {
                    case "ETI":
                        return typeof(EtiquetaInicioProcesoDto);
                    case "EMP":
                        return typeof(IdentificacionEmpresaDto);
                    case "RZS":
                        return typeof(RazonSocialDto);
                    case "TRA":
                        return typeof(TrabajadorDto);
                    case "AYN":
                        return typeof(ApellidosYNombreDto);
                    case "DAF":
                        return typeof(DatosAfiliacionDto);
                    case "DIT":
                        return typeof(DatosIncapacidadTemporalDto);
                    case "IT2":
                        return typeof(DatosIncapacidadTemporal2Dto);
                    case "ITD":
                        return typeof(ITPagoDirectoDto);
                    case "OIT":
                        return typeof(OtrosDatosITDto);
                    case "CIT":
                        return typeof(ContinuacionSituacionITDto);
                    case "DIP":
                        return typeof(DatosIncapacidadPermanenteDto);
                    case "JUB":
                        return typeof(DatosJubilacionDto);
                    case "DOP":
                        return typeof(DatosOtrasPrestacionesDto);
                    case "NAC":
                        return typeof(DatosNacimientosDto);
                    case "ETF":
                        return typeof(EtiquetaFinProcesoDto);
                }
            }

            // An unknown prefix also returns null, so lines of types this service does not model
            // are skipped instead of failing the read.
            return null;
        }
        
    }
}
