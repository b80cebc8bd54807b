/*
 * Loads XML answers and listings received from Siltra and turns them into typed objects.
 * InterpretarXml drives each file: it reads the text from disk when Xml is still empty, lets the
 * subclass deserialise it into its own root type through Desserializar, and then copies
 * identifiers such as the authorised user, the external reference and the submission code out of
 * that object. Before deserialising, the default namespace is rewritten to one fixed base, so the
 * file's own namespace prefix does not decide whether it is accepted. Each subclass picks its
 * subfolder from configuration: one folder for general received files and another for RNT, RLC and
 * DCL files.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.DCL;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    using Calculos = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos.Calculos;

    public class FicheroCalculos : FicheroRecibido
    {

        /// <summary>
        /// The subfolder comes from configuration, so the folder used on disk depends on deployment
        /// settings.
        /// </summary>
        protected internal FicheroCalculos()
        {
            this.SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Recibidos");
        }

        public Calculos Calculos { get; set; }

        public string ReferenciaExterna { get; set; }

        protected override void DesserializarXml()
        {
            this.Calculos = Desserializar<Calculos>();
        }

        /// <summary>
        /// Does nothing when deserialisation produced nothing, which happens when Xml was empty.
        /// </summary>
        protected override void AnotarValoresLeidos()
        {
            if (this.Calculos != null)
            {
                this.AutorizadoId = this.Calculos.Autorizado;

                this.ReferenciaExterna = this.Calculos.ReferenciaExterna;
            }
        }
    }

    public class FicheroDCL : FicheroRecibido
    {
        protected internal FicheroDCL()
        {
            this.SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL");
        }

        /// <summary>
        /// Filled by DesserializarXml; null when Xml was empty.
        /// </summary>
        public DCL Dcl { get; set; }

        protected override void DesserializarXml()
        {
            Dcl = Desserializar<DCL>();
        }

        protected override void AnotarValoresLeidos()
        {
            if (Dcl != null)
            {
                AutorizadoId = Dcl.Autorizado;
            }
        }
    }

    public abstract class FicheroRecibido : FicheroSiltra
    {
        protected internal FicheroRecibido()
        {
        }

        /// <summary>
        /// Set only by subclasses' AnotarValoresLeidos, from the Autorizado value in the
        /// deserialised document.
        /// </summary>
        protected string AutorizadoId { get; set; }

        /// <summary>
        /// A path is used only to load the file when Xml is empty. Xml already set, for example by
        /// assignment, is deserialised as it is and the file is not read.
        /// </summary>
        public void InterpretarXml(string path = null)
        {
            if (string.IsNullOrEmpty(Xml))
            {
                Leer(path);
            }
            DesserializarXml();
            AnotarValoresLeidos();
        }

        /// <summary>
        /// With empty Xml nothing is deserialised and null is cast to T. Note that
        /// ReemplazarNameSpace changes Xml itself, so the stored text differs from the file after
        /// this call.
        /// </summary>
        protected T Desserializar<T>()
        {
            object objeto = null;

            if (!string.IsNullOrEmpty(Xml))
            {
                ReemplazarNameSpace();

                XmlSerializer deserializer = new XmlSerializer(typeof(T));

                using (StringReader stringReader = new StringReader(Xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(stringReader))
                    {
                        objeto = deserializer.Deserialize(xmlReader);
                    }
                }
            }

            return (T)objeto;
        }

        protected abstract void DesserializarXml();

        protected virtual void AnotarValoresLeidos()
        {
        }

        public string Leer(string path = null)
        {

            // The given path wins only if that file exists; otherwise FullFileName is used, which
            // may create the Siltra folder as a side effect.
            string realPath = path != null && File.Exists(path) ? path : FullFileName;

            if (string.IsNullOrEmpty(realPath) || !File.Exists(realPath))
            {
                throw new FileNotFoundException(ResourceProviderFactory.TranslateLabelWithColon("ArchivoNoEncontrado"), realPath);
            }

            // Decodes with the Latin-1 encoding set in the base constructor and keeps the text in
            // Xml for later deserialisation.
            using (StreamReader sr = new StreamReader(realPath, Encoding))
            {
                this.Xml = sr.ReadToEnd();
                sr.Close();
            }

            return this.Xml;
        }

        /// <summary>
        /// Only the first xmlns=" occurrence is handled. Everything up to the last slash of its
        /// value is replaced by the fixed base, and the final segment is kept. For example, a value
        /// ending "/V120/Calculos" becomes the V100 base followed by "Calculos". Xml is left
        /// unchanged when the value has no closing quote or no slash.
        /// </summary>
        private void ReemplazarNameSpace()
        {
            string nameSpace = @"xmlns=""";
            int start = Xml.IndexOf(nameSpace);

            if (start > -1)
            {
                string aux = Xml.Substring(start + nameSpace.Length);

                int end = aux.IndexOf(@"""");

                if (end > -1)
                {
                    int lastSlash = aux.Substring(0, end).LastIndexOf("/");
                    if (lastSlash > -1)
                    {
                        string xml1 = Xml.Substring(0, start + nameSpace.Length);
                        // aux starts right after xmlns=", so this keeps the last segment, the
                        // closing quote and the rest of the document.
                        string xml2 = aux.Substring(lastSlash + 1);

                        Xml = xml1 + "http://www.seg-social.es/creta/esquemas/V100/" + xml2;
                    }
                }
            }
        }
    }

    public class FicheroRespuesta : FicheroRecibido
    {
        protected internal FicheroRespuesta()
        {
            this.SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Recibidos");
        }

        public Respuesta Respuesta { get; set; }

        public string ReferenciaExterna { get; set; }

        public string CodigoEnvio { get; set; }

        protected override void DesserializarXml()
        {
            Respuesta = Desserializar<Respuesta>();
        }

        /// <summary>
        /// Besides the authorised user, a response also carries the external reference and the
        /// submission code that it answers.
        /// </summary>
        protected override void AnotarValoresLeidos()
        {
            if (Respuesta != null)
            {
                AutorizadoId = Respuesta.Autorizado;

                ReferenciaExterna = Respuesta.ReferenciaExterna;

                CodigoEnvio = Respuesta.CodigoEnvio;
            }
        }
    }

    public class FicheroRLC : FicheroRecibido
    {
        protected internal FicheroRLC()
        {
            this.SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL");
        }

        public ReciboLiquidacionCotizaciones RLC { get; set; }

        protected override void DesserializarXml()
        {
            RLC = Desserializar<ReciboLiquidacionCotizaciones>();
        }

        protected override void AnotarValoresLeidos()
        {
            if (RLC != null)
            {
                AutorizadoId = RLC.Autorizado;
            }
        }
    }

    public class FicheroRNT : FicheroRecibido
    {
        protected internal FicheroRNT()
        {
            this.SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL");
        }

        public RelacionNominalTrabajadores Rnt { get; set; }

        protected override void DesserializarXml()
        {
            Rnt = Desserializar<RelacionNominalTrabajadores>();
        }

        protected override void AnotarValoresLeidos()
        {
            if (Rnt != null)
            {
                AutorizadoId = Rnt.Autorizado;
            }
        }
    }

    public class FicheroTrabajadoresTramos : FicheroRecibido
    {
        protected internal FicheroTrabajadoresTramos()
        {
            this.SubCarpeta = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Recibidos");
        }

        public TrabajadoresTramos TrabajadoresTramos { get; set; }

        public string ReferenciaExterna { get; set; }

        protected override void DesserializarXml()
        {
            TrabajadoresTramos = Desserializar<TrabajadoresTramos>();
        }

        protected override void AnotarValoresLeidos()
        {
            if (TrabajadoresTramos != null)
            {
                AutorizadoId = TrabajadoresTramos.Autorizado;

                ReferenciaExterna = TrabajadoresTramos.ReferenciaExterna;
            }
        }
    }
}
