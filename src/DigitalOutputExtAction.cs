/*
 * Holds the text and fill colours for the enabled and disabled states of a digital output action.
 * SetSetting fills them from the setting list after the base settings are applied.
 */
using System.Collections.Generic;
using MelviRix.Platform;
using MelviRix.Graph.Core;


namespace MelviRix.Graph.Control
{
    public class DigitalOutputExtAction : GraphExtAction
    {
        public PColor EnableTextClr { get; set; } = PColor.White;
        public PColor DisableTextClr { get; set; } = PColor.Gray;
        public PColor EnableFillClr { get; set; } = PColor.Gray;
        public PColor DisableFillClr { get; set; } = PColor.Black;

        public DigitalOutputExtAction()
        {
            
        }

        /// <summary>
        /// The property defaults hold only until this runs, because each colour is overwritten with
        /// whatever ParamHelper returns for its key.
        /// </summary>
        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            base.SetSetting(setting, resMgr, eventMgr);

             EnableTextClr = (PColor)ParamHelper.GetParamValue(setting, "EnableTextClr", typeof(PColor));
             DisableTextClr = (PColor)ParamHelper.GetParamValue(setting, "DisableTextClr", typeof(PColor));
             EnableFillClr = (PColor)ParamHelper.GetParamValue(setting, "EnableFillClr", typeof(PColor));
             DisableFillClr = (PColor)ParamHelper.GetParamValue(setting, "DisableFillClr", typeof(PColor));
        }
    }
}
