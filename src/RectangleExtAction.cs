/*
 * Holds alternate text, font size and colors for a rectangle, read from the same setting keys
 * Rectangle uses. Rectangle.DrawPrivate draws with these values instead of its own while
 * GetValidAction returns this action.
 */
using MelviRix.Platform;
using System.Collections.Generic;

namespace MelviRix.Graph.Control
{
    public class RectangleExtAction : GraphExtAction
    {


        #region Property

        public string Text { get; set; } = "";
        public int FontSize { get; set; } = 12;
        public PColor FontColor { get; set; } = PColor.Black;
        public PColor BorderColor { get; set; } = PColor.Black;
        public PColor BackColor { get; set; } = PColor.Black;
        #endregion

        #region Method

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
            // As in Rectangle, the setting is in pixels and is stored as points, so the default of
            // 12 holds only until SetSetting runs.
            this.FontSize = ParamHelper.PixelsToPoints((int)ParamHelper.GetParamValue(setting, "FontSize", typeof(int)));
            this.FontColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));
            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));

            // 背景
            PColor backColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));
            int transLev = (int)ParamHelper.GetParamValue(setting, "TransLevel", typeof(int));
            // Alpha comes from the transparency percentage, as in Rectangle: a TransLevel of 25
            // gives 191.
            this.BackColor = new PColor((int)(255.0 * (1.0 - transLev / 100.0)), backColor.R, backColor.G, backColor.B);


        }
        #endregion

    }

}
