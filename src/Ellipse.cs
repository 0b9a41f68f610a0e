/*
 * Draws an ellipse item with an optional fill, an optional outline and one line of text, all set
 * up from a list of setting lines. SetSetting reads each value by key through ParamHelper.
 * DrawPrivate then paints the fill, the outline and the text in that order, each on top of the
 * last. When GetValidAction returns an EllipseExtAction, that action's text, font size and colors
 * replace the item's own for that draw. The fill and outline switches, the border width, the line
 * type and the alignment always come from the item.
 */
using System.Collections.Generic;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Data.Core;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Control
{
    public class Ellipse : GraphItem
    {
        public string Text { get; set; } = "";

        public string FontName { get; set; } = "Arial";

        public PColor BorderColor { get; set; } = PColor.Black;

        public Alignment HorizontalAlignment { get; set; }

        public int BorderWidth { get; set; }

        /// <summary>
        /// True only when the LineColor setting equals "SelectColor"; BorderColor is read either
        /// way but is drawn only when this is set.
        /// </summary>
        public bool BorderOn { get; set; }

        public LineTypes BorderType { get; set; }

        public bool Fill { get; set; }

        public Ellipse()
        {
            this.ForeColor = PColor.Black;
        }

        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            base.SetSetting(setting, resMgr, eventMgr);
            // Text
            this.Text = (string)ParamHelper.GetParamValue(setting, "Text", typeof(string));
            // font settings
            FontName = (string)ParamHelper.GetParamValue(setting, "FontType", typeof(string));
            // The setting gives the size in pixels and it is stored in points; DrawPrivate
            // converts it back to pixels to centre the text.
            this.FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            this.ForeColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));
            this.HorizontalAlignment = (Alignment)ParamHelper.GetParamValue(setting, "Arrangement", typeof(Alignment));

            this.BorderWidth = (int)ParamHelper.GetParamValue(setting, "LineWidth", typeof(int));
            this.BorderOn = (string)ParamHelper.GetParamValue(setting, "LineColor", typeof(string)) == "SelectColor";
            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            this.BorderType = (LineTypes)ParamHelper.GetParamValue(setting, "LineType", typeof(LineTypes));

            this.Fill = (string)ParamHelper.GetParamValue(setting, "Fill", typeof(string)) == "SelectColor";
            var fillColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));
            var transLevel = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(int));
            // Alpha falls as TransLevel rises: 0 gives 255, 100 gives 0, and 33 gives (int)(0.67 ×
            // 255) = 170 after truncation.
            this.BackColor = new PColor((int)((1.0 - (double)transLevel / 100) * 255.0), fillColor.R, fillColor.G, fillColor.B);
        }

        public override void DrawPrivate(object dc)
        {
            if (IsVisible())
            {
                System.Drawing.Rectangle loc = new System.Drawing.Rectangle();
                GetLocation(ref loc);
                // Both the fill and the outline use this rectangle, shrunk by one pixel in width
                // and height.
                loc.Width -= 1;
                loc.Height -= 1;

                var text = this.Text;
                var fontSize = this.FontSize;
                var fontColor = this.ForeColor;
                var borderColor = this.BorderColor;
                var backColor = this.BackColor;
                var action = this.GetValidAction() as EllipseExtAction;
                if (action != null)
                {
                    text = action.Text;
                    fontSize = action.FontSize;
                    fontColor = action.FontColor;
                    borderColor = action.BorderColor;
                    backColor = action.BackColor;
                }

                if (Fill)
                    DrawIF.FillEllipse(dc, loc, backColor);
                if (BorderOn)
                    DrawIF.DrawEllipse(dc, loc, borderColor, BorderWidth, BorderType);
                // A positive point size gets an explicit position: the top of the text box moves
                // down by half the spare height. For example, an ellipse 100 pixels high with
                // 20-pixel text starts the text 40 pixels lower. A size of zero or less leaves the
                // sizing to DrawSuitableText.
                if (fontSize > 0)
                {
                    var size = ParamHelper.PointsToPixels(fontSize);
                    var textloc = new System.Drawing.Rectangle(loc.X, loc.Y + (loc.Height - size) / 2, loc.Width, loc.Height);
                    DrawIF.DrawText(dc, textloc, fontSize, text, fontColor, HorizontalAlignment);
                }
                else
                {
                    DrawIF.DrawSuitableText(dc, loc, text, fontColor, HorizontalAlignment);
                }
            }
        }
    }
}
