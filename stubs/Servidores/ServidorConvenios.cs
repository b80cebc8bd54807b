// Stand-in for the maker's agreement servers, not the maker's code: a folder of agreement files (the catalogue
// convenios.xml and each agreement's <code>.xml) served over HTTP at ConveniosWebUrl, and the agreement server
// ServiceConvenio (basicHttpBinding, the operations the client calls) answering from the same folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Xml.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;

namespace Servidores
{
    /// <summary>
    /// Serves the files of a folder under an address: the last segment of the request names the file.
    /// </summary>
    public class ServidorFicheros : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string carpeta;

        public ServidorFicheros(string url, string carpeta)
        {
            this.carpeta = carpeta;
            listener.Prefixes.Add(url);
            Program.Escuchar(listener, Atender);
        }

        private void Atender(HttpListenerContext context)
        {
            var fichero = Path.Combine(carpeta, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
            var bytes = File.Exists(fichero) ? File.ReadAllBytes(fichero) : new byte[0];
            context.Response.StatusCode = File.Exists(fichero) ? 200 : 404;
            context.Response.ContentType = "text/xml";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// The operations of the agreement server that the program calls (contract IServiceConvenio).
    /// </summary>
    [ServiceContract(Name = "IServiceConvenio", Namespace = "http://tempuri.org/")]
    public interface IServicioConvenios
    {
        [OperationContract(Action = "http://tempuri.org/IServiceConvenio/GetConvenios", ReplyAction = "http://tempuri.org/IServiceConvenio/GetConveniosResponse")]
        ConvenioMaestro[] GetConvenios();

        [OperationContract(Action = "http://tempuri.org/IServiceConvenio/GetConvenio", ReplyAction = "http://tempuri.org/IServiceConvenio/GetConvenioResponse")]
        ConvenioMaestro GetConvenio(string codigo, string anyo);
    }

    /// <summary>
    /// The agreement server over the agreements folder: the catalogue's rows as master agreements, and one
    /// agreement read from its file, with its salary concepts and one category per salary table year.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class ServicioConvenios : IServicioConvenios
    {
        private readonly string carpeta;

        public ServicioConvenios(string carpeta)
        {
            this.carpeta = carpeta;
        }

        /// <summary>
        /// Hosts the server at the address of the client's endpoint ServiceConvenio.
        /// </summary>
        public static ServiceHost Abrir(string url, string carpeta)
        {
            var host = new ServiceHost(new ServicioConvenios(carpeta), new Uri(url));
            host.AddServiceEndpoint(typeof(IServicioConvenios), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "");
            // Opened on a thread of its own: under Mono, Open leaves an ambient transaction (Transaction.Current) on the
            // thread that opens it, and the caller's later database work on that thread would enlist in it.
            ExceptionDispatchInfo error = null;
            var hilo = new Thread(() => { try { host.Open(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } });
            hilo.Start();
            hilo.Join();
            if (error != null) error.Throw();
            return host;
        }

        /// <summary>
        /// Every agreement of the catalogue: read from its file where the folder holds one, else the row alone.
        /// </summary>
        public ConvenioMaestro[] GetConvenios()
        {
            return Filas().Select(f => GetConvenio(CodigoWeb(f), null) ?? Convenio(f)).ToArray();
        }

        public ConvenioMaestro GetConvenio(string codigo, string anyo)
        {
            var fichero = Path.Combine(carpeta, codigo + ".xml");
            var fila = Filas().FirstOrDefault(f => CodigoWeb(f) == codigo);
            if (!File.Exists(fichero) || fila == null)
                return null;
            var convenio = Convenio(fila);
            convenio.Anyo = anyo ?? convenio.Anyo;
            var xml = XDocument.Load(fichero).Root;
            var generales = xml.Element("DATOS_GENERALES");
            convenio.AmbitoAplicacion = (string)generales.Element("AMBITO") ?? convenio.AmbitoAplicacion;
            convenio.ConvenioSeguridadSocial = new ConvenioSeguridadSocial { Codigo = (string)generales.Element("CODIGO_SS"), Descripcion = (string)generales.Element("NOMBRE") };
            foreach (var concepto in xml.Elements("CATALOGO_CPTOS_RETRIB").Elements("CPTO_IT"))
            {
                var codigoConcepto = (int)concepto.Element("CODIGO");
                convenio.AddConceptoSalarial(Concepto(codigoConcepto, (string)concepto.Element("NOMBRE")));
            }
            foreach (var tabla in xml.Elements("TABLAS_SALARIALES").Elements("TAB_SAL_IT"))
            {
                var anyoTabla = (int)tabla.Element("AÑO");
                if (anyoTabla.ToString() == convenio.Anyo)
                    convenio.HorasTrabajoAnyo = (int?)tabla.Elements("COMPUTO_HORAS").Elements("COMPUTO_HORAS_TOTAL").FirstOrDefault() ?? 0;
                foreach (var categoria in tabla.Elements("CATEGORIAS_PROFESIONALES").Elements("CAT_PROF_IT"))
                {
                    var descripcion = string.Join("", categoria.Elements("GRUPO").Select(g => g.Value + " ")) + (string)categoria.Element("NOMBRE");
                    var nueva = ConvenioFactory.CreateCategoria();
                    nueva.Codigo = (int)categoria.Element("CODIGO");
                    nueva.CodigoWebExterno = nueva.Codigo;
                    nueva.Anyo = anyoTabla;
                    nueva.Descripcion = descripcion;
                    nueva.DescripcionAbreviada = (string)categoria.Element("NOMBRE");
                    convenio.Categorias.Add(nueva);
                }
            }
            return convenio;
        }

        private static ConceptoSalarialConvenio Concepto(int codigo, string descripcion)
        {
            var concepto = ConvenioFactory.CreateConceptoSalarialConvenio();
            concepto.Codigo = codigo;
            concepto.CodigoWebExterno = codigo;
            concepto.Descripcion = descripcion;
            return concepto;
        }

        private IEnumerable<XElement> Filas()
        {
            return XDocument.Load(Path.Combine(carpeta, "convenios.xml")).Root.Elements("row");
        }

        private static string CodigoWeb(XElement fila)
        {
            return Path.GetFileNameWithoutExtension(((string)fila.Element("Documento")).Trim()).ToLowerInvariant();
        }

        /// <summary>
        /// A catalogue row: the publication is "date, bulletin", the code and duration "registration code expiry, duration".
        /// </summary>
        private static ConvenioMaestro Convenio(XElement fila)
        {
            var territorio = ((string)fila.Element("Territorio")).Trim();
            var vigencia = Fecha((string)fila.Element("Vigencia"));
            var publicacion = ((string)fila.Element("Publicacion") ?? string.Empty).Split(',');
            var codigoYDuracion = ((string)fila.Element("Codigo_y_duracion") ?? string.Empty).Split(',')[0].Split(' ');
            return new ConvenioMaestro
            {
                CodigoWebExterno = CodigoWeb(fila),
                Descripcion = ((string)fila.Element("Convenio")).Trim() + (territorio == "ESPAÑA" ? string.Empty : " DE " + territorio),
                Anyo = vigencia?.Year.ToString(),
                FechaEntradaVigor = vigencia,
                AmbitoAplicacion = (string)fila.Element("Ambito"),
                FechaAplicacion = Fecha(publicacion[0]),
                Boletin = publicacion.Length > 1 ? publicacion[1].Trim() : null,
                FechaCaducidad = Fecha(codigoYDuracion.Last()),
                ConvenioSeguridadSocial = codigoYDuracion.Length == 2
                    ? new ConvenioSeguridadSocial { Codigo = codigoYDuracion[0], Descripcion = ((string)fila.Element("Convenio")).Trim() } : null
            };
        }

        private static DateTime? Fecha(string texto)
        {
            DateTime fecha;
            return DateTime.TryParse((texto ?? string.Empty).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha) ? fecha : (DateTime?)null;
        }
    }
}
