// Stand-in for the certificate calls of the maker's subcontractor gateway (NetContrataUrl), not the maker's code:
// subir_certificado, sustituir_certificado and eliminar_certificado, each a POST of the JSON the program sends
// (cif, certificado: the certificate file in base64, pwd, serial_certificado_antiguo), answered with the XML
// DATOS (ok, body/serial, status/status_code and reason) that the program reads. The certificates are held per
// cif sent, in the folder <cif>/<serial>.pfx, as sent; a certificate is read with its password to give its serial.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Linq;

namespace Servidores
{
    public class PasarelaNetContrata : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object bloqueo = new object();
        private readonly string carpeta;

        public PasarelaNetContrata(string url, string carpeta)
        {
            this.carpeta = carpeta;
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            Program.Escuchar(listener, Atender);
        }

        private void Atender(HttpListenerContext context)
        {
            XElement respuesta;
            try
            {
                var datos = (Peticion)new DataContractJsonSerializer(typeof(Peticion)).ReadObject(context.Request.InputStream);
                string operacion = context.Request.Url.AbsolutePath.Trim('/');
                operacion = operacion.Substring(operacion.LastIndexOf('/') + 1);
                lock (bloqueo)
                    respuesta = Responder(operacion, datos.cif, datos.certificado, datos.pwd, datos.serial_certificado_antiguo);
            }
            catch (Exception ex)
            {
                respuesta = Datos(false, null, 400, ex.Message);
            }
            var bytes = Encoding.UTF8.GetBytes(respuesta.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The request's fields, under the names the program sends.
        /// </summary>
        [DataContract]
        private class Peticion
        {
            [DataMember] public string cif;
            [DataMember] public string certificado;
            [DataMember] public string pwd;
            [DataMember] public string serial_certificado_antiguo;
        }

        private XElement Responder(string operacion, string cif, string certificado, string pwd, string serialAntiguo)
        {
            if (string.IsNullOrWhiteSpace(cif))
                return Datos(false, null, 400, "Falta el CIF de la cuenta");
            string suyos = Path.Combine(carpeta, cif.Trim().ToUpperInvariant());
            switch (operacion)
            {
                case "subir_certificado":
                    return Datos(true, Guardar(suyos, certificado, pwd), 200, "Certificado subido");
                case "sustituir_certificado":
                    if (!File.Exists(Fichero(suyos, serialAntiguo)))
                        return Datos(false, null, 404, "No existe el certificado " + serialAntiguo);
                    string nuevo = Guardar(suyos, certificado, pwd);
                    if (nuevo != serialAntiguo)
                        File.Delete(Fichero(suyos, serialAntiguo));
                    return Datos(true, nuevo, 200, "Certificado sustituido");
                case "eliminar_certificado":
                    // The deletion sends the serial in the certificado field.
                    if (!File.Exists(Fichero(suyos, certificado)))
                        return Datos(false, null, 404, "No existe el certificado " + certificado);
                    File.Delete(Fichero(suyos, certificado));
                    return Datos(true, null, 200, "Certificado eliminado");
                default:
                    return Datos(false, null, 404, "Operación desconocida " + operacion);
            }
        }

        /// <summary>
        /// Holds the certificate sent (base64 of the file) under its serial, once it opens with its password.
        /// </summary>
        private static string Guardar(string suyos, string certificado, string pwd)
        {
            if (string.IsNullOrEmpty(certificado))
                throw new InvalidOperationException("Falta el certificado");
            byte[] contenido = Convert.FromBase64String(certificado);
            string serial;
            try
            {
                serial = new X509Certificate2(contenido, pwd).SerialNumber;
            }
            catch (Exception)
            {
                throw new InvalidOperationException("El certificado no se puede leer con la contraseña dada");
            }
            Directory.CreateDirectory(suyos);
            File.WriteAllBytes(Fichero(suyos, serial), contenido);
            return serial;
        }

        private static string Fichero(string suyos, string serial)
        {
            return Path.Combine(suyos, Path.GetFileName(serial ?? string.Empty) + ".pfx");
        }

        private static XElement Datos(bool ok, string serial, int codigo, string motivo)
        {
            return new XElement("DATOS",
                new XElement("ok", ok ? "true" : "false"),
                new XElement("body", new XElement("serial", serial ?? string.Empty)),
                new XElement("status", new XElement("status_code", codigo), new XElement("reason", motivo)));
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
