using System.Collections.Generic;

namespace MelviRix.Data.Core
{
    /// <summary>
    /// Live data of the measuring unit; the host program implements it.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// The channel with the tag number, or null when there is none.
        /// </summary>
        IChannel GetChannel(int tag);

        /// <summary>
        /// Every channel.
        /// </summary>
        IEnumerable<IChannel> GetChannels();

        /// <summary>
        /// Whether the numbered system state is on.
        /// </summary>
        bool GetSystemState(int number);
    }

    /// <summary>
    /// One measured channel.
    /// </summary>
    public interface IChannel
    {
        /// <summary>Current value.</summary>
        double GetValue();

        /// <summary>Decimal places of the value.</summary>
        int GetDeciPos();

        /// <summary>Lower end of the scale.</summary>
        double GetScaleLower();

        /// <summary>Upper end of the scale.</summary>
        double GetScaleUpper();

        /// <summary>Engineering unit.</summary>
        string GetUnit();

        /// <summary>Active alarm levels, a mask of bits L1=1, L2=2, L3=4, L4=8.</summary>
        int GetAlarmLevels();

        /// <summary>Alarm group number of the channel.</summary>
        int GetAlarmGroup();
    }

    /// <summary>
    /// Access to the provider's channels.
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// The channel with the tag number, or null when there is none.
        /// </summary>
        public static IChannel GetChannel(IDataProvider provider, int tag)
        {
            return provider == null ? null : provider.GetChannel(tag);
        }

        /// <summary>
        /// The scale and unit of a channel; 0 to 100 without unit when there is none.
        /// </summary>
        public static void GetChannelInfo(IDataProvider provider, int tag, out double min, out double max, out string unit)
        {
            var channel = GetChannel(provider, tag);
            min = channel == null ? 0 : channel.GetScaleLower();
            max = channel == null ? 100 : channel.GetScaleUpper();
            unit = channel == null ? "" : channel.GetUnit();
        }
    }

    /// <summary>
    /// Display settings of the host program.
    /// </summary>
    public class DisplaySetting
    {
        /// <summary>Whether alarms are shown (the canvas redraws on its timer).</summary>
        public bool showAlarm;
    }

    /// <summary>
    /// Digit format of a meter's reading.
    /// </summary>
    public enum DigitFormat
    {
        /// <summary>No decimals.</summary>
        DigitNo,
        /// <summary>Fixed decimals.</summary>
        DigitFix
    }
}
