/*
 * Finds the Siltra folder set up for an authorised sending system, reads each XML file in it, and
 * keeps the DTOs that a subclass builds from files whose root element matches the requested name.
 * ObtenerFicheros drives the flow. ObtenerDirectorio joins the stored installation directory with
 * a configured subfolder, ObtenerFicherosXMLDirectorio lists the files, and ObtenerFicheroDto
 * opens each one and passes the positioned XmlReader to the abstract LeerDatosDeFichero. The other
 * protected helpers serve those subclass readers: they advance the shared reader by ref to a
 * closing tag and return the text found, or they format Fecha values as period strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using AutoMapper;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Application.Helper;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    /// <summary>
    /// A subclass supplies LeerDatosDeFichero for one kind of file. When that method is called, the
    /// reader already sits on the root start element.
    /// </summary>
    public abstract class LecturaFicheroSiltraService : FicheroSiltraService, ILecturaFicheroSiltraService
    {
        /// <summary>
        /// Called only after the root element name has matched. Returning null makes
        /// ObtenerFicheros leave that file out. The reader is passed by ref, so ObtenerFicheroDto
        /// disposes whichever reader the variable holds after the call.
        /// </summary>
        protected abstract Dto LeerDatosDeFichero<Dto>(string fichero, ref XmlReader reader) where Dto : BaseDto;

        public LecturaFicheroSiltraService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
            : base(repositoryFactory, typeAdapter)
        {
            this.repositoryFactory = repositoryFactory;
            this.typeAdapter = typeAdapter;
        }

        /// <summary>
        /// Returns null when no folder could be resolved or the folder does not exist. Returns an
        /// empty collection when the folder exists but none of its XML files yields a DTO, so
        /// callers can tell the two cases apart.
        /// </summary>
        public virtual ObservableCollection<Dto> ObtenerFicheros<Dto>(int? autorizadoSistemaRedId, string startElementName) where Dto : BaseDto
        {
            IList<Dto> result = null;

            //busco el directorio en que están los ficheros de respuesta
            var directorio = ObtenerDirectorio(autorizadoSistemaRedId, startElementName);

            if (directorio != null)
            {
                var ficheros = ObtenerFicherosXMLDirectorio(directorio);
                if (ficheros != null)
                {
                    //recorro los ficheros y saco su DTO
                    result = new List<Dto>();
                    foreach (var ficheroFullName in ficheros)
                    {
                        var dto = ObtenerFicheroDto<Dto>(Path.Combine(directorio, ficheroFullName), startElementName);
                        if (dto != null)
                        {
                            result.Add(dto);
                        }
                    }
                }
            }

            return result == null ? null : new ObservableCollection<Dto>(result);
        }

        /// <summary>
        /// The month number comes from the XmlEnum attribute of the Mes value, so that text must
        /// parse as an integer. Convert.ToInt32 throws on non-numeric parts, and the DateTime
        /// constructor throws on an out-of-range day or month.
        /// </summary>
        protected DateTime FechaToDateTime(Fecha fecha)
        {
            return new DateTime(Convert.ToInt32(fecha.Anho), Convert.ToInt32(fecha.Mes.GetXmlEnumAttributeValueFromEnum()), Convert.ToInt32(fecha.Dia));
        }

        /// <summary>
        /// Gives an empty string, not null, when either date is missing. When both dates fall in
        /// the same month and year, the range is shortened: Dia 1 and Dia 15 give "1 al 15/"
        /// followed by the month value, with no year. Otherwise each date is written in full and
        /// the two are joined with " - ".
        /// </summary>
        protected string ObtenerPeriodo(Fecha fechaDesde, Fecha fechaHasta)
        {
            var result = string.Empty;

            if (fechaDesde != null && fechaHasta != null)
            {
                if (fechaDesde.Mes == fechaHasta.Mes && fechaDesde.Anho == fechaHasta.Anho)
                {
                    result = fechaDesde.Dia + " al " + fechaHasta.Dia + "/" + fechaDesde.Mes.GetXmlEnumAttributeValueFromEnum();
                }
                else
                {
                    result = XMLFechaToString(fechaDesde) + " - " + XMLFechaToString(fechaHasta);
                }
            }

            return result;
        }

        protected string XMLFechaToString(Fecha fecha)
        {
             return fecha.Dia + "/" + fecha.Mes.GetXmlEnumAttributeValueFromEnum() + "/" + fecha.Anho;
        }

        /// <summary>
        /// Reads forward from the current position and collects the text of the provincia and
        /// numero children. It stops at the ccc closing tag, leaving the caller's reader just past
        /// the block. Provincia "28" and numero "1234567" give "281234567". If either value is
        /// missing or blank, the result is null.
        /// </summary>
        protected string ObtenerCcc(ref XmlReader reader)
        {
            string result = null;

            string provincia = null, numero = null;

            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name.ToLower())
                    {
                        case "provincia":
                            // Steps onto the element's text node so that Value holds its content.
                            reader.Read();
                            provincia = reader.Value.Trim();
                            break;
                        case "numero":
                            reader.Read();
                            numero = reader.Value.Trim();
                            break;
                    }
                }
                else if (reader.Name.ToLower() == "ccc")
                {
                    break;//cerrado
                }
            }

            if (!string.IsNullOrEmpty(provincia) && !string.IsNullOrEmpty(numero))
            {
                result = provincia + numero;
            }

            return result;
        }

        /// <summary>
        /// Works like ObtenerCcc but collects dia, mes and anho. It stops at the first closing tag
        /// whose lower-cased name starts with the given prefix, so one method can close any
        /// periodo-prefixed block. Month and year are required. Without a day the result is
        /// "mes/anho"; with one it is "dia/mes/anho"; otherwise null.
        /// </summary>
        protected string ObtenerPeriodo(ref XmlReader reader, string periodoTagNameStartsWith = "periodo")
        {
            string result = null;

            string dia = null, mes = null, anho = null;

            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name.ToLower())
                    {
                        case "dia":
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
                else if (reader.Name.ToLower().StartsWith(periodoTagNameStartsWith))
                {
                    break;//cerrado
                }
            }

            if (!string.IsNullOrEmpty(mes) && !string.IsNullOrEmpty(anho))
            {
                if (string.IsNullOrEmpty(dia))
                {
                    result = mes + "/" + anho;
                }
                else
                {
                    result = dia + "/" + mes + "/" + anho;
                }
            }

            return result;
        }

        /// <summary>
        /// Scans each codigo in the calculosliquidacion block. When a code's text is 998, it reads
        /// the following datocalculado for its total. If several codes are 998, the last one wins;
        /// null means none was found.
        /// </summary>
        protected string ObtenerImporte(ref XmlReader reader)
        {
            string result = null;
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name.ToLower() == "codigo")
                    {
                        reader.Read();
                        if (reader.Value.Trim() == "998")//998 calificador de calculo que indica el valor de la cuota total en el mes
                        {
                            result = ObtenerValorCuotaTotal(ref reader);
                        }
                    }
                }
                else if (reader.Name.ToLower() == "calculosliquidacion")
                {
                    break;//cerrado
                }
            }
            return result;
        }

        /// <summary>
        /// Stops at the datocalculado end tag, so ObtenerImporte resumes its scan right after that
        /// block.
        /// </summary>
        protected string ObtenerValorCuotaTotal(ref XmlReader reader)
        {
            string valorCuotaTotal = null;
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name.ToLower() == "valorcuotatotal")
                    {
                        reader.Read();
                        valorCuotaTotal = reader.Value.Trim();
                    }
                }
                else if (reader.Name.ToLower() == "datocalculado")
                {
                    break;//cerrado
                }
            }
            return valorCuotaTotal;
        }

        /// <summary>
        /// Returns null unless both inputs are non-empty, and returns the value unchanged when they
        /// are equal. Otherwise it compares everything from the first slash on. "03/A" and "04/A"
        /// share "/A" and give "03 - 04/A", and "1/04/A" with "15/04/A" gives "1 - 15/04/A". Inputs
        /// with different tails are joined whole with " - ".
        /// </summary>
        public string ComponerPeriodo(string periodoDesde, string periodoHasta)
        {
            string result = null;

            if (!string.IsNullOrEmpty(periodoDesde) && !string.IsNullOrEmpty(periodoHasta))
            {
                if (periodoDesde == periodoHasta)
                {
                    result = periodoDesde;
                }
                else
                {
                    //comparo el mes y anio
                    var mesAnio1Pos = periodoDesde.IndexOf("/");
                    var mesAnio1 = periodoDesde.Substring(mesAnio1Pos, periodoDesde.Length - mesAnio1Pos);

                    var mesAnio2Pos = periodoHasta.IndexOf("/");
                    var mesAnio2 = periodoHasta.Substring(mesAnio2Pos, periodoHasta.Length - mesAnio2Pos);

                    if (mesAnio1 == mesAnio2)
                    {
                        var dia1 = periodoDesde.Substring(0, mesAnio1Pos);
                        var dia2 = periodoHasta.Substring(0, mesAnio2Pos);

                        result = dia1 + " - " + dia2 + mesAnio1;

                    }
                    else
                    {
                        result = periodoDesde + " - " + periodoHasta;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The files already read, with the moment each one was read.
        /// </summary>
        public IList<FicheroSiltraLecturaDto> GetFicherosSiltraLectura()
        {
            return repositoryFactory.GetAll<FicheroSiltraLectura>().ProjectedAsCollection<FicheroSiltraLectura, FicheroSiltraLecturaDto>();
        }

        /// <summary>
        /// Unlike ObtenerCcc, a missing account gives an empty string rather than null.
        /// </summary>
        protected string ObtenerCccDesdeCtaCot(CtaCot ctaCot)
        {
            if (ctaCot == null) return String.Empty;
            return ctaCot.Provincia + ctaCot.Numero;
        }

        #region Privados
        

        /// <summary>
        /// Only one node is read before the check. IsStartElement moves past non-content nodes such
        /// as a declaration or comments, so the check compares the root element's name with
        /// startElementName, case-sensitively.
        /// </summary>
        private Dto ObtenerFicheroDto<Dto>(string fichero, string startElementName) where Dto : BaseDto
        {
            Dto result = null;

            XmlReader reader = XmlReader.Create(fichero);

            try
            {
                reader.Read();

                if (reader.IsStartElement() && reader.Name == startElementName)
                {
                    result = LeerDatosDeFichero<Dto>(fichero, ref reader);
                }
            }
            finally
            {
                reader.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns null when no id is given, when the system has no installation directory, or when
        /// the configured subfolder is empty. The root element name selects the configuration key.
        /// respuesta and calculos use the received folder; bases and the solicitud names use the
        /// request folder; relacionnominaltrabajadores, reciboliquidacioncotizaciones and dcl share
        /// one folder. Unlisted names fall back to the received folder.
        /// </summary>
        protected string ObtenerDirectorio(int? autorizadoSistemaRedId, string startElementName)
        {
            string result = null;

            if (autorizadoSistemaRedId.HasValue)
            {
                //obtengo la ruta de instalación de siltra del sistema autorizado
                AutorizadoSistemaRed autorizacionSistemaRed = this.repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId.Value);

                if (!string.IsNullOrEmpty(autorizacionSistemaRed.DirectorioInstalacionSiltra))
                {
                    //obtengo la ruta del directorio de respuestas de Siltra
                    var clave = "Siltra_Subcarpeta_Ficheros_Recibidos";
                    switch (startElementName.ToLower())
                    {
                        case "respuesta":
                        case "calculos":
                        case "TrabajadoresTramos":
                            clave = "Siltra_Subcarpeta_Ficheros_Recibidos";
                            break;
                        case "bases":
                        case "solicitudborrador":
                        case "solicitudcalculos":
                        case "solicitudconfirmacion":
                        case "solicitudtrabajadorestramos":
                            clave = "Siltra_Subcarpeta_Ficheros_Solicitud";
                            break;
                        case "relacionnominaltrabajadores":
                        case "reciboliquidacioncotizaciones":
                        case "dcl":
                            clave = "Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL";
                            break;
                        default:
                            clave = "Siltra_Subcarpeta_Ficheros_Recibidos";
                            break;
                    }
                    
                    var carpeta = ConfigManager.GetValue(clave);
                    if (!string.IsNullOrEmpty(carpeta))
                    {
                        result = Path.Combine(autorizacionSistemaRed.DirectorioInstalacionSiltra, carpeta);
                        // For those three names, written exactly in lower case, an RNT, RLC or DCL
                        // subfolder is appended beneath the shared folder.
                        if (startElementName == "relacionnominaltrabajadores")
                            result = Path.Combine(result, "RNT");
                        else if(startElementName == "reciboliquidacioncotizaciones")
                            result = Path.Combine(result, "RLC");
                        else if(startElementName == "dcl") //RLC detalle
                            result = Path.Combine(result, "DCL");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null, not an empty list, when the folder is missing. The file list is enumerated
        /// lazily, as ObtenerFicheros iterates it.
        /// </summary>
        protected IEnumerable<string> ObtenerFicherosXMLDirectorio(string directorio)
        {
            IEnumerable<string> result = null;

            if (Directory.Exists(directorio))
            {
                result = Directory.EnumerateFiles(directorio, "*.xml");
            }

            return result;
        }

        #endregion
    }
}
