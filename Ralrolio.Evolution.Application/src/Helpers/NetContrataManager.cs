/*
 * Static helpers for calling the NetContrata web services and handling their payloads. Execute and
 * SendRequest each build a RestSharp client, can attach the client certificate from user.pfx in
 * the application's base directory, serialize the request object to JSON with Newtonsoft and block
 * until the reply arrives. Execute returns the raw text, while SendRequest deserializes it and can
 * save it through WriteResponse. Both set ServicePointManager.SecurityProtocol, a process-wide
 * setting shared by every later connection. The remaining methods convert text to Base64, write
 * replies or data under folders of the current directory, and move objects to and from XML with
 * XmlSerializer.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Application.Helpers
{

    /// <summary>
    /// Clase para manejar los Web Service de NetContrata
    /// </summary>
    public static class NetContrataManager
    {
        /// <summary>
        /// Método para ejecutar los Web Service de NetContrata
        /// </summary>
        public static string Execute<T>(string url, T netContrata, bool nullValueHandlingIgnore = false) where T : class
        {

            // Looked up next to the executable, not in the current directory that the write
            // helpers use.
            string certificate = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "user.pfx");
            string certPass = "<certificate-password>";

            // Process-wide: this enables TLS 1.0, 1.1 and 1.2 for every later connection in the
            // process, not just this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Obtenemos el X509Certificate2 (como en SendRequest, si el fichero está)
            X509Certificate2 cert = File.Exists(certificate) ? new X509Certificate2(certificate, certPass) : null;

            // Añadimos el X509Certificate2 a la llamada del Web Service
            var client = new RestClient(url);
            // A missing pfx file leaves cert null and is not an error. A file that exists but
            // won't open with the password makes the X509Certificate2 constructor throw before any
            // request is made.
            client.ClientCertificates = new X509CertificateCollection();
            // With no certificate, the request goes out with an empty collection, that is, without
            // a client certificate.
            if (cert != null)
                client.ClientCertificates.Add(cert);

            // Creamos la petición Post
            var request = new RestRequest("/", Method.POST);

            // Serializamos el objeto para mandarlo en el POST.
            // Vamos a serializar el objeto ya que no deserializa bien el objeto y cuando es compleja falla siempre.
            // En la conversión del objeto a JSON es donde habitualmente falla. SI NO FALLA LA DESERIALIZACIÓN NO ES NECESARIO SERIALIZAR, ENVIANDO 
            // DIRECTAMENTE EL OBJETO

            string netContrataJson=null;
            // With the flag, null properties are left out and the text is indented; without it,
            // every property is written on one line. E.g. an object with A = 1 and B = null yields
            // only A in the first case and also "B":null in the second.
            if(nullValueHandlingIgnore)
                netContrataJson = JsonConvert.SerializeObject(netContrata, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            else 
                netContrataJson = JsonConvert.SerializeObject(netContrata);

            // The reply is then awaited with .Result, which blocks the calling thread. Its Content
            // is returned whatever the HTTP status, and null comes back only when the response
            // object itself is null.
            request.AddJsonBody(netContrataJson);

            // Ejecutamos
            var result = client.ExecuteAsync(request).Result;

            // Devolvemos el resultado
            if (result != null)
                return result.Content;
            else
                return null;
        }

        /// <summary>
        /// Sends <paramref name="body"/> (none when null) as JSON to <paramref name="path"/> of the
        /// NetContrata gateway (the setting NetContrataUrl; without it, this machine) and reads the
        /// JSON reply as <typeparamref name="TResp"/>. As in <see cref="Execute{T}"/>, the client
        /// certificate goes with the call when <paramref name="conCertificado"/>, and null values are
        /// left out of the body when <paramref name="nullValueHandlingIgnore"/>; with
        /// <paramref name="guardarRespuesta"/> the reply is kept in a file named after
        /// <paramref name="nombre"/> (see <see cref="WriteResponse(string, string)"/>).
        /// </summary>
        public static TResp SendRequest<TResp, TReq>(TReq body, string path, Method method, bool conCertificado, bool nullValueHandlingIgnore, bool guardarRespuesta, string nombre)
        {
            // The base address comes from the NetContrataUrl setting, with the local default when
            // the lookup yields null; path is resolved against it per request.
            var client = new RestClient(ConfigManager.GetValue("NetContrataUrl") ?? "http://localhost:8736/");
            // Unlike Execute, protocol and certificate are set only when conCertificado is true; a
            // missing pfx still lets the call proceed without one.
            if (conCertificado)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                string certificate = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "user.pfx");
                if (File.Exists(certificate))
                    client.ClientCertificates = new X509CertificateCollection { new X509Certificate2(certificate, "<certificate-password>") };
            }

            var request = new RestRequest(path, method);
            // A null body sends no body at all. With nullValueHandlingIgnore, nulls are omitted
            // but, unlike Execute, the JSON is not indented.
            if (body != null)
                request.AddJsonBody(nullValueHandlingIgnore
                    ? JsonConvert.SerializeObject(body, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore })
                    : JsonConvert.SerializeObject(body));

            var result = client.ExecuteAsync(request).Result;
            // The reply is awaited with .Result. A null reply or empty content returns
            // default(TResp), which is null for reference types, and nothing is written to disk.
            if (result == null || string.IsNullOrEmpty(result.Content))
                return default(TResp);
            // Saved as nombre plus ".json" in the NetContrataResponse folder before deserializing,
            // so the raw reply is kept even if the next line throws.
            if (guardarRespuesta)
                WriteResponse(nombre + ".json", result.Content);
            // The status code is never checked, so only the content decides; JSON that doesn't fit
            // TResp makes Newtonsoft throw.
            return JsonConvert.DeserializeObject<TResp>(result.Content);
        }

        /// <summary>
        /// Devuelve el texto del fichero pasado por parámetros en Base64.
        /// </summary>
        public static string GetBase64FromFile(string filePath, Encoding encoding)
        {
            var fileContent = string.Empty;

            // This StreamReader overload detects a byte order mark and skips it, so the Base64
            // covers only the text, re-encoded with the given encoding.
            using (var sr = new StreamReader(filePath, encoding))
            {
                fileContent = sr.ReadToEnd();
                sr.Close();
            }

            // E.g. a file holding "AB" in UTF-8 gives the bytes 0x41 0x42 and then "QUI="; an
            // empty file gives an empty string.
            return GetBase64FromString(fileContent, encoding);
        }

        /// <summary>
        /// Devuelve el texto del string pasado por parámetros en Base64.
        /// </summary>
        public static string GetBase64FromString(string content, Encoding encoding)
        {
            var result = string.Empty;

            // Null or empty content returns the empty string instead of throwing.
            if (!string.IsNullOrEmpty(content))
                result = Convert.ToBase64String((encoding.GetBytes(content.ToString())));

            return result;
        }

        /// <summary>
        /// Guardamos la respuesta en un fichero en el directorio NetContrataResponse dentro del directorio actual.
        /// </summary>
        public static void WriteResponse(string fileName, string responseFromServer)
        {
            // Relative to the process's current directory, which may differ from the base
            // directory where user.pfx is looked up.
            var directory = Path.Combine(Directory.GetCurrentDirectory(), "NetContrataResponse");
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            string filePath = Path.Combine(directory, fileName);
            FileHelper.WriteAllLines(filePath, responseFromServer);
        }

        /// <summary>
        /// Writes the content to a file of the given folder under the current directory, appending when asked.
        /// </summary>
        public static void WriteData(string fileName, string content, string folder, bool append)
        {
            // folder is combined as given, so it may name a nested path; CreateDirectory makes
            // every missing level.
            var directory = Path.Combine(Directory.GetCurrentDirectory(), folder);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            string filePath = Path.Combine(directory, fileName);
            // Append adds to an existing file or creates it; otherwise the file is created or
            // replaced.
            if (append)
                File.AppendAllText(filePath, content);
            else
                File.WriteAllText(filePath, content);
        }

        /// <summary>
        /// Guardamos la respuesta en un fichero en el directorio NetContrataResponse dentro del directorio actual.
        /// </summary>
        /// <param name="fileName">Nombre del fichero XML donde guardará la respuesta.</param>
        /// <param name="datos">Objeto correspondiente que quiere guardar en el Fichero.</param>
        public static void WriteResponse<T>(string fileName, T datos)
        {
            // Calls with a string argument bind to the non-generic overload instead, so this path
            // XML-serializes other objects; a null object passes empty content on.
            string contenido = GetXml(datos);
            WriteResponse(fileName, contenido);
        }


        /// <summary>
        /// Método que convierte un string con formato xml a un objeto.
        /// </summary>
        /// <typeparam name="T">Tipo de Objeto a deserealizar.</typeparam>
        /// <param name="responseFromServer">XML en forma de string que se quiere convertir a objeto.</param>
        /// <returns>Objeto resultante de la conversión.</returns>
        public static T Deseserialize<T>(string responseFromServer) where T : class
        {
            T datos;
            datos = null;
            XmlSerializer xmlSerializer = null;

            try
            {
                // A new XmlSerializer is built on each call; T needs a public parameterless
                // constructor, or construction throws.
                xmlSerializer = new XmlSerializer(typeof(T));
                // A null string makes StringReader throw ArgumentNullException; malformed XML or a
                // root element that doesn't match T makes Deserialize throw
                // InvalidOperationException.
                using (StringReader textReader = new StringReader(responseFromServer))
                {
                    using (XmlReader xmlReader = XmlReader.Create(textReader))
                    {
                        datos = (T)xmlSerializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return datos;
        }

        /// <summary>
        /// Método que convierte un objeto en un string en formato xml.
        /// </summary>
        /// <typeparam name="T">Tipo de objeto a convertir .NET</typeparam>
        /// <param name="datos">Objeto a convertir .NET</param>
        /// <returns>Texto xml resultante de la conversión del objeto.</returns>
        public static string GetXml<T>(T datos)
        {
            string xml = string.Empty;

            // A null object gives the empty string without serializing.
            if (datos != null)
            {
                // Serializamos el objeto en un StringWriter
                using (StringWriter_ISO_8859_1 writer = new StringWriter_ISO_8859_1())
                {
                    // Serializes by the declared T, not the runtime type, so a derived object
                    // whose type the serializer doesn't know makes Serialize throw.
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    xmlSerializer.Serialize(writer, datos);
                    // Returns all the text gathered in the StringWriter_ISO_8859_1 writer, with
                    // the XML declaration at its start.
                    xml = writer.ToString();
                }
            }

            return xml;
        }
    }
}
