/*
 * Builds display-file archives for the tests from plain text. Part fills one part block from a
 * default key table, and Board wraps parts in an editor block with its display number. Write then
 * stores the boards, plus an optional PNG image, as uncompressed entries in a new temp file, and
 * returns the path that LoadSettingFile takes. Show runs the whole chain on a 200x150 white canvas
 * with no container, and Pixel reads a screen pixel as 0xRRGGBB.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using MelviRix.Data.Core;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Stubs;

namespace MelviRix.Graph.Control.Tests
{
    /// <summary>
    /// Builds display files: parts from default keys, boards, and the archive.
    /// </summary>
    static class DisplayFile
    {
        // every key any part reads; a part takes those of its type
        static readonly string[] Defaults =
        {
            "ID\t1", "Visible\tOn", "X\t10", "Y\t10", "Width\t40", "Height\t20", "Text\t", "FontType\tArial",
            "FontSize\t0", "FontColor\t0\t0\t0", "Arrangement\tMiddleCenter", "LineWidth\t1", "LineColor\tSelectColor",
            "LineColorDef\t0\t0\t255", "LineType\tSolid", "Fill\tSelectColor", "FillColor\t255\t0\t0", "TransLevel\t0",
            "CornerStatus\tSquare", "DispDirect\tUp", "Shape\tRectangle", "Buttonlize\tYes", "Action\tMsgDisp",
            "ScreenNo\t1", "Mark\tmark1", "Message\thello", "Tag\t1", "BitAction\tSet", "ValDispFmt\tUser",
            "DecimalPlace\t1", "Constant\t2.5", "ConfirmDlg\tOff", "EnableTextClr\t255\t255\t255",
            "DisableTextClr\t128\t128\t128", "EnableFillClr\t0\t128\t0", "DisableFillClr\t0\t0\t0",
            "BasePictName\t", "Format\tF", "TagColor\t255\t0\t0", "ScaleUpper\t100", "ScaleLower\t0"
        };

        /// <summary>A part block: keys replace defaults up to the first action line, the rest follows as it is.</summary>
        public static string Part(string type, params string[] lines)
        {
            // Lines from the first ActAttribute or ExtActBegin line on are kept verbatim after the
            // keys; -1 means there are none, and every line is then a key.
            int tail = Array.FindIndex(lines, l => l.StartsWith("ActAttribute") || l.StartsWith("ExtActBegin"));
            var keys = tail < 0 ? lines : lines.Take(tail).ToArray();
            // Each default is replaced by the first given line with the same key, so the output
            // keeps the Defaults order and a given key not in Defaults is not written;
            // Part("Analog", "Width\t80") yields the defaults with Width 80 in place of 40.
            var body = Defaults.Select(d => keys.FirstOrDefault(k => Key(k) == Key(d)) ?? d)
                .Concat(tail < 0 ? new string[0] : lines.Skip(tail));
            // The block starts with a PartBegin line naming the type, ends with PartEnd, and all
            // lines are joined with CRLF.
            return string.Join("\r\n", new[] { "PartBegin\t" + type }.Concat(body).Concat(new[] { "PartEnd" }));
        }

        static string Key(string line)
        {
            // The key is the text before the first tab, or the whole line when it has no tab.
            return line.Split('\t')[0];
        }

        public static string Board(int displayNo, params string[] parts)
        {
            // Parts follow the DisplayNo line in the order given.
            return string.Join("\r\n", new[] { "EditorBegin", "DisplayNo\t" + displayNo }.Concat(parts).Concat(new[] { "EditorEnd" }));
        }

        /// <summary>Writes the archive (stored entries, local headers as the canvas reads them).</summary>
        public static string Write(IEnumerable<string> boards, string imageName = null, Image image = null)
        {
            // GetTempFileName creates an empty file, which File.Create then truncates and
            // overwrites.
            var path = Path.GetTempFileName();
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // All boards go into one entry named DisplayConf.SCD, as UTF-8 text joined by
                // CRLF.
                Entry(writer, "DisplayConf.SCD", Encoding.UTF8.GetBytes(string.Join("\r\n", boards)));
                if (image != null)
                {
                    // The image is re-encoded as PNG whatever its source format; imageName is used
                    // only when an image is given.
                    var png = new MemoryStream();
                    image.Save(png, ImageFormat.Png);
                    Entry(writer, imageName, png.ToArray());
                }
            }
            return path;
        }

        static void Entry(BinaryWriter writer, string name, byte[] data)
        {
            // Each entry is a ZIP local file header followed directly by the name bytes and the
            // raw data.
            var key = Encoding.UTF8.GetBytes(name);
            // The ZIP local-header signature, then version-needed 20 as a little-endian short.
            writer.Write(new byte[] { 0x50, 0x4B, 0x03, 0x04, 0x14, 0x00 });
            writer.Write(new byte[12]); // flags, method (stored), time, date, crc
            // Compressed and uncompressed sizes are the same because the data is stored;
            // BinaryWriter writes each int as four little-endian bytes.
            writer.Write(data.Length);
            writer.Write(data.Length);
            // Name length, then an extra-field length of zero, two bytes each.
            writer.Write((short)key.Length);
            writer.Write((short)0);
            writer.Write(key);
            writer.Write(data);
        }

        /// <summary>A 200x150 canvas with the boards loaded, set up with the provider and drawn.</summary>
        public static GraphCanvas Show(MemoryDataProvider provider, params string[] boards)
        {
            var canvas = new GraphCanvas(0, 0, 200, 150, 0, FillMode.Solid, PColor.Black, PColor.White, null);
            // A file the canvas cannot load throws here, so the test fails at setup rather than at
            // a later pixel check.
            if (!canvas.LoadSettingFile(Write(boards)))
                throw new InvalidDataException("not loaded");
            canvas.Setup(provider, new DisplaySetting { showAlarm = true });
            // UpdateData runs after Setup; callers read canvas.Screen as soon as Show returns.
            canvas.UpdateData();
            return canvas;
        }

        public static uint Pixel(GraphCanvas canvas, int x, int y)
        {
            // Masking drops the alpha byte, so opaque red reads as 0xFF0000.
            return (uint)canvas.Screen.GetPixel(x, y).ToArgb() & 0xFFFFFF;
        }
    }
}
