/*
 * Finds the Siltra folder that holds a given kind of XML file and turns each file whose root
 * element matches into a DTO. It also provides streaming helpers that pull values out of an open
 * XmlReader. ObtenerFicheros resolves the folder with ObtenerDirectorio and lists its files with
 * ObtenerFicherosXMLDirectorio. It hands each file to ObtenerFicheroDto, which checks the root
 * element and calls LeerDatosDeFichero. The base LeerDatosDeFichero yields default, so derived
 * classes supply the parsing, using ObtenerPeriodo, ObtenerImporte and ObtenerValorCuotaTotal as
 * needed. The saved-reading list and the CCC-to-company-code dictionary are built once per
 * ObtenerFicheros call and shared by every file read in it.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class LecturaFicheroSiltraHelper: FicheroSiltraHelper
    {
        public ILecturaFicheroSiltraService LecturaFicheroSiltraService { get; private set; }
        
        public LecturaFicheroSiltraHelper(ILecturaFicheroSiltraService lecturaFicheroSiltraService, IFicheroBasesService ficheroBasesService)
            : base(ficheroBasesService) 
        {
            this.LecturaFicheroSiltraService = lecturaFicheroSiltraService;
        }
        
        /// <summary>
        /// Returns null when no folder can be resolved or the folder does not exist. Returns an
        /// empty collection when the folder has no files that yield a DTO.
        /// </summary>
        public virtual ObservableCollection<Dto> ObtenerFicheros<Dto>(AutorizadoSistemaRedDto autorizadoSistemaRed, string startElementName) where Dto : BaseDto
        {
            IList<Dto> resultado = null;

            var directorio = this.ObtenerDirectorio(autorizadoSistemaRed, startElementName);
            if (directorio != null)
            {
                // Lista de los ficheros a tratar
                var ficheros = ObtenerFicherosXMLDirectorio(directorio);
                // Starts empty and is passed to every LeerDatosDeFichero call of this run, so
                // entries a derived class adds while reading one file are visible when it reads
                // the next.
                var dictCCC_CodigoEmpresa = new Dictionary<string, string>();
                if (ficheros != null)
                {
                    resultado = new List<Dto>();
                    // Fetched once here and reused for every file, rather than fetched per file.
                    var ficheroSiltraLecturas = this.LecturaFicheroSiltraService.GetFicherosSiltraLectura();
                    foreach (var fichero in ficheros)
                    {
                        var bdtoResultado = this.ObtenerFicheroDto<Dto>(Path.Combine(directorio, fichero), startElementName, ficheroSiltraLecturas, dictCCC_CodigoEmpresa);
                        // Files are left out when they are empty, have a different root element,
                        // or get default back from LeerDatosDeFichero.
                        if (bdtoResultado != null)
                        {
                            resultado.Add(bdtoResultado);
                        }
                    }
                }
            }

            if (resultado != null)
            {
                return new ObservableCollection<Dto>(resultado);
            }

            return null;
        }

        protected Dto ObtenerFicheroDto<Dto>(string fichero, string startElementName, IList<FicheroSiltraLecturaDto> ficheroSiltraLecturas, Dictionary<string, string> dictCCC_CodigoEmpresa) where Dto : BaseDto
        {
            var resultado = default(Dto);

            // Si el tamaño es cero no leemos el fichero.
            var fi = new FileInfo(fichero);
            if (fi.Length == 0)
            {
                return default(Dto);
            }

            using (var reader = XmlReader.Create(fichero))
            {
                // IsStartElement moves past the XML declaration and whitespace to the first
                // content node, so the root check works after a single Read. The name comparison
                // is case-sensitive.
                reader.Read();
                if (reader.IsStartElement() && reader.Name == startElementName)
                {
                    // The reader arrives positioned on the root element and is disposed when this
                    // using block ends. Overrides must therefore finish all their reading inside
                    // this call.
                    resultado = this.LeerDatosDeFichero<Dto>(fichero, reader, ficheroSiltraLecturas, dictCCC_CodigoEmpresa);
                }
            }

            return resultado;
        }
        
        /// <summary>
        /// Base hook that returns default. Every file is skipped unless a derived class overrides
        /// this method.
        /// </summary>
        protected virtual Dto LeerDatosDeFichero<Dto>(string fichero, XmlReader reader, IList<FicheroSiltraLecturaDto> ficheroSiltraLecturas, Dictionary<string, string> dictCCC_CodigoEmpresa) where Dto : BaseDto
        {
            return default(Dto);
        }

        /// <summary>
        /// Returns null when the authorized user is null, when the user has no Siltra install
        /// folder, or when the configuration value for the chosen key is empty.
        /// </summary>
        protected string ObtenerDirectorio(AutorizadoSistemaRedDto autorizado, string startElementName)
        {
            string directorio = null;

            if (autorizado != null && !string.IsNullOrEmpty(autorizado.DirectorioInstalacionSiltra))
            {
                // Buscamos en que carpeta del Siltra está los ficheros que se quieren calcular
                var key = "Siltra_Subcarpeta_Ficheros_Recibidos";
                // Matching uses the lower-cased element name. Unknown names fall back to the
                // received-files subfolder.
                switch (startElementName.ToLower())
                {
                    // recibidos
                    case "respuesta":
                    case "calculos":
                    // revisión siltra XML
                    case "TrabajadoresTramos":
                        key = "Siltra_Subcarpeta_Ficheros_Recibidos";
                        break;
                    // envíos
                    case "bases":
                    case "solicitudcalculos":
                    case "solicitudborrador":
                    case "solicitudconfirmacion":
                    case "solicitudtrabajadorestramos":
                        key = "Siltra_Subcarpeta_Ficheros_Solicitud";
                        break;
                    // RNT, RLC
                    case "relacionnominaltrabajadores":
                    case "reciboliquidacioncotizaciones":
                    case "dcl":
                        key = "Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL";
                        break;
                    default:
                        key = "Siltra_Subcarpeta_Ficheros_Recibidos";
                        break;
                }

                // The key names a configuration entry whose value is a subfolder relative to the
                // Siltra install folder.
                var configKeyValue = ConfigManager.GetValue(key);
                if (!string.IsNullOrEmpty(configKeyValue))
                {
                    directorio = Path.Combine(autorizado.DirectorioInstalacionSiltra, configKeyValue);
                    // These checks compare the name as passed, without lower-casing. Only the
                    // exact lower-case names get the RNT, RLC or DCL folder level appended.
                    if (startElementName == "relacionnominaltrabajadores")
                    {
                        directorio = Path.Combine(directorio, "RNT");
                    }
                    else if (startElementName == "reciboliquidacioncotizaciones")
                    {
                        directorio = Path.Combine(directorio, "RLC");
                    }
                    else if (startElementName == "dcl")
                    {
                        directorio = Path.Combine(directorio, "DCL");
                    }
                }
            }

            return directorio;
        }

        /// <summary>
        /// Returns null when the folder does not exist. EnumerateFiles is lazy, so files are listed
        /// as the caller iterates.
        /// </summary>
        protected IEnumerable<string> ObtenerFicherosXMLDirectorio(string directorio)
        {
            IEnumerable<string> ficheros = null;

            if (Directory.Exists(directorio))
            {
                ficheros = Directory.EnumerateFiles(directorio, "*.xml");
            }

            return ficheros;
        }

        /// <summary>
        /// Reads forward from the current position, keeping the text of any dia, mes and anho
        /// children. It stops at the first end tag whose lower-cased name starts with the prefix
        /// and leaves the reader there. Returns "mes/anho" when dia is missing, "dia/mes/anho" when
        /// it is present, and null if mes or anho is missing.
        /// </summary>
        protected string ObtenerPeriodo(ref XmlReader reader, string periodoTagNameStartsWith = "periodo")
        {
            string resultado = null;
            string dia = null, mes = null, anho = null;

            // navegamos hasta llegar al final del elemento 'periodo'
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name.ToLower())
                    {
                        case "dia":
                            // Read moves into the element's text node, whose Value is the
                            // element's content; the same step is used for mes and anho.
                            reader.Read();
                            dia = reader.Value.Trim();
                            break;
                        case "mes":
                            reader.Read();
                            mes = reader.Value.Trim();
                            break;
                        case "anho":
                            reader.Read();
                            anho = reader.Value.Trim();
                            break;
                    }
                }
                else
                {
                    // Non-start nodes include end tags. The first one whose name starts with the
                    // prefix ends the period block, so nested end tags with other names are passed
                    // over.
                    if (reader.Name.ToLower().StartsWith(periodoTagNameStartsWith))
                    {
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(mes) && !string.IsNullOrEmpty(anho))
            {
                if (string.IsNullOrEmpty(dia))
                {
                    resultado = mes + "/" + anho;
                }
                else
                {
                    resultado = dia + "/" + mes + "/" + anho;
                }
            }

            return resultado;
        }

        /// <summary>
        /// Scans until the end tag of calculosLiquidacion. For each codigo whose text is 998, it
        /// reads the valorCuotaTotal that follows. If several codes match, the last value found
        /// wins; the result is null when none match.
        /// </summary>
        protected string ObtenerImporte(ref XmlReader reader)
        {
            string resultado = null;

            while (reader.Read())
            {
                if (!reader.IsStartElement())
                {
                    if (reader.Name.ToLower() == "calculosliquidacion")
                    {
                        break;
                    }
                }
                else
                {
                    if (reader.Name.ToLower() == "codigo")
                    {
                        reader.Read();
                        if (reader.Value.Trim() == "998")
                        {
                            // navegamos hasta llegar al final del elemento 'valorCuotaTotal'
                            resultado = this.ObtenerValorCuotaTotal(ref reader);
                        }
                    }
                }
            }

            return resultado;
        }

        protected string ObtenerValorCuotaTotal(ref XmlReader reader)
        {
            string resultado = null;

            // Stops at the next datoCalculado end tag, so scanning then resumes in ObtenerImporte
            // from that point. A later valorCuotaTotal before that tag overwrites an earlier one.
            while (reader.Read())
            {
                if (!reader.IsStartElement())
                {
                    if (reader.Name.ToLower() == "datocalculado")
                    {
                        break;
                    }
                }
                else
                {
                    if (reader.Name.ToLower() == "valorcuotatotal")
                    {
                        reader.Read();
                        resultado = reader.Value.Trim();
                    }
                }

            }

            return resultado;
        }
    }
}
