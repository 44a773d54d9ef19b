/*
 * Adds an extension that copies a whole stream into a byte array, reading it in 16 KB chunks.
 */
using System.IO;

namespace Altelor.App.Common
{
    public static class StreamHelper
    {
        public static byte[] ReadFully(this Stream input)
        {
            byte[] buffer = new byte[16384];
            // Rewinds first, so the full content is returned whatever the current position, which
            // requires a seekable stream.
            input.Position = 0;
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }
    }
}
