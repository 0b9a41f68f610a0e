/*
 * Describes one numbered extension action, enabled by a flag and gated by a GraphCondition.
 * SetSetting reads the number and flag from setting lines and hands the condition its own block of
 * lines; Setup forwards the data provider and display setting to it. IsValid combines the flag
 * with the condition's match.
 */
using System;
using System.Collections.Generic;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    public class GraphExtAction : IGraph
    {
        public int ActionNo { get; set; }

        public bool ActionValid { get; set; }

        public GraphCondition Condition { get; set; } = new GraphCondition();

        public GraphExtAction()
        {
        }

        public void Setup(IDataProvider dataProvider, DisplaySetting displaySetting)
        {
            this.Condition.Setup(dataProvider, displaySetting);
        }

        public virtual void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            this.ActionNo = (int)ParamHelper.GetParamValue(setting, "ExtActNo", typeof(int));
            this.ActionValid = (bool)ParamHelper.GetParamValue(setting, "ExtActValid", typeof(bool));
            // condition
            var conditionParams = new List<string>();
            var beginWith = "CondBegin";
            var endWith = "CondEnd";
            var recordStart = false;
            // The begin-marker line only starts recording and is not kept. The first line ending
            // in the end marker is kept and stops the scan, even before any begin marker. For
            // example, CondBegin, a, b, CondEnd gives a, b, CondEnd.
            foreach (var param in setting)
            {
                if (param.StartsWith(beginWith))
                {
                    recordStart = true;
                }
                else if (param.EndsWith(endWith))
                {
                    conditionParams.Add(param);
                    break;
                }
                else if (recordStart)
                {
                    conditionParams.Add(param);
                }
            }
            this.Condition.SetSetting(conditionParams, resMgr, eventMgr);
        }

        public void UpdateData(bool flush = true)
        {
        }

        public bool IsValid()
        {
            // Short-circuits, so the condition is not checked for a disabled action.
            return this.ActionValid && this.Condition.IsMatched();
        }
    }
}
