/*
 * Decides whether a display condition holds against the provider's live data. SetSetting parses
 * the lines once and keeps only the keys its CondType needs, while Setup stores the provider that
 * IsMatched reads on every call. Without CondType, or before Setup, the condition never holds. A
 * CompValue condition compares one channel's value and an Alarm condition tests alarm bits across
 * channels. Every other type reads a numbered system state.
 */
using System.Collections.Generic;
using System.Linq;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// A condition (CondBegin .. CondEnd) on a channel's value, the alarms or a system state.
    /// </summary>
    public class GraphCondition
    {
        private IDataProvider dataProvider;
        private bool hasCondition;
        private CondTypeEnum condType;
        private int tag;
        private CondCompTypes compType;
        private double value;
        private double upperValue;
        private CondAlarmLevel alarmLevel;
        private CondAlarmTarget alarmTarget;
        private int group;
        private int systemNo;

        /// <summary>
        /// Takes the provider the states are read from.
        /// </summary>
        public void Setup(IDataProvider dataProvider, DisplaySetting displaySetting)
        {
            this.dataProvider = dataProvider;
        }

        /// <summary>
        /// Reads CondType and the keys of that type; without CondType the condition never holds.
        /// </summary>
        public void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // When CondType is absent, fields from an earlier call keep their values, but
            // IsMatched ignores them.
            hasCondition = ParamHelper.IsParamExist(setting, "CondType");
            if (!hasCondition)
                return;
            condType = (CondTypeEnum)ParamHelper.GetParamValue(setting, "CondType", typeof(CondTypeEnum));
            switch (condType)
            {
                case CondTypeEnum.CompValue:
                    tag = (int)ParamHelper.GetParamValue(setting, "CondTag", typeof(int));
                    compType = (CondCompTypes)ParamHelper.GetParamValue(setting, "CondComp", typeof(CondCompTypes));
                    value = (double)ParamHelper.GetParamValue(setting, "CondValue", typeof(double));
                    // CondUpper is read only for LS, which Compare handles in its default branch
                    // as lying outside the band from CondValue to CondUpper.
                    if (compType == CondCompTypes.LS)
                        upperValue = (double)ParamHelper.GetParamValue(setting, "CondUpper", typeof(double));
                    break;
                case CondTypeEnum.Alarm:
                    alarmLevel = (CondAlarmLevel)ParamHelper.GetParamValue(setting, "CondAlarmLevel", typeof(CondAlarmLevel));
                    alarmTarget = (CondAlarmTarget)ParamHelper.GetParamValue(setting, "CondAlarmTarget", typeof(CondAlarmTarget));
                    // A target other than Tag or Group reads no further key and tests every
                    // channel.
                    if (alarmTarget == CondAlarmTarget.Tag)
                        tag = (int)ParamHelper.GetParamValue(setting, "CondTag", typeof(int));
                    else if (alarmTarget == CondAlarmTarget.Group)
                        group = (int)ParamHelper.GetParamValue(setting, "CondGroup", typeof(int));
                    break;
                // Any type other than CompValue and Alarm is treated as a system-state condition.
                default:
                    systemNo = (int)ParamHelper.GetParamValue(setting, "CondSystemNo", typeof(int));
                    break;
            }
        }

        /// <summary>
        /// Whether the condition holds now.
        /// </summary>
        public bool IsMatched()
        {
            if (!hasCondition || dataProvider == null)
                return false;
            switch (condType)
            {
                case CondTypeEnum.CompValue:
                    var channel = DataAccess.GetChannel(dataProvider, tag);
                    // A tag with no channel makes the condition false, whatever the comparison.
                    return channel != null && Compare(channel.GetValue());
                case CondTypeEnum.Alarm:
                    IEnumerable<IChannel> channels = dataProvider.GetChannels();
                    // For Tag, a missing channel leaves an empty sequence, so Any returns false.
                    if (alarmTarget == CondAlarmTarget.Tag)
                        channels = new[] { DataAccess.GetChannel(dataProvider, tag) }.Where(c => c != null);
                    else if (alarmTarget == CondAlarmTarget.Group)
                        channels = channels.Where(c => c.GetAlarmGroup() == group);
                    // The level is used as a bit mask: a channel with levels 5 (L1 and L3) matches
                    // a level of value 4, because 5 & 4 = 4.
                    return channels.Any(c => (c.GetAlarmLevels() & (int)alarmLevel) != 0);
                default:
                    return dataProvider.GetSystemState(systemNo);
            }
        }

        private bool Compare(double current)
        {
            switch (compType)
            {
                case CondCompTypes.L:
                    return current < value;
                case CondCompTypes.LE:
                    return current <= value;
                case CondCompTypes.E:
                    return current == value;
                case CondCompTypes.SE:
                    return current >= value;
                case CondCompTypes.S:
                    return current > value;
                default:
                    // With CondValue 10 and CondUpper 20, a value of 5 or 25 matches and 15 does
                    // not; 10 and 20 themselves do not match.
                    return current < value || current > upperValue;
            }
        }
    }
}
