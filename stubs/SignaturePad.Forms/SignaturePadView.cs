// Stand-in for the SignaturePad.Forms package, which no registry here serves: the view holds the
// strokes given to it through AddStroke (by the host or a test, in place of a finger) and exports
// them as a PNG drawn here, cropped to the strokes, in StrokeColor and StrokeWidth on the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// Only Png is defined in this stub, whereas the real package's SignatureImageFormat also
    /// offers Jpeg; GetImageStreamAsync here never reads its format argument and always encodes a
    /// PNG.
    /// </summary>
    public enum SignatureImageFormat { Png }

    public class SignaturePadView : ContentView
    {
        readonly List<Point[]> strokes = new List<Point[]>();

        /// <summary>
        /// These are plain properties in this stub, not bindable properties as in the real view, so
        /// they can't be the target of a binding and setting them changes nothing on screen; of all
        /// of them, only StrokeColor, StrokeWidth and the inherited BackgroundColor reach the
        /// exported image.
        /// </summary>
        public string ClearText { get; set; }
        public Color ClearTextColor { get; set; }
        public string PromptText { get; set; }
        public Color SignatureLineColor { get; set; }
        public Color StrokeColor { get; set; } = Color.Black;
        public float StrokeWidth { get; set; } = 2f;

        public IEnumerable<IEnumerable<Point>> Strokes => strokes;
        public bool IsBlank => strokes.Count == 0;

        public void AddStroke(IEnumerable<Point> points)
        {
            var stroke = points.ToArray();
            if (stroke.Length > 0) strokes.Add(stroke);
        }

        public void Clear() => strokes.Clear();

        /// <summary>Null when nothing was drawn.</summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format)
        {
            if (IsBlank) return Task.FromResult<Stream>(null);
            var all = strokes.SelectMany(s => s).ToArray();
            double r = Math.Max(StrokeWidth / 2.0, 0.5), left = all.Min(p => p.X) - r - 1, top = all.Min(p => p.Y) - r - 1;
            int w = (int)Math.Ceiling(all.Max(p => p.X) + r + 1 - left) + 1, h = (int)Math.Ceiling(all.Max(p => p.Y) + r + 1 - top) + 1;
            var rgba = new byte[w * h * 4];
            var bg = BackgroundColor.A < 0 ? Color.Transparent : BackgroundColor;
            for (int i = 0; i < rgba.Length; i += 4) SetPixel(rgba, i, bg);
            foreach (var s in strokes)
                for (int i = 0; i < s.Length; i++)
                {
                    Point a = s[Math.Max(i - 1, 0)], b = s[i];
                    int steps = Math.Max(1, (int)Math.Ceiling(a.Distance(b) * 2));
                    for (int k = 0; k <= steps; k++)
                    {
                        double cx = a.X + (b.X - a.X) * k / steps - left, cy = a.Y + (b.Y - a.Y) * k / steps - top;
                        for (int y = (int)Math.Floor(cy - r); y <= (int)Math.Ceiling(cy + r); y++)
                            for (int x = (int)Math.Floor(cx - r); x <= (int)Math.Ceiling(cx + r); x++)
                                if (x >= 0 && y >= 0 && x < w && y < h && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r)
                                    SetPixel(rgba, (y * w + x) * 4, StrokeColor);
                    }
                }
            return Task.FromResult<Stream>(new MemoryStream(Png.Encode(w, h, rgba)));
        }

        static void SetPixel(byte[] rgba, int i, Color c)
        {
            rgba[i] = (byte)(c.R * 255); rgba[i + 1] = (byte)(c.G * 255); rgba[i + 2] = (byte)(c.B * 255); rgba[i + 3] = (byte)(c.A * 255);
        }
    }

    static class Png
    {
        static uint[] crcTable;

        public static byte[] Encode(int w, int h, byte[] rgba)
        {
            var raw = new byte[(w * 4 + 1) * h];
            for (int y = 0; y < h; y++) Buffer.BlockCopy(rgba, y * w * 4, raw, y * (w * 4 + 1) + 1, w * 4);
            var z = new MemoryStream();
            z.WriteByte(0x78); z.WriteByte(0x9C);
            using (var d = new DeflateStream(z, CompressionLevel.Optimal, true)) d.Write(raw, 0, raw.Length);
            uint a = 1, b = 0;
            foreach (var x in raw) { a = (a + x) % 65521; b = (b + a) % 65521; }
            WriteBE(z, (b << 16) | a);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)w); WriteBE(ihdr, (uint)h);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, (uint)data.Length);
            var td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(td, 0, td.Length);
            WriteBE(s, Crc(td));
        }

        static uint Crc(byte[] data)
        {
            if (crcTable == null)
                crcTable = Enumerable.Range(0, 256).Select(n =>
                {
                    uint c = (uint)n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    return c;
                }).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var x in data) crc = crcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }

        static void WriteBE(Stream s, uint v)
        {
            s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
        }
    }
}

namespace SignaturePadExtension.Abstractions
{
    public struct PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
