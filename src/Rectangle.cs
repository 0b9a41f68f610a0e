/*
 * Draws a rectangle graph item with optional fill, border and centered text, configured from a
 * list of setting strings. SetSetting applies the base settings first, then reads each property by
 * key, and DrawPrivate draws with those values later. When GetValidAction returns a
 * RectangleExtAction, its text, font size and colors replace the item's own for that draw. Square
 * corners go through DrawBorder; any other corner state uses the rounded DrawIF calls.
 */
using MelviRix.Platform;
using MelviRix.Platform.Drawer;
using System.Collections.Generic;
using System.Drawing;

namespace MelviRix.Graph.Control
{
    public class Rectangle : GraphItem
    {


        #region Property

        public Alignment HorizontalAlignment { get; set; }
        public int BorderWidth { get; set; }
        public string Text { get; set; } = "";
        /// <summary>
        /// Stays at this default only until SetSetting, which overwrites it with the "FontType"
        /// value.
        /// </summary>
        public string FontName { get; set; } = "Arial";
        public bool BorderOn { get; set; }
        public PColor BorderColor { get; set; } = PColor.Black;
        public LineTypes BorderType { get; set; }
        public bool Fill { get; set; }
        public CornerStatus CornerStatus { get; set; }

        #endregion

        #region Method

        public Rectangle() 
        {
            // Text color starts as black until SetSetting reads "FontColor".
            ForeColor = PColor.Black;
        }
        /// <summary>
        /// 設定処理
        /// </summary>
        /// <param name="setting">設定値</param>
        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {

            //Parentの基本設定を反映
            base.SetSetting(setting, resMgr, eventMgr);

            // テキスト
            this.Text = (string)ParamHelper.GetParamValue(setting, "Text", typeof(string));
            // フォント
            this.FontName = (string)ParamHelper.GetParamValue(setting, "FontType", typeof(string));
            // Settings give the font size in pixels, but the property holds points; DrawPrivate
            // converts back to pixels to place the text.
            this.FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            this.ForeColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));
            // 配置
            this.HorizontalAlignment = (Alignment)ParamHelper.GetParamValue(setting, "Arrangement", typeof(Alignment));
            // 外形線
            this.BorderWidth = (int)ParamHelper.GetParamValue(setting, "LineWidth", typeof(int));
            // The border is on only when "LineColor" is exactly "SelectColor"; "Fill" below works
            // the same way.
            this.BorderOn = ((string)ParamHelper.GetParamValue(setting, "LineColor", typeof(string)) == "SelectColor");
            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            this.BorderType = (LineTypes)ParamHelper.GetParamValue(setting, "LineType", typeof(LineTypes));
            this.CornerStatus = (CornerStatus)ParamHelper.GetParamValue(setting, "CornerStatus", typeof(CornerStatus));

            // 背景
            this.Fill = ((string)ParamHelper.GetParamValue(setting, "Fill", typeof(string)) == "SelectColor");
            PColor backColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));
            int transLev = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(int));
            // The transparency percentage becomes the alpha channel: 0 gives 255 (opaque), 50
            // gives 127, and 100 gives 0 (fully transparent).
            this.BackColor = new PColor((int)(255.0 * (1.0 - transLev / 100.0)), backColor.R, backColor.G, backColor.B);

        }

        
        public override void DrawPrivate(object dc)
        {
            System.Drawing.Rectangle realLoc = new System.Drawing.Rectangle();

            // Hidden items draw nothing, not even their border or text.
            if (!IsVisible()) return;

            GetLocation(ref realLoc);

            string text = this.Text;
            int fontSize = FontSize;
            PColor foreColor = ForeColor;
            PColor borderColor = BorderColor;
            PColor backColor = BackColor;

            // The action replaces only the text, font size and colors; border width, line type,
            // alignment, fill and border flags still come from this item.
            RectangleExtAction action = GetValidAction() as RectangleExtAction;
            if (action != null)
            {
                text = action.Text;
                fontSize = action.FontSize;
                foreColor = action.FontColor;
                borderColor = action.BorderColor;
                backColor = action.BackColor;
            }
            if (CornerStatus == CornerStatus.Square)
            {
                // A border width of 0 passed to DrawBorder stands for no outline when BorderOn is
                // false.
                DrawBorder(dc, realLoc, borderColor, BorderOn ? BorderWidth : 0, backColor, Fill, BorderType);
            }
            else
            {
                // The fill is painted before the outline so the border stays visible on top of it.
                if (Fill)
                    DrawIF.FillRoundRectangle(dc, realLoc, backColor);
                if (BorderOn)
                    DrawIF.DrawRoundRectangle(dc, realLoc, borderColor, BorderWidth, BorderType);
            }
            if (fontSize > 0)
            {                
                int heightPix = ParamHelper.PointsToPixels(fontSize);
                // Moves the text's top down by half the spare height to center it vertically; for
                // example, a height of 40 and a font of 16 pixels gives an offset of 12.
                System.Drawing.Rectangle textbounds = new System.Drawing.Rectangle(realLoc.X, realLoc.Y + (realLoc.Height - heightPix) / 2, realLoc.Width, realLoc.Height);
                DrawIF.DrawText(dc, textbounds, fontSize, text, foreColor, HorizontalAlignment);
            }
            else
            {
                // フォントサイズ指定がない場合はフォントサイズを自動設定
                DrawIF.DrawSuitableText(dc, realLoc, text, foreColor, this.HorizontalAlignment, MelviRix.Platform.FontStyle.Regular);
            }
            
        }


        #endregion

    }

}
