/*
 * Lists the SILTRA reply files in an authorized user's directory as DTOs for the WPF view.
 * ObtenerFicheros first builds a map from each file's external reference to a request type, chosen
 * by the file's XML root element. It then hands every XML file to the base class's
 * ObtenerFicheroDto through Task.WhenAll. This class overrides LeerDatosDeFichero to turn a
 * reply's period, dates and reference into a FicheroRespuestaDto, taking its type from that map.
 * The map is the state these steps share, so it must be filled before replies are read.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// Ties each reply file to a request type through the referenciaexterna value found below the
    /// root of the files read.
    /// </summary>
    public class LecturaRespuestasFicheroBasesHelper : LecturaFicheroSiltraHelper
    {
        /// <summary>
        /// Clave       -> refencia externa
        /// Valor       -> Tipo
        /// </summary>
        private Dictionary<string, TipoFicherosRespuestaMostrar> tiposFicherosSolicitud;

        public LecturaRespuestasFicheroBasesHelper(ILecturaFicheroSiltraService lecturaFicheroSiltraService,
                                                  IFicheroBasesService ficheroBasesService)
            : base(lecturaFicheroSiltraService, ficheroBasesService)
        {
        }

        public override ObservableCollection<Dto> ObtenerFicheros<Dto>(AutorizadoSistemaRedDto autorizadoSistemaRed, string startElementName)
        {
            // Stays null when no directory is found for the user or no file list comes back, and
            // then the method returns null rather than an empty collection.
            List<Dto> result = null;
            // The request types by external reference, which each reply's type is read from.
            this.LeerTiposFicherosSolicitud(autorizadoSistemaRed, startElementName);
            string directorio = this.ObtenerDirectorio(autorizadoSistemaRed, startElementName);
            if (directorio != null)
            {
                // A directory that is named but does not exist raises an error, whereas a null
                // directory just yields null.
                if (!Directory.Exists(directorio))
                {
                    throw new DirectoryNotFoundException();
                }

                IEnumerable<string> ficherosXML = ObtenerFicherosXMLDirectorio(directorio);

                // The read log, matched by file name in LeerDatosDeFichero to fill each file's
                // read time.
                IList<FicheroSiltraLecturaDto> ficheroSiltraLecturas = this.LecturaFicheroSiltraService.GetFicherosSiltraLectura();

                var dictCCC_Codigo = this.FicheroBasesService.GetCCC_CodigoEmpresaByAutorizado(autorizadoSistemaRed.Id);

                if (ficherosXML != null)
                {
                    result = new List<Dto>();

                    // Wait blocks the caller until the list is filled; the async lambdas contain
                    // no await, so each file is handled in turn as WhenAll enumerates the Select.
                    this.ObtenerFicherosAsync<Dto>(startElementName, result, directorio, ficherosXML, ficheroSiltraLecturas, dictCCC_Codigo).Wait();
                }
            }

            if (result != null)
            {
                return new ObservableCollection<Dto>(result);
            }

            return null;
        }


        /// <summary>
        /// Adds to the result each file read as a reply (the others give null and are left out).
        /// </summary>
        private async Task ObtenerFicherosAsync<Dto>(string startElementName, List<Dto> result, string directorio, IEnumerable<string> ficherosXML, IList<FicheroSiltraLecturaDto> ficheroSiltraLecturas, Dictionary<string, string> dictCCC_Codigo)
            where Dto : BaseDto
        {
            // WhenAll returns results in the order of the input files, so the list keeps the
            // enumeration order of ficherosXML, minus the null entries.
            var leidos = await System.Threading.Tasks.Task.WhenAll(
                        ficherosXML.Select(async ficheroXML =>
                        {
                            try
                            {
                                string referenciaExterna;
                                TipoFicherosRespuestaMostrar tipo;
                                // Repeats the per-file type read on the bare file name, while the
                                // DTO read below uses the name joined to directorio; a reference
                                // already in the map keeps its first type.
                                this.LeerTipoFicherosSolicitud(ficheroXML, out referenciaExterna, out tipo);
                                if (!String.IsNullOrEmpty(referenciaExterna) && (!this.tiposFicherosSolicitud.ContainsKey(referenciaExterna)))
                                {
                                    this.tiposFicherosSolicitud.Add(referenciaExterna, tipo);
                                }

                                return this.ObtenerFicheroDto<Dto>(Path.Combine(directorio, ficheroXML), startElementName, ficheroSiltraLecturas, dictCCC_Codigo);
                            }
                            catch (Exception)
                            {
                                // Any exception, in the type read or in the DTO read, drops only
                                // this file, so one bad file does not stop the others.
                                return null;
                            }
                        })
           );
            result.AddRange(leidos.Where(dto => dto != null));
        }

        /// <summary>
        /// A reply file as the list shows it: its name, the period it settles, its control and
        /// collection dates, the type of the request it answers and when it was read; none for a
        /// file without both ends of its period.
        /// </summary>
        protected override Dto LeerDatosDeFichero<Dto>(string fichero, XmlReader reader, IList<FicheroSiltraLecturaDto> ficheroSiltraLecturas, Dictionary<string, string> dictCCC_CodigoEmpresa)
        {
            string referenciaExterna = null, periodoDesde = null, periodoHasta = null, fechaControl = null, fechaRecaudacion = null, ccc = null;
            // The shared scan starts at the reader's current position and stops as soon as all six
            // values are non-empty.
            LeerDatosDeFichero(ref reader, ref referenciaExterna, ref periodoDesde, ref periodoHasta, ref fechaControl, ref fechaRecaudacion, ref ccc);
            if (string.IsNullOrEmpty(periodoDesde) || string.IsNullOrEmpty(periodoHasta))
                return default(Dto);

            string nombre = Path.GetFileName(fichero);
            // A reply with no referenciaexterna element is Desconocido without any map lookup; an
            // empty reference still goes through ObtenerTipoRespuesta.
            var dto = new FicheroRespuestaDto()
                .WithFichero(nombre)
                .WithPeriodoDesde(periodoDesde)
                .WithPeriodoHasta(periodoHasta)
                .WithPeriodo(this.LecturaFicheroSiltraService.ComponerPeriodo(periodoDesde, periodoHasta))
                .WithFechaControl(fechaControl)
                .WithFechaRecaudacion(fechaRecaudacion)
                .WithTipo(referenciaExterna == null ? TipoFicherosRespuestaMostrar.Desconocido : this.ObtenerTipoRespuesta(referenciaExterna));
            // Compared on the bare file name with case-sensitive string equality, so a log entry
            // with a path or different casing leaves the read time unset; a null log is tolerated
            // by the null-conditional call.
            FicheroSiltraLecturaDto lectura = ficheroSiltraLecturas?.FirstOrDefault(l => l.Fichero == nombre);
            if (lectura != null && lectura.Leido.HasValue)
                dto.WithFechaHoraLectura(lectura.Leido.Value);
            // The as cast yields null when Dto is not a type FicheroRespuestaDto can be converted
            // to.
            return dto as Dto;
        }


        /// <summary>
        /// Carga la lista de peticiones de datos de base (tipo 'solicitud')
        /// </summary>
        /// <param name="autorizadoSistemaRed"></param>
        /// <param name="startElementName"></param>
        private void LeerTiposFicherosSolicitud(AutorizadoSistemaRedDto autorizadoSistemaRed, string startElementName)
        {
            // A new map on each call, so references from an earlier user or directory do not carry
            // into this listing.
            this.tiposFicherosSolicitud = new Dictionary<string, TipoFicherosRespuestaMostrar>();

            string directorio = this.ObtenerDirectorio(autorizadoSistemaRed, startElementName);
            if (directorio != null)
            {
                IEnumerable<string> ficherosXML = ObtenerFicherosXMLDirectorio(directorio);

                if (ficherosXML != null)
                {
                    // Unlike the pass in ObtenerFicherosAsync, a read error here is not caught and
                    // propagates out of ObtenerFicheros.
                    foreach (var ficheroXML in ficherosXML)
                    {
                        string referenciaExterna;
                        TipoFicherosRespuestaMostrar tipo;
                        this.LeerTipoFicherosSolicitud(ficheroXML, out referenciaExterna, out tipo);
                        if (!String.IsNullOrEmpty(referenciaExterna) && (!this.tiposFicherosSolicitud.ContainsKey(referenciaExterna)))
                        {
                            this.tiposFicherosSolicitud.Add(referenciaExterna, tipo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cárga el tipo del fichero de respuesta que responde a la solicitud
        /// </summary>
        /// <param name="fichero">Path del fichero </param>
        private void LeerTipoFicherosSolicitud(string fichero, out string referenciaExterna, out TipoFicherosRespuestaMostrar tipo)
        {
            tipo = TipoFicherosRespuestaMostrar.Desconocido;
            referenciaExterna = null;

            XmlReader reader = XmlReader.Create(fichero);
            try
            {
                reader.Read();

                // IsStartElement first moves past an XML declaration, comments and whitespace, so
                // reader.Name is the root element even when the first Read lands on the
                // declaration.
                if (reader.IsStartElement())
                {
                    // The root name is trimmed and lowercased, so matching ignores case and
                    // surrounding spaces. Any other root leaves the file as Desconocido.
                    switch (reader.Name.Trim().ToLower())
                    {
                        case "bases":
                            {
                                tipo = TipoFicherosRespuestaMostrar.Bases;
                                break;
                            }
                        case "solicitudcalculos":
                            {
                                tipo = TipoFicherosRespuestaMostrar.SolicitudCalculo;
                                break;
                            }
                        case "solicitudtrabajadorestramos":
                            {
                                tipo = TipoFicherosRespuestaMostrar.SolicitudTrabajadores;
                                break;
                            }
                        case "solicitudconfirmacion":
                            {
                                tipo = TipoFicherosRespuestaMostrar.SolicitudConfirmacionDCL;
                                break;
                            }
                        case "solicitudborrador":
                            {
                                tipo = TipoFicherosRespuestaMostrar.SolicitudBorrador;
                                break;
                            }
                    }
                    // Only recognised roots have their reference read, and the scan continues
                    // below the root; an unknown root leaves the reference null, so the callers
                    // never add it to the map.
                    if (tipo != TipoFicherosRespuestaMostrar.Desconocido)
                    {
                        string periodoDesde = null, periodoHasta = null, fechaControl = null, fechaRecaudacion = null, ccc = null;
                        LeerDatosDeFichero(ref reader, ref referenciaExterna, ref periodoDesde, ref periodoHasta, ref fechaControl, ref fechaRecaudacion, ref ccc);
                    }
                }
            }
            finally
            {
                // Disposed in finally, so the file is released even when reading throws and the
                // exception goes on to the caller.
                reader.Dispose();
            }
        }

        /// <summary>
        /// Obtenmos la referencia externa y los datos necesarios para poder identificar el tipo de respuesta que se
        /// se está procesando
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="referenciaExterna"></param>
        /// <param name="periodoDesde"></param>
        /// <param name="periodoHasta"></param>
        /// <param name="fechaControl"></param>
        /// <param name="fechaRecaudacion"></param>
        private void LeerDatosDeFichero(ref XmlReader reader, ref string referenciaExterna, ref string periodoDesde, ref string periodoHasta, ref string fechaControl, ref string fechaRecaudacion, ref string ccc)
        {
            // Read is evaluated before the emptiness tests, so every pass consumes a node; the
            // loop ends at end of file or once all six values are non-empty, leaving later content
            // unread. Element names are lowercased but not trimmed.
            while (reader.Read() && (String.IsNullOrEmpty(referenciaExterna) || String.IsNullOrEmpty(periodoDesde)
                                     || String.IsNullOrEmpty(periodoHasta) || String.IsNullOrEmpty(fechaControl)
                                     || String.IsNullOrEmpty(fechaRecaudacion) || String.IsNullOrEmpty(ccc)))
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name.ToLower())
                    {
                        case "referenciaexterna":
                            {
                                // Steps onto the element's text node; that node's trimmed Value
                                // becomes the reference.
                                reader.Read();
                                referenciaExterna = reader.Value.Trim();
                                break;
                            }
                        case "periododesde":
                            {
                                // Both period bounds pass the fixed name periodo to
                                // ObtenerPeriodo, while the two date cases below pass their own
                                // lowercased element name.
                                periodoDesde = this.ObtenerPeriodo(ref reader, "periodo");
                                break;
                            }
                        case "periodohasta":
                            {
                                periodoHasta = this.ObtenerPeriodo(ref reader, "periodo");
                                break;
                            }
                        case "fechacontrol":
                            {
                                fechaControl = this.ObtenerPeriodo(ref reader, reader.Name.ToLower());
                                break;
                            }
                        case "fecharecaudacion":
                            {
                                fechaRecaudacion = this.ObtenerPeriodo(ref reader, reader.Name.ToLower());
                                break;
                            }
                        case "ccc":
                            {
                                // ObtenerCcc reads up to the closing ccc tag, so the outer loop
                                // resumes after the whole block.
                                ccc = this.ObtenerCcc(ref reader);
                                break;
                            }

                    }
                }
            }
        }

        /// <summary>
        /// When the map has not been loaded, this returns Desconocido. When the key is missing,
        /// TryGetValue overwrites tipo with the enum's default value. A null reference makes
        /// TryGetValue throw.
        /// </summary>
        private TipoFicherosRespuestaMostrar ObtenerTipoRespuesta(string referenciaExterna)
        {
            TipoFicherosRespuestaMostrar tipo = TipoFicherosRespuestaMostrar.Desconocido;
            if (this.tiposFicherosSolicitud != null)
            {
                this.tiposFicherosSolicitud.TryGetValue(referenciaExterna, out tipo);
            }
            return tipo;
        }

        /// <summary>
        /// Obtenemos el CCC del fichero (no se obtiene el código de la empresa en este método, el CCC es numérico pero puede empezar en 0 por lo que se deben mantener los ceros)
        /// </summary>
        /// <param name="reader">Referencia que se está leyendo</param>
        /// <returns></returns>
        protected string ObtenerCcc(ref XmlReader reader)
        {
            string ccc = null;
            string provincia = null;
            string numero = null;

            // Reads until the closing ccc tag or end of file, keeping the last provincia and
            // numero values seen.
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name.ToLower())
                    {
                        case "provincia":
                            {
                                // Steps onto the text node of the element and takes its trimmed
                                // value.
                                reader.Read();
                                provincia = reader.Value.Trim();
                                break;
                            }
                        case "numero":
                            {
                                reader.Read();
                                numero = reader.Value.Trim();
                                break;
                            }
                    }
                }
                else if (reader.Name.ToLower() == "ccc")
                {
                    break;
                }
            }
            // Both parts are joined as text so leading zeros survive: provincia 28 and numero
            // 0012345 give 280012345. If either part is missing or empty, the result stays null.
            if ((!String.IsNullOrEmpty(provincia)) && (!String.IsNullOrEmpty(numero)))
            {
                ccc = provincia + numero;
            }

            return ccc;
        }

    }
}
