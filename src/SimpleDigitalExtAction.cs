/*
 * Holds the font, border and back colors of a graph control, and fills them from a list of setting
 * strings after the base class has applied its own settings.
 */
using MelviRix.Platform;
using System.Collections.Generic;

namespace MelviRix.Graph.Control
{
    public class SimpleDigitalExtAction : GraphExtAction
    {


        #region Property

        /// <summary>
        /// All three colors start as black until SetSetting overwrites them.
        /// </summary>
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


            // 文字設定
            this.FontColor = (PColor)ParamHelper.GetParamValue(setting, "FontColor", typeof(PColor));
            // The setting keys differ from the property names: the border color comes from
            // LineColorDef and the back color from FillColor.
            this.BorderColor = (PColor)ParamHelper.GetParamValue(setting, "LineColorDef", typeof(PColor));
            this.BackColor = (PColor)ParamHelper.GetParamValue(setting, "FillColor", typeof(PColor));


        }
        #endregion

    }

}
