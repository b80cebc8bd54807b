// Stand-in for the SMTP server of system.net/mailSettings and of the mail preferences, not a mail server: it
// receives on this machine (HELO/EHLO, MAIL, RCPT, DATA, RSET, NOOP, QUIT; no authentication or TLS offered)
// and writes each message it receives, as it came, to a folder (one .eml file a message). Nothing is delivered.
// (No served SMTP server package runs here: SmtpServer needs netstandard2.1, netDumbster fails under Mono.)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servidores
{
    public class ServidorCorreo : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string carpeta;

        public ServidorCorreo(int puerto, string carpeta)
        {
            this.carpeta = carpeta;
            Directory.CreateDirectory(carpeta);
            listener = new TcpListener(IPAddress.Loopback, puerto);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient cliente;
                    try { cliente = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Atender(TcpClient cliente)
        {
            using (cliente)
            using (var stream = cliente.GetStream())
            using (var lector = new StreamReader(stream, Encoding.UTF8))
            using (var escritor = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
            {
                escritor.WriteLine("220 localhost SMTP stand-in");
                string linea;
                while ((linea = lector.ReadLine()) != null)
                {
                    var orden = linea.Length >= 4 ? linea.Substring(0, 4).ToUpperInvariant() : linea.ToUpperInvariant();
                    if (orden == "QUIT")
                    {
                        escritor.WriteLine("221 Bye");
                        return;
                    }
                    if (orden == "DATA")
                    {
                        escritor.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var mensaje = new StringBuilder();
                        while ((linea = lector.ReadLine()) != null && linea != ".")
                            mensaje.Append(linea.StartsWith("..") ? linea.Substring(1) : linea).Append("\r\n");
                        var fichero = Path.Combine(carpeta, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N") + ".eml");
                        File.WriteAllText(fichero, mensaje.ToString());
                        escritor.WriteLine("250 OK");
                    }
                    else if (orden == "EHLO" || orden == "HELO" || orden == "MAIL" || orden == "RCPT" || orden == "RSET" || orden == "NOOP")
                        escritor.WriteLine("250 OK");
                    else
                        escritor.WriteLine("502 Command not implemented");
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
