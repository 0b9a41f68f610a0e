/*
 * Draws a triangle graph item. SetSetting reads text, font, border, fill and transparency keys
 * from the setting list into properties, and DrawPrivate later turns those properties into a
 * three-point polygon plus a text label. When a TriangleExtAction is the valid action, its text,
 * font size and colours replace the item's own for that draw. Direction, alignment, border width,
 * border type and the fill and border switches always come from the item itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MelviRix.Platform.Drawer;
using MelviRix.Platform;
using FontStyle = MelviRix.Platform.FontStyle;

namespace MelviRix.Graph.Control
{
    public class Triangle : GraphItem
    {
        #region // ********** 三角形状（常用）の設定 **********
 
        /// <summary>【グラフ変数】文字表示の水平方向位置</summary>
        public Alignment HorizontalAlignment { get; set; }
        /// <summary>【グラフ変数】表示文字列</summary>
        public String Text { get; set; }         

        #endregion

        #region // ********** 三角形状（まれに使用）の設定 **********
        
        /// <summary>【グラフ変数】フォントタイプ名</summary>
        public String FontName { get; set; }    
        /// <summary>【グラフ変数】枠幅</summary>
        public int BorderWidth { get; set; }    
        /// <summary>【グラフ変数】枠有無</summary>
        public bool BorderOn { get; set; }   
        /// <summary>【グラフ変数】枠色</summary>
        public PColor BorderColor { get; set; }    
        /// <summary>【グラフ変数】枠タイプ</summary>
        public LineTypes BorderType { get; set; }    
        /// <summary>【グラフ変数】表示向き</summary>
        public DispDirect DispDirect { get; set; }    
        /// <summary>【グラフ変数】塗りつぶし状態</summary>
        public bool Fill { get; set; }    
        #endregion

        #region ***** コンストラクタ
        
        /// <summary>
        ///【コンストラクタ】Triangle初期化を行う。
        /// </summary>
        public Triangle()
            : base()
        {
            // 文字色
            ForeColor = PColor.Black;
            // These are the starting values before SetSetting runs, which overwrites Text,
            // FontName, ForeColor and BorderColor from the setting list.
            Text = "";
            FontName = "Arial";
            BorderColor = PColor.Black;
        }
        #endregion
        
        /// <summary>
        /// GDI用属性設定
        /// </summary>
        /// <param name="setting">設定値文字列配列</param>
        /// <param name="resMgr">リソース管理クラス</param>
        /// <param name="eventMgr">イベント管理クラス</param>
        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // The base class reads its keys first, so the triangle-specific assignments below run
            // after it.
            base.SetSetting(setting, resMgr, eventMgr);

            this.Text = (string)ParamHelper.GetParamValue(setting, "Text", typeof(String));
            this.FontName = (string)ParamHelper.GetParamValue(setting, "FontType", typeof(String));
            // The setting holds the size in pixels but the property keeps points; DrawPrivate
            // converts back to pixels only to centre the text vertically.
            this.FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(Int32)));
            this.ForeColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));
            this.HorizontalAlignment = (Alignment)ParamHelper.GetParamValue(setting, "Arrangement", typeof(Alignment));
            this.DispDirect = (DispDirect)ParamHelper.GetParamValue(setting, "DispDirect", typeof(DispDirect));
            this.BorderWidth = (int)ParamHelper.GetParamValue(setting, "LineWidth", typeof(Int32));
            // Border and fill are on only when their key equals SelectColor exactly; any other
            // value turns them off, though their colours are still read.
            this.BorderOn = (string)ParamHelper.GetParamValue(setting, "LineColor", typeof(String)) == "SelectColor";
            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            this.BorderType = (LineTypes)ParamHelper.GetParamValue(setting, "LineType", typeof(LineTypes));
            this.Fill = (string)ParamHelper.GetParamValue(setting, "Fill", typeof(String)) == "SelectColor";
            PColor fillcolor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));
            int tlevel = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(Int32));
            // Transparency is a percentage turned into alpha: TransLevel 0 gives 255, 100 gives 0,
            // and 40 gives 255 × 0.6 = 153.
            int alpha = (int)(255.0 * (1.0 - (tlevel / 100.0)));
            // The fill colour keeps its RGB and only its alpha is replaced, so BackColor carries
            // both colour and transparency.
            this.BackColor = new PColor(alpha, fillcolor.R, fillcolor.G, fillcolor.B);
        }

        /// <summary>
        /// GDI用占有領域描画
        /// </summary>
        /// <param name="dc">デバイスコンテキスト</param>
        public override void DrawPrivate(object dc)
        {
            System.Drawing.Rectangle location = new System.Drawing.Rectangle();
            if (IsVisible())
            {
                // The text rectangle comes from GetLocation, while the polygon is built from X, Y,
                // Width and Height.
                this.GetLocation(ref location);

                // 表示文字
                string text = this.Text;
                // フォントサイズ
                int fontSize = FontSize;
                // 文字色
                PColor foreColor = this.ForeColor;
                // 線色
                PColor bordercolor = this.BorderColor;
                // 塗り色
                PColor bgcolor = this.BackColor;

                // アクションを取得
                TriangleExtAction currentAction = this.GetValidAction() as TriangleExtAction;
                // アクションがあればアクション値で表示
                if (currentAction != null)
                {
                    // Fill and BorderOn still decide whether the action's fill and border colours
                    // are drawn at all.
                    text = currentAction.Text;
                    fontSize = currentAction.FontSize;
                    foreColor = currentAction.FontColor;
                    bordercolor = currentAction.BorderColor;
                    bgcolor = currentAction.BackColor;
                }
                Point p1 = new Point(0, 0);
                Point p2 = new Point(0, 0);
                Point p3 = new Point(0, 0);
                // p1 is the apex on the side the triangle points to, and p2 and p3 end the
                // opposite side. For Down with X=10, Y=20, Width=40, Height=30, this gives an apex
                // of (30, 49) and a base of (10, 20) to (50, 20).
                switch (this.DispDirect)
                {
                    case DispDirect.Down:
                        p1 = new Point(X + Width / 2, Y + Height - 1);
                        p2 = new Point(X , Y);
                        p3 = new Point(X + Width, Y);
                        break;
                    case DispDirect.Left:
                        p1 = new Point(X , Y + Height / 2);
                        p2 = new Point(X + Width - 1, Y);
                        p3 = new Point(X + Width - 1, Y + Height - 1);
                        break;

                    case DispDirect.Right:
                        p1 = new Point(X + Width, Y + Height / 2);
                        p2 = new Point(X , Y);
                        p3 = new Point(X, Y + Height - 1);
                        break;
                    // Up, or any other value, puts the apex at the top centre and the base on the
                    // bottom row, inset one pixel at each end.
                    default:
                        p1 = new Point(X + Width / 2, Y);
                        p2 = new Point(X + 1, Y + Height - 1);
                        p3 = new Point(X + Width - 1, Y + Height - 1);
                        break;
                }
                Point[] points = { p1, p2, p3 };
                // The fill is drawn before the border, so the outline lies on top.
                if (this.Fill)
                    DrawIF.FillPolygon(dc, bgcolor, points);
                if (this.BorderOn)
                    DrawIF.DrawPolygon(dc, bordercolor, points, this.BorderWidth, this.BorderType);

                // When the point size is zero or less, DrawSuitableText is used instead; it is
                // passed no size and the normal style.
                if (fontSize > 0)
                {
                    // ピクセル値に変換する
                    int newSize = ParamHelper.PointsToPixels(fontSize);
                    // This centres one line vertically: with Height 30 and a 16-pixel font, the
                    // top moves down by (30 − 16) / 2 = 7, and the height is kept.
                    System.Drawing.Rectangle drawLoc = new System.Drawing.Rectangle(location.X, location.Y + (location.Height - newSize) / 2, location.Width, location.Height);
                    // 文字列表示
                    DrawIF.DrawText(dc, drawLoc, fontSize, text, foreColor, this.HorizontalAlignment, null);
                }
                else
                {
                    // 文字列表示
                    DrawIF.DrawSuitableText(dc, location, text, foreColor, this.HorizontalAlignment, FontStyle.Normal, null);
                }
            }
        }
        
    }
}
