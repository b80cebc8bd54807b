// Starts the stand-ins of the maker's servers on this machine, at the addresses of the settings: the program's
// own keys (appSettings ConveniosWebUrl, AsesorDeskUrl, AsesorDeskContabilidadUrl, NetContrataUrl; the client endpoint
// ServiceConvenio; system.net/mailSettings), read from this program's App.config, or from the configuration of
// the process that starts them (the tests). They serve until the program is stopped (Ctrl+C, or kill of its id).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.ServiceModel.Configuration;
using System.Threading;

namespace Servidores
{
    public static class Program
    {
        private static readonly object bloqueo = new object();
        private static List<IDisposable> abiertos;

        /// <summary>
        /// The folder beside the program that holds a stand-in's files (agreements, mails received...).
        /// </summary>
        public static string Carpeta(string nombre)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nombre);
        }

        /// <summary>
        /// Starts <paramref name="listener"/> and answers each request on a pool thread by <paramref name="atender"/>,
        /// until the listener is closed.
        /// </summary>
        public static void Escuchar(HttpListener listener, Action<HttpListenerContext> atender)
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => atender(context));
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Starts every stand-in once in this process, each at its setting's address.
        /// </summary>
        public static void Arrancar()
        {
            lock (bloqueo)
            {
                if (abiertos != null)
                    return;
                var endpoint = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints.Cast<ChannelEndpointElement>().Single(e => e.Name == "ServiceConvenio");
                var correo = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                var portal = new PortalAsesorDesk(Carpeta("asesordesk"));
                var abriendo = new List<IDisposable>();
                try
                {
                    abriendo.Add(new ServidorFicheros(Ajuste("ConveniosWebUrl", "http://localhost:8738/convenios/"), Carpeta("convenios")));
                    abriendo.Add(ServicioConvenios.Abrir(endpoint.Address.ToString(), Carpeta("convenios")));
                    abriendo.Add(new ServidorCorreo(correo.Network.Port, Carpeta("correo")));
                    abriendo.Add(new PasarelaNetContrata(Ajuste("NetContrataUrl", "http://localhost:8736/"), Carpeta("netcontrata")));
                    abriendo.Add(new ServidorSoap(new Dictionary<string, object>
                    {
                        { Ajuste("AsesorDeskUrl", "http://localhost:8735/asesordesk/wsLaboral.asmx"), portal.Laboral },
                        { Ajuste("AsesorDeskContabilidadUrl", "http://localhost:8735/asesordesk/Evolution.asmx"), portal.Contabilidad },
                    }));
                }
                catch (Exception)
                {
                    // An address already served: the ones opened are closed again, so a later call can retry.
                    abriendo.ForEach(a => a.Dispose());
                    throw;
                }
                abiertos = abriendo;
            }
        }

        private static string Ajuste(string clave, string valor)
        {
            return ConfigurationManager.AppSettings[clave] ?? valor;
        }

        public static void Main()
        {
            Arrancar();
            Console.WriteLine("Stand-ins serving; Ctrl+C stops them.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
