/*
 * Defines a text label item and a companion extension action that can override how it looks.
 * Label.SetSetting reads the label's keys from a setting paragraph through ParamHelper, converting
 * font size from pixels to points and combining fill colour and transparency into one background
 * colour. DrawPrivate draws the border or fill first and the text on top. When GetValidAction
 * returns a LabelExtAction, that action's text, size and colours are used for the drawing.
 * Alignment, font name, border width and type, and the border and fill switches always come from
 * the label itself.
 */
using MelviRix.Platform.Drawer;
using System;
using System.Collections.Generic;
using MelviRix.Platform;
using MelviRix.Graph.Core;
using System.Drawing;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// 文本标签
    /// </summary>
    public class Label : GraphItem
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        public String Text { get; set; } = "";
        /// <summary>
        /// 字体名
        /// </summary>
        public String FontName { get; set; } = "Arial";
        /// <summary>
        /// 水平对齐方式
        /// </summary>
        public Alignment HorizontalAlignment { get; set; }
        /// <summary>
        /// 边框宽度
        /// </summary>
        public int BorderWidth { get; set; }
        /// <summary>
        /// 是否绘制边框
        /// </summary>
        public Boolean BorderOn { get; set; }
        /// <summary>
        /// 边框颜色
        /// </summary>
        public PColor BorderColor { get; set; } = PColor.Black;
        /// <summary>
        /// 线型
        /// </summary>
        public LineTypes BorderType { get; set; }
        /// <summary>
        /// 是否填充
        /// </summary>
        public Boolean Fill { get; set; }

        /// <summary>
        /// Label构造函数
        /// </summary>
        public Label()
        {
            // ForeColor is inherited rather than declared here, so its default is set in the
            // constructor; SetSetting later replaces it with the FontColor key.
            ForeColor = PColor.Black;
        }

        /// <summary>
        /// 读入Label设置参数
        /// </summary>
        /// <param name="setting">对象设置段落</param>
        /// <param name="resMgr">资源管理器</param>
        /// <param name="eventMgr">事件管理器</param>
        public override void SetSetting(List<String> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // Inherited settings are read first, so for any property that both the base and the
            // keys below set, the label's own key wins.
            base.SetSetting(setting, resMgr, eventMgr);
            Text = (String)ParamHelper.GetParamValue(setting, "Text", typeof(String));                  // 显示串
            FontName = (String)ParamHelper.GetParamValue(setting, "FontType", typeof(String));           // 字体类型
            // The setting stores the size in pixels, but FontSize holds points; DrawPrivate
            // converts back with PointsToPixels to centre the text. A size of 0 or less makes
            // DrawPrivate fit the text to the rectangle instead.
            FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            ForeColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));          // 字体颜色
            this.HorizontalAlignment = (Alignment)ParamHelper.GetParamValue(setting, "Arrangement", typeof(Alignment)); // 对齐方式
            BorderWidth = (int)ParamHelper.GetParamValue(setting, "LineWidth", typeof(int));
            // The border is on only when LineColor is exactly "SelectColor"; any other string
            // turns it off. LineColorDef below still supplies the colour in both cases.
            BorderOn = (String)ParamHelper.GetParamValue(setting, "LineColor", typeof(String)) == "SelectColor";
            BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            this.BorderType = (LineTypes)ParamHelper.GetParamValue(setting, "LineType", typeof(LineTypes));  // 边缘线类型
            // Same rule as BorderOn: only the exact string "SelectColor" turns filling on.
            this.Fill = ((String)ParamHelper.GetParamValue(setting, "Fill", typeof(String))) == "SelectColor";  // 是否涂满
            PColor fillColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));   // 填充色
            int translevel = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(int));   // 透明度
            // TransLevel is treated as a transparency percentage and turned into alpha as 255 * (1
            // - t / 100), truncated: t = 0 gives 255 (opaque), t = 40 gives 153, t = 100 gives 0.
            // The RGB comes from FillColor.
            BackColor = new PColor((int)(255 * (1 - translevel / 100.0)), fillColor.R, fillColor.G, fillColor.B);
        }

        /// <summary>
        /// 绘制文本标签
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        public override void DrawPrivate(Object dc)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();

            if (IsVisible())
            {
                // GetLocation fills the empty rectangle declared above with the item's bounds.
                GetLocation(ref rect);
                String text = Text;
                int fontSize = FontSize;
                PColor foreColor = ForeColor;
                PColor borderColor = BorderColor;
                PColor backColor = BackColor;
                // A valid extension action replaces the text, size and all three colours together.
                // Its FontSize of 0 or less also switches to fit-to-rectangle drawing.
                LabelExtAction extAction = GetValidAction() as LabelExtAction;
                if (extAction != null)
                {
                    text = extAction.Text;
                    fontSize = extAction.FontSize;
                    foreColor = extAction.FontColor;
                    borderColor = extAction.BorderColor;
                    backColor = extAction.BackColor;
                }
                // When BorderOn is false, the width passed is 0, so only the fill (if Fill is on)
                // is drawn.
                DrawBorder(dc, rect, borderColor, BorderOn ? BorderWidth : 0, backColor, Fill, BorderType); // 显示边框或填充
                if (fontSize > 0)
                {
                    int height = ParamHelper.PointsToPixels(fontSize);
                    // The text rectangle moves down by half the leftover height. For example, with
                    // rect.Height 40 and a pixel height of 16, it starts 12 pixels lower. It keeps
                    // the full height, so it can extend below rect by that offset.
                    var textRect = new System.Drawing.Rectangle(rect.X, rect.Y + (rect.Height - height) / 2, rect.Width, rect.Height);
                    DrawIF.DrawText(dc, textRect, fontSize, text, foreColor, HorizontalAlignment, FontName);
                }
                else
                {
                    // With no positive size, DrawSuitableText with FontStyle.Fit sizes the text to
                    // fill the whole rectangle.
                    DrawIF.DrawSuitableText(dc, rect, text, foreColor, HorizontalAlignment, MelviRix.Platform.FontStyle.Fit, FontName);
                }
            }
        }
    }

    /// <summary>
    /// 标签专用扩展动作信息
    /// </summary>
    public class LabelExtAction : GraphExtAction
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        public String Text { get; set; } = "";
        /// <summary>
        /// 字号
        /// </summary>
        public int FontSize { get; set; } = 12;
        /// <summary>
        /// 字体颜色
        /// </summary>
        public PColor FontColor { get; set; } = PColor.Black;
        /// <summary>
        /// 边框颜色
        /// </summary>
        public PColor BorderColor { get; set; } = PColor.Black;
        /// <summary>
        /// 填充颜色
        /// </summary>
        public PColor BackColor { get; set; } = PColor.Black;

        /// <summary>
        /// LabelExtAction构造函数
        /// </summary>
        public LabelExtAction() : base()
        {
            
        }

        /// <summary>
        /// 读入LabelExtAction设置参数
        /// </summary>
        /// <param name="setting">对象设置段落</param>
        /// <param name="resMgr">资源管理器</param>
        /// <param name="eventMgr">事件管理器</param>
        public override void SetSetting(List<String> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // Reads the same keys that Label uses for text, size and colours, so one setting
            // paragraph format serves both. Border width and type, the border and fill switches,
            // and the font name are not read here.
            base.SetSetting(setting, resMgr, eventMgr);
            Text = (String)ParamHelper.GetParamValue(setting, "Text", typeof(String));                  // 显示串
            // Pixel size is converted to points as in Label. The property default of 12 only
            // remains if this method is not called.
            FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            FontColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));        // 字体颜色
            BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));   // 边框颜色
            PColor fillColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));   // 填充色
            int translevel = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(int));   // 透明度
            // Same alpha formula as Label: a TransLevel of 25 gives (int)(255 * 0.75) = 191.
            BackColor = new PColor((int)(255 * (1 - translevel / 100.0)), fillColor.R, fillColor.G, fillColor.B);
        }
    }
}
