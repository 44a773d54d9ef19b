/*
 * Builds the header block of one multipart part, made of the boundary line followed by one "name:
 * value" line per header and a blank line. It stores the block as UTF-8 bytes in Header and
 * returns the part's total byte length.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace Altelor.Core.BusinessLogic
{
    public class MimePart
    {
        public byte[] Header { get; private set; }

        public Stream Data { get; set; }

        public NameValueCollection Headers { get; } = new NameValueCollection();

        public long GenerateHeaderFooterData(string boundary)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("--");
            stringBuilder.Append(boundary);
            stringBuilder.Append("\r\n");
            foreach (var key in Headers.AllKeys)
            {
                stringBuilder.Append(key);
                stringBuilder.Append(": ");
                stringBuilder.Append(Headers[key]);
                stringBuilder.Append("\r\n");
            }

            stringBuilder.Append("\r\n");
            Header = Encoding.UTF8.GetBytes(stringBuilder.ToString());

            // Data must be set and its stream must report Length. The count adds two bytes beyond
            // the header and data.
            return Header.Length + Data.Length + 2;
        }
    }
}
