using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;

namespace Ralrolio.Core.Application.Helpers
{
    /// <summary>
    /// Reading, writing, naming, packing and downloading the files the application exchanges
    /// (official files, exports, forms).
    /// </summary>
    public static class FileHelper
    {
        private const char Separator = ';';

        /// <summary>
        /// The whole text of the file.
        /// </summary>
        public static string Read(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Writes <paramref name="content"/> (its lines already joined) as the file's whole text,
        /// replacing any earlier file.
        /// </summary>
        public static void WriteAllLines(string path, string content)
        {
            File.WriteAllText(path, content ?? string.Empty);
        }

        /// <summary>
        /// The field at <paramref name="index"/> of a split line, trimmed; empty when the line has
        /// fewer fields.
        /// </summary>
        public static string GetDatoLineaFichero(string[] campos, int index)
        {
            if (campos == null || index < 0 || index >= campos.Length) return string.Empty;
            return (campos[index] ?? string.Empty).Trim();
        }

        /// <summary>
        /// A new file path in <paramref name="directorio"/>: prefix, "_", an external reference of
        /// "R" and seven digits, and the extension; the reference is drawn again while the file
        /// exists. <see cref="GetReferenciaExterna"/> reads the reference back.
        /// </summary>
        public static string GenerarFileName(string directorio, string prefijo, string extension)
        {
            var random = new Random();
            string path;
            do
            {
                string referencia = "R" + random.Next(1000000, 10000000).ToString();
                path = Path.Combine(directorio ?? string.Empty, prefijo + "_" + referencia + "." + (extension ?? string.Empty).TrimStart('.'));
            }
            while (File.Exists(path));
            return path;
        }

        /// <summary>
        /// The external reference that <see cref="GenerarFileName"/> put in the file name: the
        /// text after its last "_", without the extension (the whole name when it has no "_").
        /// </summary>
        public static string GetReferenciaExterna(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path) ?? string.Empty;
            return name.Substring(name.LastIndexOf('_') + 1);
        }

        /// <summary>
        /// The object serialised as XML.
        /// </summary>
        public static string GetXml(object value)
        {
            var serializer = new XmlSerializer(value.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// One line per item, its public readable properties in declaration order separated by ';'.
        /// </summary>
        public static string ExportToString<T>(IEnumerable<T> items)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                                 .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            var text = new StringBuilder();
            foreach (T item in items)
            {
                text.AppendLine(string.Join(Separator.ToString(), properties.Select(p => Convert.ToString(p.GetValue(item, null)))));
            }
            return text.ToString();
        }

        /// <summary>
        /// Packs the files into a new zip at <paramref name="zipPath"/> (replacing it), each at the
        /// zip's root under its own name.
        /// </summary>
        public static void Compress(string zipPath, IEnumerable<string> files)
        {
            if (File.Exists(zipPath)) File.Delete(zipPath);
            using (FileStream stream = File.Create(zipPath))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    ZipArchiveEntry entry = zip.CreateEntry(Path.GetFileName(file));
                    using (Stream target = entry.Open())
                    using (FileStream source = File.OpenRead(file))
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }

        /// <summary>
        /// The data of a GZip-compressed document, unpacked.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            if (data == null) return null;
            using (var source = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var result = new MemoryStream())
            {
                source.CopyTo(result);
                return result.ToArray();
            }
        }

        /// <summary>
        /// Writes the data to a new temporary file with that extension (".pdf") and returns its path.
        /// </summary>
        public static string BytesToFile(byte[] data, string extension)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// The text of a resource embedded in the loaded assembly <paramref name="assemblyName"/>
        /// whose name ends with <paramref name="resourceName"/>.
        /// </summary>
        public static string ReadFileFromResource(string assemblyName, string resourceName)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                                ?? Assembly.Load(assemblyName);
            string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase));
            if (name == null)
                throw new FileNotFoundException(string.Format("Resource {0} not found in {1}", resourceName, assemblyName), resourceName);
            using (Stream stream = assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Downloads the text at <paramref name="url"/> with the given user and password.
        /// </summary>
        public static string DownloadFileXML(string url, string user, string password)
        {
            using (var client = new WebClient { Credentials = new NetworkCredential(user, password), Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }

        /// <summary>
        /// Downloads <paramref name="url"/> to <paramref name="destinationFile"/>, presenting the
        /// client certificate of the current user's store whose subject names <paramref name="cif"/>
        /// (none is presented when the store has no such certificate).
        /// </summary>
        public static void DownloadFileWithCert(string url, string cif, string destinationFile)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            X509Certificate2 certificate = FindCertificate(cif);
            if (certificate != null) request.ClientCertificates.Add(certificate);
            using (WebResponse response = request.GetResponse())
            using (Stream source = response.GetResponseStream())
            using (FileStream target = File.Create(destinationFile))
            {
                source.CopyTo(target);
            }
        }

        private static X509Certificate2 FindCertificate(string cif)
        {
            if (string.IsNullOrEmpty(cif)) return null;
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Cast<X509Certificate2>()
                            .Where(c => c.HasPrivateKey && c.Subject.IndexOf(cif, StringComparison.OrdinalIgnoreCase) >= 0)
                            .OrderByDescending(c => c.NotAfter)
                            .FirstOrDefault();
            }
            finally
            {
                store.Close();
            }
        }
    }
}
