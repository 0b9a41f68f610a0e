/*
 * Holds the alternate look an Ellipse uses while this action is the valid one: text, font size,
 * font color, outline color and fill color. SetSetting reads these from the same setting keys the
 * Ellipse uses. It turns the pixel font size into points, and it combines the fill color with
 * TransLevel into one color whose alpha comes from that level.
 */
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Data.Core;
using System.Collections.Generic;

namespace MelviRix.Graph.Control
{
    public class EllipseExtAction : GraphExtAction
    {
        public string Text { get; set; } = "";

        /// <summary>
        /// The defaults hold only until SetSetting overwrites them.
        /// </summary>
        public int FontSize { get; set; } = 12;

        public PColor FontColor { get; set; } = PColor.Black;

        public PColor BorderColor { get; set; } = PColor.Black;

        public PColor BackColor { get; set; } = PColor.Black;

        public EllipseExtAction() : base()
        {
        }

        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            base.SetSetting(setting, resMgr, eventMgr);
            // font settings
            this.Text = (string)ParamHelper.GetParamValue(setting, "Text", typeof(string));
            this.FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            this.FontColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));

            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            var fillColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));
            var transLevel = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(int));
            this.BackColor = new PColor((int)((1.0 - (double)transLevel / 100) * 255.0), fillColor.R, fillColor.G, fillColor.B);
        }
    }
}
