/*
 * Holds one action's override values for a triangle. SetSetting reads the same Text, FontSize,
 * FontColor, LineColorDef, FillColor and TransLevel keys that Triangle reads. Triangle.DrawPrivate
 * uses these five properties in place of its own when this action is the valid one.
 */
using System;
using System.Collections.Generic;
using MelviRix.Platform;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// Triangle専用アクションクラス
    /// </summary>
    public class TriangleExtAction : GraphExtAction
    {
        #region // ***** プロパティ定義 *****

        /// <summary>Text</summary>
        public String Text { get; set; }
        /// <summary>FontSize</summary>
        public int FontSize { get; set; }
        /// <summary>FontColor</summary>
        public PColor FontColor { get; set; }
        /// <summary>BorderColor</summary>
        public PColor BorderColor { get; set; }
        /// <summary>BackColor</summary>
        public PColor BackColor { get; set; }

        #endregion

        #region ***** コンストラクタ
        
        /// <summary>
        ///【コンストラクタ】
        /// TriangleExtActionの初期化を行います。
        /// </summary>
        public TriangleExtAction()
            : base()
        {
            // These defaults apply until SetSetting overwrites all five properties.
            Text = "";
            FontSize = 12;
            FontColor = PColor.Black;
            BorderColor = PColor.Black;
            BackColor = PColor.Black;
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
            base.SetSetting(setting, resMgr, eventMgr);
            this.Text = (string)ParamHelper.GetParamValue(setting, "Text", typeof(String));
            // The size is converted from the setting's pixels to points, matching
            // Triangle.FontSize, because DrawPrivate treats either value the same way.
            this.FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(Int32)));
            this.FontColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));
            // Only the colour is read here; whether a border is drawn stays with the Triangle's
            // BorderOn.
            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            PColor fillcolor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));
            int tlevel = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(Int32));
            // This uses the same alpha rule as Triangle: TransLevel 20 gives 255 × 0.8 = 204, so
            // the fill keeps its RGB at 80% opacity.
            int alpha = (int)(255.0 * (1.0 - (tlevel / 100.0)));
            this.BackColor = new PColor(alpha, fillcolor.R, fillcolor.G, fillcolor.B);
        }
    }
}
