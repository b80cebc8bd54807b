using System;
using System.IO;
using System.Text;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Siltra.Validation;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    /// <summary>
    /// Base for every file exchanged through the Siltra folder. The path is built from the
    /// authorised user's installation directory plus a subfolder that subclasses set in their
    /// constructors.
    /// </summary>
    public abstract class FicheroSiltra : ValidatableEntity
    {
        protected internal FicheroSiltra()
        {
            // ISO-8859-1 is the encoding that readers such as Leer use to decode file contents.
            this.Encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
        }

        protected string SubCarpeta { get; set; }
        public AutorizadoSistemaRed Autorizado { get; set; }

        protected Encoding Encoding { get; set; }

        /// <summary>
        /// Null when there is no authorised user or no file name. Reading this property calls
        /// ObtenerPath, so it can throw or create the folder on disk.
        /// </summary>
        public string FullFileName
        {
            get
            {
                if (ObtenerPath() == null || FileName == null)
                {
                    return null;
                }
                return Path.Combine(ObtenerPath(), FileName);
            }
        }

        public string FileName { get; set; }
        public string Xml { get; set; }

        /// <summary>
        /// Returns dynamic so that fluent calls made after it bind at run time to the concrete
        /// subclass's members.
        /// </summary>
        public dynamic WithAutorizado(AutorizadoSistemaRed autorizado)
        {
            if (autorizado == null)
            {
                throw new ArgumentNullException("autorizado");
            }
            this.Autorizado = autorizado;
            return this;
        }

        /// <summary>
        /// Returns null when no authorised user is set. Otherwise it requires an installation
        /// directory and creates the combined folder if it is missing, so the path handed back
        /// always exists.
        /// </summary>
        protected string ObtenerPath()
        {
            string path = null;

            if (this.Autorizado != null)
            {
                if (string.IsNullOrEmpty(this.Autorizado.DirectorioInstalacionSiltra))
                {
                    throw new Exception(ResourceProviderFactory.TranslateLabel("AutorizadoNoRutaSiltra"));
                }
                path = Path.Combine(this.Autorizado.DirectorioInstalacionSiltra, this.SubCarpeta);
                Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// Rejects both null and empty names, reporting either case as ArgumentNullException.
        /// </summary>
        public dynamic WithFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            this.FileName = fileName;
            return this;
        }

        public override InternalValidationResult Validate()
        {
            return new FicheroSiltraValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Runs the same validator as the parameterless overload, limited to the named rule
            // set.
            return DefaultValidators.Validate<FicheroSiltra>(new FicheroSiltraValidation(), this, null, ruleSet);
        }
    }
}
