using System.Collections.Generic;
using System.Linq;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// One screen of parts (EditorBegin .. EditorEnd), switched by its DisplayNo.
    /// </summary>
    public class Board : GraphItem
    {
        private const string PART_BEGIN = "PartBegin\t";
        private const string PART_END = "PartEnd";

        /// <summary>Number that ChangeBoard shows the board by.</summary>
        public int DisplayNo { get; set; }

        /// <summary>
        /// Reads DisplayNo and makes a part of each PartBegin .. PartEnd block.
        /// </summary>
        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            if (ParamHelper.IsParamExist(setting, "DisplayNo"))
                DisplayNo = (int)ParamHelper.GetParamValue(setting, "DisplayNo", typeof(int));
            string name = null;
            List<string> partSetting = null;
            foreach (var line in setting)
            {
                if (line.StartsWith(PART_BEGIN))
                {
                    name = line.Substring(PART_BEGIN.Length);
                    partSetting = new List<string>();
                }
                else if (line == PART_END && name != null)
                {
                    var part = ParamHelper.CreatePart(name, partSetting);
                    if (part != null)
                    {
                        part.SetSetting(partSetting, resMgr, eventMgr);
                        AddGraph(part);
                    }
                    name = null;
                }
                else if (name != null)
                    partSetting.Add(line);
            }
        }

        /// <summary>
        /// Hands the provider to the board and its parts.
        /// </summary>
        public override void Setup(IDataProvider dataProvider, DisplaySetting displaySetting)
        {
            base.Setup(dataProvider, displaySetting);
            foreach (var part in children.OfType<GraphItem>())
                part.Setup(dataProvider, displaySetting);
        }

        /// <summary>
        /// Updates the parts' data.
        /// </summary>
        public override void UpdateData(bool flush = true)
        {
            foreach (var part in children.OfType<GraphItem>())
                part.UpdateData(flush);
        }
    }
}
