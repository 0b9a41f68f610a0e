/*
 * Implements a push button that is drawn as a rectangle or an ellipse in a normal look (state A)
 * and a pressed look (state B), and runs a canvas command when clicked. SetSetting loads the
 * appearance and the command parameters and resolves the background image through the resource
 * manager. The mouse handlers draw the pressed look on a back context and flush it to the visible
 * one, keep buttonDown in step, and call Activate only when the release happens over the button.
 * The Activated delegate set in the constructor then finds the parent GraphCanvas, optionally asks
 * for confirmation, and dispatches on ButtonAction to the canvas callbacks. GetDrawParam supplies
 * text and colours, taking them from an OpeButtonExtAction when one is valid and choosing the
 * enabled or disabled pair by Enable.
 */
using MelviRix.Platform.Drawer;
using System;
using System.Collections.Generic;
using MelviRix.Platform;
using MelviRix.Graph.Core;
using System.Drawing;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// 功能按钮
    /// </summary>
    public class OpeButton : GraphItem
    {
        /// <summary>
        /// 活动位图
        /// </summary>
        protected PBitmap bitmap;  // 活动位图
        /// <summary>
        /// 显示图像
        /// </summary>
        protected Image image;     // 显示图像

        /// <summary>
        /// 文本内容
        /// </summary>
        public String Text { get; set; } = "";
        /// <summary>
        /// 字体名
        /// </summary>
        public String FontName { get; set; } = "Arial";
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
        /// 按钮的形状
        /// </summary>
        public GraphShapes Shape { get; set; }
        /// <summary>
        /// 矩形按钮转角状态
        /// </summary>
        public CornerStatuses CornerStatus { get; set; }
        /// <summary>
        /// 按钮化
        /// </summary>
        public Boolean Buttonlize { get; set; } = true;   // 按钮化

        /// <summary>
        /// 画面切换时，生效画面的屏幕号
        /// </summary>
        public int ScreenNo { get; set; } = 1;    // 生效画面的屏幕号
        /// <summary>
        /// 按钮动作
        /// </summary>
        public ButtonActions ButtonAction { get; set; }
        /// <summary>
        /// 标记内容
        /// </summary>
        public String Mark { get; set; } = ""; // 标记内容
        /// <summary>
        /// 信息内容
        /// </summary>
        public String Message { get; set; } = ""; // 信息内容
        /// <summary>
        /// 输出通道信号号
        /// </summary>
        public int Tag { get; set; } = 1;   // 输出通道信号号
        /// <summary>
        /// 单元位动作类型
        /// </summary>
        public BitActions BitAction { get; set; }
        /// <summary>
        /// 数值输出格式
        /// </summary>
        public ValueDispFormats ValDispFmt { get; set; }// 数值输出格式
        /// <summary>
        /// 通道小数点位置
        /// </summary>
        public int DecimalPos { get; set; } = 4;   // 通道小数点位置
        /// <summary>
        /// 是否显示确认对话框
        /// </summary>
        public Boolean ConfirmDlg { get; set; } = true;// 确认对话框
        /// <summary>
        /// 按钮系统常数
        /// </summary>
        public Double Constant { get; set; }      // 按钮系统常数

        /// <summary>
        /// 可用时文本颜色
        /// </summary>
        public PColor EnableTextClr { get; set; } = PColor.White;
        /// <summary>
        /// 不可用时颜色
        /// </summary>
        public PColor DisableTextClr { get; set; } = PColor.Gray;
        /// <summary>
        /// 是否填充
        /// </summary>
        public Boolean Fill { get; set; } = true;
        /// <summary>
        /// 可用填充颜色
        /// </summary>
        public PColor EnableFillClr { get; set; } = PColor.Gray;
        /// <summary>
        /// 不可用填充颜色
        /// </summary>
        public PColor DisableFillClr { get; set; } = PColor.Black;
        /// <summary>
        /// 背景因子图像
        /// </summary>
        public String BasePictName { get; set; } = "Picture.png";

        /// <summary>
        /// Mouse状态判断
        /// </summary>
        protected bool buttonDown;
        /// <summary>
        /// 矩形按钮阴影尺寸
        /// </summary>
        protected const int buttonShadowSize = 5;

        /// <summary>
        /// OpeButton构造函数
        /// </summary>
        public OpeButton()
        {
            // The handler reads the properties when it runs, not when it is created. Values loaded
            // later by SetSetting are therefore the ones used.
            Activated = (sender, e) =>
            {
                // If no GraphCanvas is found among the parents, activation does nothing.
                GraphCanvas graphCanvas = GetParent(typeof(GraphCanvas)) as GraphCanvas;
                if (graphCanvas != null)
                {
                    bool isOK = true;
                    if (ConfirmDlg)
                    {
                        // If the canvas has no ConfirmAction, this counts as approval. Otherwise
                        // the delegate's boolean answer to the prompt decides whether the command
                        // runs.
                        isOK = graphCanvas.ConfirmAction == null ||
                            graphCanvas.ConfirmAction("确定执行操作吗？");
                    }
                    if (isOK)
                    {
                        // ButtonAction values without a case here leave the switch without doing
                        // anything.
                        switch (ButtonAction)
                        {
                            case ButtonActions.PageChange:
                                // Unlike the other cases, page change calls a canvas method
                                // directly rather than an optional callback.
                                graphCanvas.ChangeBoard(ScreenNo);
                                break;
                            case ButtonActions.ImageDisp:
                                // image is null when BasePictName was empty, and it is passed to
                                // the callback as it is.
                                graphCanvas.ShowImageAction?.Invoke(image);
                                break;
                            case ButtonActions.MsgDisp:
                                graphCanvas.ShowMessageAction?.Invoke(Message);
                                break;
                            case ButtonActions.WriteConst:
                                // Writes Constant to the output channel numbered by Tag.
                                graphCanvas.WriteConstAction?.Invoke(Tag, Constant);
                                break;
                            case ButtonActions.CollectBegin:
                            case ButtonActions.RecordBegin:
                                // Both begin actions share the single StartAction callback.
                                graphCanvas.StartAction?.Invoke();
                                break;
                            case ButtonActions.CollectEnd:
                            case ButtonActions.RecordEnd:
                                // Both end actions share the single StopAction callback.
                                graphCanvas.StopAction?.Invoke();
                                break;
                            case ButtonActions.AddMark:
                                // Each callback uses ?.Invoke, so an unset callback is skipped
                                // without an error.
                                graphCanvas.AppendMarkAction?.Invoke(Mark);
                                break;
                        }
                    }
                }
            };
        }

        /// <summary>
        /// 读入OpeButton设置参数
        /// </summary>
        /// <param name="setting">对象设置段落</param>
        /// <param name="resMgr">资源管理器</param>
        /// <param name="eventMgr">事件管理器</param>
        public override void SetSetting(List<String> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // Inherited settings are read first. The button keys below then set their own
            // properties.
            base.SetSetting(setting, resMgr, eventMgr);
            Text = (String)ParamHelper.GetParamValue(setting, "Text", typeof(String));
            FontName = (String)ParamHelper.GetParamValue(setting, "FontType", typeof(String));
            // Pixels are converted to points. A resulting size of 0 or less makes the draw helpers
            // fit the text to the rectangle.
            FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            BorderWidth = (int)ParamHelper.GetParamValue(setting, "LineWidth", typeof(int));
            // The border is on only when LineColor is exactly "SelectColor"; LineColorDef still
            // supplies the colour.
            BorderOn = (String)ParamHelper.GetParamValue(setting, "LineColor", typeof(String)) == "SelectColor";
            BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            this.Shape = (GraphShapes)ParamHelper.GetParamValue(setting, "Shape", typeof(GraphShapes));          // 按钮形状
            this.CornerStatus = (CornerStatuses)ParamHelper.GetParamValue(setting, "CornerStatus", typeof(CornerStatuses));    // 矩形按钮转角状态
            // Only the exact string "Yes" turns this flag on.
            this.Buttonlize = (String)ParamHelper.GetParamValue(setting, "Buttonlize", typeof(String)) == "Yes";     // 按钮化
            this.ButtonAction = (ButtonActions)ParamHelper.GetParamValue(setting, "Action", typeof(ButtonActions)); // 按钮动作
            this.ScreenNo = (int)ParamHelper.GetParamValue(setting, "ScreenNo", typeof(int));    // 画面切换时，生效画面的屏幕号
            this.Mark = (String)ParamHelper.GetParamValue(setting, "Mark", typeof(String));     // 标记动作中标记内容
            this.Message = (String)ParamHelper.GetParamValue(setting, "Message", typeof(String)); // 信息显示动作中信息内容
            this.Tag = (int)ParamHelper.GetParamValue(setting, "Tag", typeof(int));       // I\O操作的输出通道信号号
            this.BitAction = (BitActions)ParamHelper.GetParamValue(setting, "BitAction", typeof(BitActions));    // 单元位动作类型
            this.ValDispFmt = (ValueDispFormats)ParamHelper.GetParamValue(setting, "ValDispFmt", typeof(ValueDispFormats));       // 数值输出格式
            this.DecimalPos = (int)ParamHelper.GetParamValue(setting, "DecimalPlace", typeof(int));  // 通道小数点位置
            this.Constant = (Double)ParamHelper.GetParamValue(setting, "Constant", typeof(Double));  // 按钮系统常数
            // This flag is read as a Boolean directly, while Fill and the border switch are
            // matched against strings.
            this.ConfirmDlg = (Boolean)ParamHelper.GetParamValue(setting, "ConfirmDlg", typeof(Boolean));  // 是否显示确认对话框
            this.EnableTextClr = (PColor)ParamHelper.GetParamValue(setting, "EnableTextClr", typeof(PColor));  // 可用时颜色
            this.DisableTextClr = (PColor)ParamHelper.GetParamValue(setting, "DisableTextClr", typeof(PColor));  // 不可用时颜色
            // Filling is on only for the exact string "SelectColor".
            this.Fill = ((String)ParamHelper.GetParamValue(setting, "Fill", typeof(String))) == "SelectColor";     // 是否Fill
            this.EnableFillClr = (PColor)ParamHelper.GetParamValue(setting, "EnableFillClr", typeof(PColor));  // 可用Fill颜色
            this.DisableFillClr = (PColor)ParamHelper.GetParamValue(setting, "DisableFillClr", typeof(PColor));  // 不可用Fill颜色
            this.BasePictName = (String)ParamHelper.GetParamValue(setting, "BasePictName", typeof(String));     // 背景因子图像
            // An empty name sets image to null. A reload with no picture therefore clears any
            // image left from an earlier SetSetting call.
            if (this.BasePictName.Length > 0)
            {
                this.image = resMgr.GetImage(this.BasePictName);
            }
            else
            {
                this.image = null;
            }
        }

        /// <summary>
        /// 私有绘图方法
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        public override void DrawPrivate(Object dc)
        {
            // buttonDown chooses the look for a full redraw, so a repaint while the button is held
            // keeps the pressed look.
            if (!buttonDown)
            {
                this.DrawStatusA(dc);
            }
            else
            {
                this.DrawStatusB(dc);
            }
        }

        /// <summary>
        /// 按钮Normal状态下绘图方法
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        public virtual void DrawStatusA(Object dc)
        {
            String drawText;
            PColor drawTextColor, drawFillColor;
            // Text and colours come from GetDrawParam, so an extension action and the Enable flag
            // affect both states the same way.
            GetDrawParam(out drawText, out drawTextColor, out drawFillColor);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
            GetLocation(ref rect);
            // Only GraphShapes.Rectangle gives a rectangular button; every other shape is drawn as
            // an ellipse, and CornerStatus applies only to rectangles.
            switch (Shape)
            {
                case GraphShapes.Rectangle:
                    DrawRectButtonStatusA(dc, rect, drawText, drawTextColor, FontSize, BorderOn, BorderWidth, BorderColor,
                        Fill, drawFillColor, CornerStatus, FontName);
                    break;
                default:
                    DrawRoundButtonStatusA(dc, rect, drawText, drawTextColor, FontSize, BorderOn, BorderWidth, BorderColor,
                        Fill, drawFillColor, FontName);
                    break;
            }
        }

        /// <summary>
        /// 按钮Down状态下绘图方法
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        public virtual void DrawStatusB(Object dc)
        {
            String drawText;
            PColor drawTextColor, drawFillColor;
            // Gets the same parameters as DrawStatusA and differs only in calling the pressed-look
            // helpers.
            GetDrawParam(out drawText, out drawTextColor, out drawFillColor);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
            GetLocation(ref rect);
            switch (Shape)
            {
                case GraphShapes.Rectangle:
                    DrawRectButtonStatusB(dc, rect, drawText, drawTextColor, FontSize, BorderOn, BorderWidth, BorderColor,
                        Fill, drawFillColor, CornerStatus, FontName);
                    break;
                default:
                    DrawRoundButtonStatusB(dc, rect, drawText, drawTextColor, FontSize, BorderOn, BorderWidth, BorderColor,
                        Fill, drawFillColor, FontName);
                    break;
            }
        }

        /// <summary>
        /// 绘图C状态的图元
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        public virtual void DrawStatusC(Object dc)
        {
            // Empty hook that draws nothing in this class; derived classes may override it.
            return;
        }

        /// <summary>
        /// 绘图D状态的图元
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        public virtual void DrawStatusD(Object dc)
        {
            // Empty hook that draws nothing in this class; derived classes may override it.
            return;
        }

        /// <summary>
        /// 鼠标按下消息响应方法
        /// </summary>
        /// <param name="button">鼠标按键号</param>
        /// <param name="point">鼠标当前位置</param>
        /// <param name="gesture">手势对象</param>
        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            // A disabled button ignores presses, and buttonDown is left unchanged.
            if (Enable)
            {
                Object bDc = this.BackDC();
                Object dc = this.DC();
                // Both contexts are saved before Clip so the clipping set here is removed by the
                // restores, which run in reverse order.
                DrawIF.SaveState(dc);
                DrawIF.SaveState(bDc);
                // Marking the pointer as inside means the next MouseMove over the button sees no
                // change and does not redraw.
                GraphObj.isSelected = true;
                this.Clip(bDc);
                // The pressed look is drawn off-screen on the back context and then copied to the
                // visible context by Flush.
                this.DrawStatusB(bDc);
                this.Clip(dc);
                this.Flush(dc, bDc);
                DrawIF.RestoreState(bDc);
                DrawIF.RestoreState(dc);
                // buttonDown is set after drawing, so later full redraws through DrawPrivate also
                // show the pressed look.
                buttonDown = true;
            }
        }

        /// <summary>
        /// 鼠标释放消息响应方法
        /// </summary>
        /// <param name="button">鼠标按键号</param>
        /// <param name="point">鼠标当前位置</param>
        /// <param name="gesture">手势对象</param>
        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (Enable)
            {
                Object bDc = this.BackDC();
                Object dc = this.DC();
                DrawIF.SaveState(dc);
                DrawIF.SaveState(bDc);
                this.Clip(bDc);
                // The normal look is restored on the back context and flushed, in the same save,
                // clip, draw, flush and restore order as MouseDown.
                this.DrawStatusA(bDc);
                this.Clip(dc);
                this.Flush(dc, bDc);
                DrawIF.RestoreState(bDc);
                DrawIF.RestoreState(dc);
                // buttonDown is cleared before Activate, so any redraw triggered by the command
                // shows the normal look.
                buttonDown = false;
                // The command runs only if the release point is over the button; moving off before
                // releasing cancels it.
                if (IsSelected(point, true, true))
                {
                    Activate();
                }
            }
        }

        /// <summary>
        /// 鼠标移动消息响应方法
        /// </summary>
        /// <param name="button">鼠标按键号</param>
        /// <param name="point">鼠标当前位置</param>
        /// <param name="gesture">手势对象</param>
        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (Enable)
            {
                // Redraws happen only when the pointer crosses the button's edge. Entering draws
                // state B and leaving draws state A, whichever mouse button is held, directly on
                // the visible context without the back buffer.
                Boolean selected = IsSelected(point, true, true);
                if (GraphObj.isSelected != selected)
                {
                    GraphObj.isSelected = selected;
                    Object dc = this.DC();
                    DrawIF.SaveState(dc);
                    this.Clip(dc);
                    if (selected)
                    {
                        this.DrawStatusB(dc);
                    }
                    else
                    {
                        this.DrawStatusA(dc);
                    }
                    DrawIF.RestoreState(dc);
                }
            }
            else
            {
                // A disabled button clears the shared selection flag so it is not treated as
                // hovered.
                GraphObj.isSelected = false;
            }
        }

        /// <summary>
        /// 鼠标双击消息响应方法
        /// </summary>
        /// <param name="button">鼠标按键号</param>
        /// <param name="point">鼠标当前位置</param>
        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            // A double-click is handled as a press, with no gesture passed.
            MouseDown(button, point);
        }

        /// <summary>
        /// 绘制矩形按钮状态A
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        /// <param name="rect">外框</param>
        /// <param name="text">文本内容</param>
        /// <param name="textColor">文本颜色</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="borderOn">绘制边框标志</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="fillOn">绘制内部标志</param>
        /// <param name="fillColor">填充颜色</param>
        /// <param name="cornerStatus">是否绘制转角</param>
        /// <param name="fontName">字体名称</param>
        private static void DrawRectButtonStatusA(Object dc, System.Drawing.Rectangle rect, String text, PColor textColor,
            int fontSize, Boolean borderOn, int borderWidth, PColor borderColor, Boolean fillOn,
            PColor fillColor, CornerStatuses cornerStatus, String fontName)
        {
            // The border is drawn on the full rectangle, and the rectangle is then shrunk by
            // borderWidth on each side. For example, 100x40 at (0,0) with a width of 2 becomes
            // 96x36 at (2,2), so the fill stays inside the border.
            if (borderOn)
            {
                DrawRectBorder(dc, rect, borderWidth, borderColor, cornerStatus);
                rect.Inflate(-borderWidth, -borderWidth);
            }
            if (fillOn)
            {
                PColor belowColor = default(PColor), aboveColor = default(PColor);
                // Two shade colours derived from the fill colour give the raised edges of the
                // normal look.
                GraphObj.GetShadeColor(fillColor, ref belowColor, ref aboveColor);
                // Square corners use a shadowed rectangle, and any other corner status uses the
                // rounded version.
                if (cornerStatus == CornerStatuses.Square)
                {
                    DrawIF.FillShadowedRect(dc, rect, buttonShadowSize, fillColor, belowColor, aboveColor);
                }
                else
                {
                    DrawIF.FillRoundShadowedRectangle(dc, rect, buttonShadowSize, fillColor, belowColor, aboveColor);
                }
            }
            // The already shrunk rectangle is padded again by borderWidth + 5. Continuing the
            // example, 96x36 at (2,2) gives a text rectangle of 82x22 at (9,9).
            System.Drawing.Rectangle textRect = CalcTextRect(rect, borderOn, borderWidth, false);
            // A positive size draws the text at that size, and otherwise it is fitted to the text
            // rectangle; it is always centred.
            if (fontSize > 0)
            {
                DrawIF.DrawText(dc, textRect, fontSize, text, textColor, Alignment.MiddleCenter, fontName);
            }
            else
            {
                DrawIF.DrawSuitableText(dc, textRect, text, textColor, Alignment.MiddleCenter, MelviRix.Platform.FontStyle.Fit, fontName);
            }
        }

        /// <summary>
        /// 绘制矩形按钮状态B
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        /// <param name="rect">外框</param>
        /// <param name="text">文本内容</param>
        /// <param name="textColor">文本颜色</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="borderOn">绘制边框标志</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="fillOn">绘制内部标志</param>
        /// <param name="fillColor">填充颜色</param>
        /// <param name="cornerStatus">是否绘制转角</param>
        /// <param name="fontName">字体名称</param>
        private static void DrawRectButtonStatusB(Object dc, System.Drawing.Rectangle rect, String text, PColor textColor,
            int fontSize, Boolean borderOn, int borderWidth, PColor borderColor, Boolean fillOn,
            PColor fillColor, CornerStatuses cornerStatus, String fontName)
        {
            if (borderOn)
            {
                DrawRectBorder(dc, rect, borderWidth, borderColor, cornerStatus);
                rect.Inflate(-borderWidth, -borderWidth);
            }
            if (fillOn)
            {
                // The pressed look uses one darker colour for both shadow edges, so the bevel of
                // state A disappears.
                PColor dark = GraphObj.GetDarkColor(fillColor);
                if (cornerStatus == CornerStatuses.Square)
                {
                    DrawIF.FillShadowedRect(dc, rect, buttonShadowSize, fillColor, dark, dark);
                }
                else
                {
                    DrawIF.FillRoundShadowedRectangle(dc, rect, buttonShadowSize, fillColor, dark, dark);
                }
            }
            // With the pressed flag, CalcTextRect moves the text 5 pixels up and to the left of
            // its normal position.
            System.Drawing.Rectangle textRect = CalcTextRect(rect, borderOn, borderWidth, true);
            if (fontSize > 0)
            {
                DrawIF.DrawText(dc, textRect, fontSize, text, textColor, Alignment.MiddleCenter, fontName);
            }
            else
            {
                DrawIF.DrawSuitableText(dc, textRect, text, textColor, Alignment.MiddleCenter, MelviRix.Platform.FontStyle.Fit, fontName);
            }
        }

        /// <summary>
        /// 绘制圆按钮状态A
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        /// <param name="rect">外框</param>
        /// <param name="text">文本内容</param>
        /// <param name="textColor">文本颜色</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="borderOn">绘制边框标志</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="fillOn">绘制内部标志</param>
        /// <param name="fillColor">填充颜色</param>
        /// <param name="fontName">字体名称</param>
        private static void DrawRoundButtonStatusA(Object dc, System.Drawing.Rectangle rect, String text, PColor textColor,
            int fontSize, Boolean borderOn, int borderWidth, PColor borderColor, Boolean fillOn,
            PColor fillColor, String fontName)
        {
            if (borderOn)
            {
                DrawRoundBorder(dc, rect, borderWidth, borderColor);
                rect.Inflate(-borderWidth, -borderWidth);
            }
            if (fillOn)
            {
                PColor belowColor = default(PColor), aboveColor = default(PColor);
                GraphObj.GetShadeColor(fillColor, ref belowColor, ref aboveColor);
                // alfa is the rectangle's diagonal angle in degrees; 100x40 gives atan(0.4), about
                // 21.8. Two half pies split at that angle paint the two shade colours, and an
                // ellipse inset by 5 then covers the middle with the fill colour, leaving a
                // 5-pixel shaded ring.
                float alfa = (float)(Math.Atan((rect.Height * 1.0) / rect.Width) * 180.0 / Math.PI);
                DrawIF.FillPie(dc, rect, -alfa, 180, aboveColor);
                DrawIF.FillPie(dc, rect, 180 - alfa, 180, belowColor);
                System.Drawing.Rectangle rect2 = rect;
                rect2.Inflate(-buttonShadowSize, -buttonShadowSize);
                DrawIF.FillEllipse(dc, rect2, fillColor);
            }
            System.Drawing.Rectangle textRect = CalcTextRect(rect, borderOn, borderWidth, false);
            // Each side of the text rectangle is inset by one eighth of its shorter side to keep
            // the text inside the curve. For example, 80x40 loses 5 per side and becomes 70x30.
            int shortSide = textRect.Width < textRect.Height ? textRect.Width : textRect.Height;
            textRect.Inflate(-shortSide / 8, -shortSide / 8);
            if (fontSize > 0)
            {
                DrawIF.DrawText(dc, textRect, fontSize, text, textColor, Alignment.MiddleCenter, fontName);
            }
            else
            {
                DrawIF.DrawSuitableText(dc, textRect, text, textColor, Alignment.MiddleCenter, MelviRix.Platform.FontStyle.Fit, fontName);
            }
        }

        /// <summary>
        /// 绘制圆按钮状态B
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        /// <param name="rect">外框</param>
        /// <param name="text">文本内容</param>
        /// <param name="textColor">文本颜色</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="borderOn">绘制边框标志</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="fillOn">绘制内部标志</param>
        /// <param name="fillColor">填充颜色</param>
        /// <param name="fontName">字体名称</param>
        private static void DrawRoundButtonStatusB(Object dc, System.Drawing.Rectangle rect, String text, PColor textColor,
            int fontSize, Boolean borderOn, int borderWidth, PColor borderColor, Boolean fillOn,
            PColor fillColor, String fontName)
        {
            if (borderOn)
            {
                DrawRoundBorder(dc, rect, borderWidth, borderColor);
                rect.Inflate(-borderWidth, -borderWidth);
            }
            if (fillOn)
            {
                PColor dark = GraphObj.GetDarkColor(fillColor);
                // Both half pies get the same dark colour, so the pressed round button shows a
                // uniform ring.
                float alfa = (float)(Math.Atan((rect.Height * 1.0) / rect.Width) * 180.0 / Math.PI);
                DrawIF.FillPie(dc, rect, -alfa, 180, dark);
                DrawIF.FillPie(dc, rect, 180 - alfa, 180, dark);
                System.Drawing.Rectangle rect2 = rect;
                rect2.Inflate(-buttonShadowSize, -buttonShadowSize);
                DrawIF.FillEllipse(dc, rect2, fillColor);
            }
            // The text rectangle is computed with the pressed flag, which moves it 5 pixels up and
            // to the left.
            System.Drawing.Rectangle textRect = CalcTextRect(rect, borderOn, borderWidth, true);
            if (fontSize > 0)
            {
                DrawIF.DrawText(dc, textRect, fontSize, text, textColor, Alignment.MiddleCenter, fontName);
            }
            else
            {
                DrawIF.DrawSuitableText(dc, textRect, text, textColor, Alignment.MiddleCenter, MelviRix.Platform.FontStyle.Fit, fontName);
            }
        }

        /// <summary>
        /// 获取绘图参数
        /// </summary>
        /// <param name="drawText">文本内容</param>
        /// <param name="drawTextColor">文本颜色</param>
        /// <param name="drawFillColor">填充颜色</param>
        private void GetDrawParam(out String drawText, out PColor drawTextColor, out PColor drawFillColor)
        {
            drawText = Text;
            PColor enableTextClr = EnableTextClr;
            PColor disableTextClr = DisableTextClr;
            PColor enableFillClr = EnableFillClr;
            PColor disableFillClr = DisableFillClr;
            // A valid extension action replaces the text and all four colours as a set.
            OpeButtonExtAction opeAction = GetValidAction() as OpeButtonExtAction;
            if (opeAction != null)
            {
                drawText = opeAction.Text;
                enableTextClr = opeAction.EnableTextClr;
                disableTextClr = opeAction.DisableTextClr;
                enableFillClr = opeAction.EnableFillClr;
                disableFillClr = opeAction.DisableFillClr;
            }
            // Enable picks the enabled or disabled pair for both the text and the fill.
            drawTextColor = Enable ? enableTextClr : disableTextClr;
            drawFillColor = Enable ? enableFillClr : disableFillClr;
        }

        /// <summary>
        /// 绘制矩形按钮边线
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        /// <param name="rect">外框</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="cornerStatus">转角状态</param>
        private static void DrawRectBorder(Object dc, System.Drawing.Rectangle rect, int borderWidth, PColor borderColor, CornerStatuses cornerStatus)
        {
            // Width and height are reduced by 1 before the outline is drawn, so it is drawn on a
            // rectangle one pixel narrower and shorter than rect.
            System.Drawing.Rectangle borderRect = new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (cornerStatus == CornerStatuses.Square)
            {
                DrawIF.DrawRectangle(dc, borderColor, borderRect, borderWidth);
            }
            else
            {
                DrawIF.DrawRoundRectangle(dc, borderRect, borderColor, borderWidth);
            }
        }

        /// <summary>
        /// 绘制圆按钮边线
        /// </summary>
        /// <param name="dc">绘制上下文</param>
        /// <param name="rect">外框</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="borderColor">边框颜色</param>
        private static void DrawRoundBorder(Object dc, System.Drawing.Rectangle rect, int borderWidth, PColor borderColor)
        {
            // The ellipse is shrunk by borderWidth - 1 per side. A width of 3 shrinks it by 2, and
            // a width of 1 leaves it unchanged.
            rect.Inflate(-borderWidth + 1, -borderWidth + 1);
            DrawIF.DrawEllipse(dc, rect, borderColor, borderWidth);
        }

        /// <summary>
        /// 计算显示字符串的环绕矩形
        /// </summary>
        /// <param name="rect">外接矩形</param>
        /// <param name="borderOn">绘制边框标志</param>
        /// <param name="borderWidth">边框宽度</param>
        /// <param name="buttonDown">按鼠标状态标志</param>
        /// <returns>字符串的环绕矩形</returns>
        private static System.Drawing.Rectangle CalcTextRect(System.Drawing.Rectangle rect, Boolean borderOn, int borderWidth, Boolean buttonDown)
        {
            // The padding is the shadow size, plus the border width when the border is on. Width 2
            // gives 7 and no border gives 5, taken from every side, so a 60-pixel-wide rect yields
            // 46 or 50.
            int pad = borderOn ? borderWidth + buttonShadowSize : buttonShadowSize;
            System.Drawing.Rectangle textRect = new System.Drawing.Rectangle(rect.X + pad, rect.Y + pad, rect.Width - pad * 2, rect.Height - pad * 2);
            if (buttonDown)
            {
                // The pressed offset moves the text toward the top-left by the shadow size.
                textRect.Offset(-buttonShadowSize, -buttonShadowSize);
            }
            return textRect;
        }
    }

    /// <summary>
    /// 功能按钮专用扩展动作信息
    /// </summary>
    public class OpeButtonExtAction : GraphExtAction
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        public String Text { get; set; } = "";
        /// <summary>
        /// 可用时文本颜色
        /// </summary>
        public PColor EnableTextClr { get; set; } = PColor.White;
        /// <summary>
        /// 不可用时颜色
        /// </summary>
        public PColor DisableTextClr { get; set; } = PColor.Gray;
        /// <summary>
        /// 可用填充颜色
        /// </summary>
        public PColor EnableFillClr { get; set; } = PColor.Gray;
        /// <summary>
        /// 不可用填充颜色
        /// </summary>
        public PColor DisableFillClr { get; set; } = PColor.Black;

        /// <summary>
        /// OpeButtonExtAction构造函数
        /// </summary>
        public OpeButtonExtAction() : base()
        {
            
        }

        /// <summary>
        /// 读入OpeButtonExtAction设置参数
        /// </summary>
        /// <param name="setting">对象设置段落</param>
        /// <param name="resMgr">资源管理器</param>
        /// <param name="eventMgr">事件管理器</param>
        public override void SetSetting(List<String> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // Reads the same text and colour keys as OpeButton, so one setting paragraph can
            // configure either. Shape, border, fill switch and command keys are not read here.
            base.SetSetting(setting, resMgr, eventMgr);
            Text = (String)ParamHelper.GetParamValue(setting, "Text", typeof(String));
            EnableTextClr = (PColor)ParamHelper.GetParamValue(setting, "EnableTextClr", typeof(PColor));  // 可用时颜色
            DisableTextClr = (PColor)ParamHelper.GetParamValue(setting, "DisableTextClr", typeof(PColor));  // 不可用时颜色
            EnableFillClr = (PColor)ParamHelper.GetParamValue(setting, "EnableFillClr", typeof(PColor));  // 可用Fill颜色
            DisableFillClr = (PColor)ParamHelper.GetParamValue(setting, "DisableFillClr", typeof(PColor));  // 不可用Fill颜色
        }
    }
}
