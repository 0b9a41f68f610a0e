/*
 * Shows a display file in a window, fed by an in-memory provider holding two channels. The file is
 * loaded before Setup hands the canvas the provider, and a failed load ends Main with exit code 1
 * without showing the window. The canvas's callbacks are wired to message boxes, an image dialog
 * and console output. Drawing waits until the form is shown, and Application.Run then keeps the
 * window and the container's timer running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelviRix.Data.Core;
using MelviRix.Graph.Control;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Stubs;

namespace MelviRix.Example
{
    /// <summary>
    /// Example host: a window that shows a display file and serves the canvas's callbacks.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Shows the display file given as the argument, or the sample.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // With no argument, the sample is looked for beside the executable rather than in the
            // working directory.
            var path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.zip");
            var provider = new MemoryDataProvider();
            provider.AddChannel(1, 35, 0, 100, "degC", 1);
            provider.AddChannel(2, 4.25, 0, 10, "MPa", 2);

            var form = new Form { Text = "MelviRix - " + Path.GetFileName(path), ClientSize = new Size(640, 480) };
            var container = new CanvasContainer { Dock = DockStyle.Fill };
            form.Controls.Add(container);
            var canvas = new GraphCanvas(0, 0, 640, 480, 1, MelviRix.Graph.Core.FillMode.Solid, PColor.Black, PColor.White, container);
            // The load must come before Setup so the parts built from the file receive the
            // provider.
            if (!canvas.LoadSettingFile(path))
            {
                Console.Error.WriteLine("Cannot load the display file " + path);
                return 1;
            }
            canvas.Setup(provider, new DisplaySetting { showAlarm = true });

            // Only a Yes answer counts as confirmed; closing the box gives false.
            canvas.ConfirmAction = question => MessageBox.Show(form, question, form.Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
            canvas.ShowMessageAction = message => MessageBox.Show(form, message, form.Text);
            canvas.ShowImageAction = image =>
            {
                using (var view = new Form { Text = "Image", ClientSize = image.Size })
                {
                    view.Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Fill });
                    view.ShowDialog(form);
                }
            };
            // A tag whose channel is not a MemoryDataProvider.Channel is not written, but the
            // canvas still refreshes its data.
            canvas.WriteConstAction = (tag, value) =>
            {
                var channel = provider.GetChannel(tag) as MemoryDataProvider.Channel;
                if (channel != null)
                    channel.Value = value;
                canvas.UpdateData();
            };
            canvas.StartAction = () => Console.WriteLine("Start");
            canvas.StopAction = () => Console.WriteLine("Stop");
            canvas.AppendMarkAction = mark => Console.WriteLine("Mark: " + mark);

            // Deferred to Shown so the first draw happens once the form and container are on
            // screen.
            form.Shown += (sender, e) => canvas.Display();
            Application.Run(form);
            return 0;
        }
    }
}
