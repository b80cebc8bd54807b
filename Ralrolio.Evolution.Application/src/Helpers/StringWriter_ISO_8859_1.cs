/*
 * A StringWriter that reports ISO-8859-1 instead of UTF-16 as its encoding.
 */
using System.IO;
using System.Text;

namespace Ralrolio.Evolution.Application.Helpers
{
    public class StringWriter_ISO_8859_1 : StringWriter
    {
        /// <summary>
        /// Only the reported encoding changes; the buffered text stays an ordinary string.
        /// </summary>
        public override Encoding Encoding => Encoding.GetEncoding("ISO-8859-1");
    }
}
