// Starts the stand-ins of the maker's servers on this machine, at the addresses of the settings: the program's
// own keys (appSettings ConveniosWebUrl, AsesorDeskUrl, AsesorDeskContabilidadUrl; the client endpoint
// ServiceConvenio; system.net/mailSettings), read from this program's App.config, or from the configuration of
// the process that starts them (the tests). They serve until the program is stopped (Ctrl+C, or kill of its id).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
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
                abiertos = new List<IDisposable>
                {
                    new ServidorFicheros(Ajuste("ConveniosWebUrl", "http://localhost:8738/convenios/"), Carpeta("convenios")),
                    ServicioConvenios.Abrir(endpoint.Address.ToString(), Carpeta("convenios")),
                    new ServidorCorreo(correo.Network.Port, Carpeta("correo")),
                };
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
