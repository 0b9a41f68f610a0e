/*
 * Exercises GraphCanvas end to end: each test builds boards of parts with the DisplayFile helpers,
 * loads them into a canvas backed by a MemoryDataProvider, then drives it with board changes,
 * mouse events or callback properties. Results are checked by reading pixel colours as 0xRRGGBB
 * values at fixed coordinates, or by logging which callbacks ran. The pixel coordinates only make
 * sense with the default part geometry and colours noted above the drawing theory, so changing
 * those defaults moves every expected point. Callbacks are assigned on the canvas before the click
 * or redraw that is meant to fire them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MelviRix.Graph.Core;
using MelviRix.Stubs;
using Xunit;
using static MelviRix.Graph.Control.Tests.DisplayFile;

namespace MelviRix.Graph.Control.Tests
{
    public class CanvasTests
    {
        /// <summary>
        /// Centre of the default part rectangle: 10 + 40 / 2 = 30 and 10 + 20 / 2 = 20, so a click
        /// here lands inside any part left at its default place.
        /// </summary>
        static readonly Point Center = new Point(30, 20);

        /// <summary>
        /// Press and release at the same point; ReleaseOutsideButtonRunsNoAction shows that a
        /// release elsewhere does not count as a click.
        /// </summary>
        static void Click(GraphCanvas canvas, Point point)
        {
            canvas.MouseDown(MouseButtons.Left, point);
            canvas.MouseUp(MouseButtons.Left, point);
        }

        [Fact]
        public void FileWithTwoBoardsLoadsAndSwitches()
        {
            var canvas = Show(new MemoryDataProvider(),
                Board(1, Part("Rectangle", "FillColor\t255\t0\t0")),
                Board(2, Part("Rectangle", "FillColor\t0\t255\t0")));
            // Board 1 is shown first, and its red rectangle covers 30,20.
            Assert.Equal(0xFF0000u, Pixel(canvas, 30, 20));
            canvas.ChangeBoard(2);
            Assert.Equal(0x00FF00u, Pixel(canvas, 30, 20));
            // There is no board 3 in the file, so asking for it must leave board 2 on screen.
            canvas.ChangeBoard(3);
            Assert.Equal(0x00FF00u, Pixel(canvas, 30, 20));
            canvas.ChangeBoard(1);
            Assert.Equal(0xFF0000u, Pixel(canvas, 30, 20));
        }

        // part at 10,10 40x20 unless moved; fill red, border blue, canvas white
        [Theory]
        [InlineData("Label", "", "10,10=0000FF 30,20=FF0000 49,29=0000FF 9,9=FFFFFF 50,30=FFFFFF")]
        [InlineData("Rectangle", "X\t60|Y\t40", "60,40=0000FF 80,50=FF0000 99,59=0000FF 30,20=FFFFFF")]
        [InlineData("Label", "LineColor\tNone", "10,10=FF0000 30,20=FF0000")]
        [InlineData("Rectangle", "LineColor\tNone", "10,10=FF0000 30,20=FF0000")]
        [InlineData("Rectangle", "CornerStatus\tRound", "10,10=FFFFFF 30,10=0000FF 30,20=FF0000")]
        [InlineData("Ellipse", "Height\t40", "10,10=FFFFFF 30,10=0000FF 10,30=0000FF 30,30=FF0000")]
        [InlineData("Ellipse", "Height\t40|LineColor\tNone|Fill\tNone", "30,10=FFFFFF 10,30=FFFFFF 30,30=FFFFFF")]
        [InlineData("Triangle", "DispDirect\tUp", "30,29=0000FF 11,11=FFFFFF 30,20=FF0000")]
        [InlineData("Triangle", "LineColor\tNone|Fill\tNone", "30,29=FFFFFF 30,20=FFFFFF")]
        [InlineData("Triangle", "DispDirect\tDown", "30,10=0000FF 11,28=FFFFFF")]
        [InlineData("Triangle", "DispDirect\tLeft", "49,20=0000FF 11,11=FFFFFF")]
        [InlineData("Triangle", "DispDirect\tRight", "10,20=0000FF 48,11=FFFFFF")]
        [InlineData("OpeButton", "", "10,10=0000FF 12,20=7FBF7F 47,20=004000 30,20=008000")]
        [InlineData("OpeButton", "CornerStatus\tRound", "10,10=FFFFFF 12,20=7FBF7F 47,20=004000 30,20=008000")]
        [InlineData("OpeButton", "Shape\tEllipse|Height\t40", "11,11=FFFFFF 12,30=004000 48,30=7FBF7F 30,30=008000")]
        public void PartsDrawWhereTheirSettingsSay(string type, string settings, string expected)
        {
            // The settings are separated by '|' so that one InlineData string can carry several
            // key lines; RemoveEmptyEntries turns "" into no extra lines at all.
            var canvas = Show(new MemoryDataProvider(), Board(1, Part(type, settings.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))));
            foreach (var item in expected.Split(' '))
            {
                // "x,y=RRGGBB" splits on both ',' and '=' into three parts; the whole item is the
                // assertion message, so a failure names the point.
                var parts = item.Split(',', '=');
                Assert.True(Convert.ToUInt32(parts[2], 16) == Pixel(canvas, int.Parse(parts[0]), int.Parse(parts[1])), item);
            }
        }

        /// <summary>
        /// Fill is turned off, so only border pixels are blue; a dotted border must leave at least
        /// one blue pixel and fewer than the solid one.
        /// </summary>
        [Theory]
        [InlineData("Label", "")]
        [InlineData("Rectangle", "CornerStatus\tRound")]
        [InlineData("Ellipse", "Height\t40")]
        [InlineData("Triangle", "")]
        public void DottedBorderDrawsFewerBorderPixels(string type, string settings)
        {
            // Counts pure blue pixels over 0..59 in both directions, a square that holds the whole
            // default part.
            int blue(string lineType)
            {
                var canvas = Show(new MemoryDataProvider(), Board(1, Part(type, "Fill\tNone", "LineType\t" + lineType, settings)));
                int count = 0;
                for (int y = 0; y < 60; y++)
                    for (int x = 0; x < 60; x++)
                        count += Pixel(canvas, x, y) == 0x0000FFu ? 1 : 0;
                return count;
            }
            int solid = blue("Solid");
            Assert.InRange(blue("Dot"), 1, solid - 1);
        }

        [Fact]
        public void PressedButtonDrawsPressedLookUntilReleased()
        {
            var canvas = Show(new MemoryDataProvider(), Board(1, Part("OpeButton")));
            canvas.MouseDown(MouseButtons.Left, Center);
            // Pressing alone switches the button to its pressed look: 12,20 turns dark 004000
            // where the raised look had light 7FBF7F.
            Assert.Equal(0x004000u, Pixel(canvas, 12, 20));
            // Releasing away from the button still restores the raised look.
            canvas.MouseUp(MouseButtons.Left, new Point(100, 100));
            Assert.Equal(0x7FBF7Fu, Pixel(canvas, 12, 20));
        }

        [Fact]
        public void PageChangeButtonSwitchesBoard()
        {
            // The button on board 1 targets screen 2; board 2's rectangle is moved to x 100, so
            // its centre is 120,20, and 30,20 turning white shows board 1's button is gone.
            var canvas = Show(new MemoryDataProvider(),
                Board(1, Part("OpeButton", "Action\tPageChange", "ScreenNo\t2")),
                Board(2, Part("Rectangle", "X\t100", "FillColor\t0\t255\t0")));
            Click(canvas, Center);
            Assert.Equal(0x00FF00u, Pixel(canvas, 120, 20));
            Assert.Equal(0xFFFFFFu, Pixel(canvas, 30, 20));
        }

        [Theory]
        [InlineData("MsgDisp", "message hello")]
        [InlineData("WriteConst", "write 1 2.5")]
        [InlineData("CollectBegin", "start")]
        [InlineData("CollectEnd", "stop")]
        [InlineData("AddMark", "mark mark1")]
        [InlineData("ImageDisp", "image 4x3")]
        public void ButtonClickCallsItsCallback(string action, string expected)
        {
            // The board is written together with a 4x3 picture named pict.png; the ImageDisp row
            // expects the callback to receive an image of that size.
            var path = Write(new[] { Board(1, Part("OpeButton", "Action\t" + action, "BasePictName\tpict.png")) }, "pict.png", new Bitmap(4, 3));
            var canvas = new GraphCanvas(0, 0, 200, 150, 0, FillMode.Solid, Platform.PColor.Black, Platform.PColor.White, null);
            Assert.True(canvas.LoadSettingFile(path));
            var log = new List<string>();
            canvas.ShowMessageAction = m => log.Add("message " + m);
            // The invariant culture makes 2.5 print with a dot whatever the machine's locale is.
            canvas.WriteConstAction = (tag, value) => log.Add("write " + tag + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            canvas.StartAction = () => log.Add("start");
            canvas.StopAction = () => log.Add("stop");
            canvas.AppendMarkAction = m => log.Add("mark " + m);
            canvas.ShowImageAction = i => log.Add("image " + i.Width + "x" + i.Height);
            // Display is called only after all callbacks are set, and the click follows it.
            canvas.Display();
            Click(canvas, Center);
            // Exactly one entry is expected, so each click must run only the callback for its own
            // action.
            Assert.Equal(new[] { expected }, log);
        }

        [Fact]
        public void ConfirmationRefusedRunsNoAction()
        {
            // With ConfirmDlg on, the question is asked before any action; a false answer stops
            // the action, a true one lets the button show its message, "hello".
            var canvas = Show(new MemoryDataProvider(), Board(1, Part("OpeButton", "ConfirmDlg\tOn")));
            var log = new List<string>();
            var answer = false;
            canvas.ConfirmAction = question => { log.Add("asked"); return answer; };
            canvas.ShowMessageAction = m => log.Add(m);
            Click(canvas, Center);
            Assert.Equal(new[] { "asked" }, log);
            answer = true;
            Click(canvas, Center);
            Assert.Equal(new[] { "asked", "asked", "hello" }, log);
        }

        [Fact]
        public void ReleaseOutsideButtonRunsNoAction()
        {
            var canvas = Show(new MemoryDataProvider(), Board(1, Part("OpeButton")));
            var log = new List<string>();
            canvas.ShowMessageAction = log.Add;
            // A press on the button with a release off it runs nothing, and a full click off every
            // part runs nothing either.
            canvas.MouseDown(MouseButtons.Left, Center);
            canvas.MouseUp(MouseButtons.Left, new Point(100, 100));
            Click(canvas, new Point(100, 100));
            Assert.Empty(log);
        }

        [Fact]
        public void MouseDownAndDoubleClickFinishTextEdit()
        {
            var canvas = Show(new MemoryDataProvider(), Board(1, Part("Label")));
            int finished = 0;
            canvas.TextEditFinishEvent += (sender, e) => finished++;
            // The mouse down and the double click each raise TextEditFinishEvent once, so the
            // count reaches 2.
            canvas.MouseDown(MouseButtons.Left, Center);
            canvas.MouseDoubleClick(MouseButtons.Left, Center);
            Assert.Equal(2, finished);
        }

        [Theory]
        [InlineData("missing")]
        [InlineData("text")]
        [InlineData("version10")]
        public void BadFileGivesFalse(string kind)
        {
            var path = Write(new[] { Board(1, Part("Label")) });
            // Three ways to spoil a valid file: delete it, replace it with a bare text body, or
            // overwrite the byte at index 4 with 0x0A.
            if (kind == "missing")
                File.Delete(path);
            else if (kind == "text")
                File.WriteAllText(path, "EditorBegin\r\nEditorEnd\r\n");
            else
            {
                var bytes = File.ReadAllBytes(path);
                bytes[4] = 0x0A;
                File.WriteAllBytes(path, bytes);
            }
            var canvas = new GraphCanvas(0, 0, 200, 150, 0, FillMode.Solid, Platform.PColor.Black, Platform.PColor.White, null);
            // Each spoiled file must make LoadSettingFile return false.
            Assert.False(canvas.LoadSettingFile(path));
        }

        [Fact]
        public void SampleLoadsAndIsPackedFromItsText()
        {
            // Four directory levels up from the test output directory, into the example folder.
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../example/");
            var canvas = new GraphCanvas(0, 0, 640, 480, 1, FillMode.Solid, Platform.PColor.Black, Platform.PColor.White, null);
            Assert.True(canvas.LoadSettingFile(dir + "Sample.zip"));
            Assert.Equal(2, canvas.GetChildNum());
            // ISO-8859-1 maps every byte to one character, so byte content can be compared as
            // strings; the check holds only if the zip carries the bytes of DisplayConf.SCD
            // unchanged.
            var latin1 = System.Text.Encoding.GetEncoding("iso-8859-1");
            Assert.Contains(latin1.GetString(File.ReadAllBytes(dir + "Sample/DisplayConf.SCD")), latin1.GetString(File.ReadAllBytes(dir + "Sample.zip")));
        }
    }
}
