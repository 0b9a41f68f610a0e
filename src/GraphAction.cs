using System.Collections.Generic;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// A part's action (ActAttribute .. CondEnd): with Visible, the part shows only while its condition holds.
    /// </summary>
    public class GraphAction
    {
        private ActionTypes actionType;
        private readonly GraphCondition condition = new GraphCondition();

        /// <summary>
        /// Hands the provider to the condition.
        /// </summary>
        public void Setup(IDataProvider dataProvider, DisplaySetting displaySetting)
        {
            condition.Setup(dataProvider, displaySetting);
        }

        /// <summary>
        /// Reads ActAttribute and the condition; no lines: no action.
        /// </summary>
        public void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            actionType = ParamHelper.IsParamExist(setting, "ActAttribute")
                ? (ActionTypes)ParamHelper.GetParamValue(setting, "ActAttribute", typeof(ActionTypes))
                : ActionTypes.None;
            condition.SetSetting(setting, resMgr, eventMgr);
        }

        /// <summary>
        /// False only when a Visible action's condition does not hold.
        /// </summary>
        public bool CalcActionResult()
        {
            return actionType != ActionTypes.Visible || condition.IsMatched();
        }
    }
}
