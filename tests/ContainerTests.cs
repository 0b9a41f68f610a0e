/*
 * Checks a GraphCanvas hosted in a CanvasContainer on a real form. A one-board display file
 * holding a single OpeButton with default keys is loaded. The form's message loop is then pumped
 * until the canvas flash counter reaches 2. After that the test checks the pane's pixels, the
 * control's own painting and a click on the button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelviRix.Data.Core;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Stubs;
using Xunit;
using static MelviRix.Graph.Control.Tests.DisplayFile;

namespace MelviRix.Graph.Control.Tests
{
    public class ContainerTests
    {
        /// <summary>
        /// Opens the protected mouse handlers so a test can send a click without real input.
        /// </summary>
        class ClickableContainer : CanvasContainer
        {
            public void ClickAt(int x, int y)
            {
                // One left-button click at a client point, sent as down and then up, the order in
                // which a real click arrives.
                var e = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        [Fact]
        public void ContainerShowsPaneTicksTimerAndPassesMouse()
        {
            using (var form = new Form { ClientSize = new Size(200, 150) })
            {
                var container = new ClickableContainer { Dock = DockStyle.Fill };
                form.Controls.Add(container);
                var canvas = new GraphCanvas(0, 0, 200, 150, 0, Core.FillMode.Solid, PColor.Black, PColor.White, container);
                Assert.True(canvas.LoadSettingFile(Write(new[] { Board(1, Part("OpeButton")) })));
                canvas.Setup(new MemoryDataProvider(), new DisplaySetting { showAlarm = true });
                var log = new List<string>();
                canvas.ShowMessageAction = log.Add;
                form.Show();
                // Pumps messages for at most five seconds; if the counter never reaches 2, the
                // assert after the loop fails.
                var end = DateTime.Now.AddSeconds(5);
                while (canvas.flashCounter < 2 && DateTime.Now < end)
                    Application.DoEvents();
                Assert.True(canvas.flashCounter >= 2);
                // the timer redrew the pane, and the control paints it
                Assert.Equal(0x008000u, Pixel(canvas, 30, 20));
                var painted = new Bitmap(200, 150);
                // DrawToBitmap captures what the container paints, so the same green has to come
                // from the control and not only from canvas.Screen.
                container.DrawToBitmap(painted, new System.Drawing.Rectangle(0, 0, 200, 150));
                Assert.Equal(Color.FromArgb(0, 128, 0), painted.GetPixel(30, 20));
                // At the same point, the part's default Action MsgDisp with Message hello sends
                // exactly one string through ShowMessageAction.
                container.ClickAt(30, 20);
                Assert.Equal(new[] { "hello" }, log);
            }
        }
    }
}
