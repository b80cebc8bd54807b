using System.IO;
using System.Text;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra
{
    /// <summary>
    /// Clase para sobrescribir en el StringWriter el encoding
    /// </summary>
    public sealed class StringWriterWithEncoding : StringWriter
    {
        /// <summary>
        /// XmlWriter reads this value to write the encoding in the XML declaration, which is
        /// otherwise UTF-16 for a plain StringWriter.
        /// </summary>
        private readonly Encoding encoding;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="encoding">Encoding</param>
        public StringWriterWithEncoding(Encoding encoding)
        {
            // The encoding is only reported through the Encoding property. It does not change the
            // characters held in the string.
            this.encoding = encoding;
        }

        /// <summary>
        /// Encoding
        /// </summary>
        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }
}
