// Part of the stand-ins of the maker's servers, not the maker's code: answers SOAP 1.1 calls (document/literal,
// wrapped, as the program's SoapHttpClientProtocol clients send them) over HTTP, each address by an object whose
// public method of the operation's name takes the parameters of the same names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Servidores
{
    public class ServidorSoap : IDisposable
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Espacio = "http://tempuri.org/";
        private readonly HttpListener listener = new HttpListener();
        private readonly IDictionary<string, object> servicios;

        /// <summary>
        /// <paramref name="servicios"/>: the address of each service and the object that answers it.
        /// </summary>
        public ServidorSoap(IDictionary<string, object> servicios)
        {
            this.servicios = servicios.ToDictionary(s => new Uri(s.Key).AbsolutePath.ToLowerInvariant(), s => s.Value);
            foreach (var url in servicios.Keys.Select(u => u.Substring(0, u.LastIndexOf('/') + 1)).Distinct())
                listener.Prefixes.Add(url);
            Program.Escuchar(listener, Atender);
        }

        private void Atender(HttpListenerContext context)
        {
            string respuesta;
            object servicio;
            try
            {
                if (!servicios.TryGetValue(context.Request.Url.AbsolutePath.ToLowerInvariant(), out servicio))
                    throw new InvalidOperationException("No service at " + context.Request.Url.AbsolutePath);
                XElement llamada;
                using (var lector = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    llamada = XDocument.Parse(lector.ReadToEnd()).Root.Element(XName.Get("Body", Soap)).Elements().First();
                respuesta = Responder(servicio, llamada);
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                var error = ex is TargetInvocationException ? ex.InnerException : ex;
                respuesta = new XElement(XName.Get("Fault", Soap), new XElement("faultcode", "soap:Server"), new XElement("faultstring", error.Message)).ToString();
                context.Response.StatusCode = 500;
            }
            var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>"
                + respuesta + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The operation's response element: its parameters read from the call's elements of their names, its
        /// result written under the element OperationResult.
        /// </summary>
        private static string Responder(object servicio, XElement llamada)
        {
            var operacion = llamada.Name.LocalName;
            var metodo = servicio.GetType().GetMethod(operacion);
            if (metodo == null)
                throw new InvalidOperationException("Unknown operation " + operacion);
            var argumentos = metodo.GetParameters().Select(p =>
            {
                var elemento = llamada.Elements().FirstOrDefault(e => e.Name.LocalName == p.Name);
                if (elemento == null)
                    return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
                if (p.ParameterType == typeof(byte[]))
                    return Convert.FromBase64String(elemento.Value);
                using (var lector = elemento.CreateReader())
                    return new XmlSerializer(p.ParameterType, new XmlRootAttribute(p.Name) { Namespace = elemento.Name.NamespaceName }).Deserialize(lector);
            }).ToArray();
            var resultado = metodo.Invoke(servicio, argumentos);

            var texto = new StringBuilder();
            using (var escritor = XmlWriter.Create(texto, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
            {
                escritor.WriteStartElement(operacion + "Response", Espacio);
                new XmlSerializer(metodo.ReturnType, new XmlRootAttribute(operacion + "Result") { Namespace = Espacio }).Serialize(escritor, resultado);
                escritor.WriteEndElement();
            }
            return texto.ToString();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
