/*
 * Writes an Entity as XML with XmlSerializer, either to a timestamped file in the temp folder or
 * to a path the caller gives.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Business.Helpers
{
    public class SerializerHelper
    {
        public void Serialize<TClass>(TClass entidad)
            where TClass : Entity
        {
            string path = System.IO.Path.GetTempPath();
            bool termina_con_barra_invertida = path.EndsWith("\\");
            // Adds a backslash when the temp path lacks one, so the file name is not joined
            // straight onto the folder name.
            if (!termina_con_barra_invertida)
            {
                path = path + "\\";
            }
            
            // The name holds the local date and a 12-hour-clock time to the second. StreamWriter
            // replaces any file already at that path.
            string filename = String.Format("Export_iEvolution_{0}.xml", DateTime.Now.ToString("yyyyMMdd_hhmmss"));

            string completePath = path + filename;

            // GetType takes the runtime type, so a derived entity held in a base-typed variable is
            // written with its own members. A null entidad throws here.
            XmlSerializer serializer = new XmlSerializer(entidad.GetType());
            TextWriter filestream = new StreamWriter(completePath);
            serializer.Serialize(filestream,entidad);
            filestream.Close();
        }

        public void Serialize<TClass>(TClass entidad, String path)
            where TClass : Entity
        {
            XmlSerializer serializer = new XmlSerializer(entidad.GetType());
            TextWriter filestream = new StreamWriter(path);
            serializer.Serialize(filestream, entidad);
            filestream.Close();
        }
    }
}
