// Stand-in for the measuring unit: an in-memory IDataProvider whose channels, alarms and system
// states are set by code. The real provider is the host program's; the library has none.
using System.Collections.Generic;
using MelviRix.Data.Core;

namespace MelviRix.Stubs
{
    /// <summary>
    /// Channels by tag number, alarm levels and system states held in memory.
    /// </summary>
    public class MemoryDataProvider : IDataProvider
    {
        private readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        private readonly HashSet<int> systemStates = new HashSet<int>();

        /// <summary>
        /// Adds (or replaces) the channel with the tag number.
        /// </summary>
        public Channel AddChannel(int tag, double value, double scaleLower, double scaleUpper, string unit, int deciPos)
        {
            var channel = new Channel { Value = value, ScaleLower = scaleLower, ScaleUpper = scaleUpper, Unit = unit, DeciPos = deciPos };
            channels[tag] = channel;
            return channel;
        }

        /// <summary>
        /// Turns the numbered system state on or off.
        /// </summary>
        public void SetSystemState(int number, bool on)
        {
            if (on)
                systemStates.Add(number);
            else
                systemStates.Remove(number);
        }

        /// <summary>The channel with the tag number, or null.</summary>
        public IChannel GetChannel(int tag)
        {
            Channel channel;
            return channels.TryGetValue(tag, out channel) ? channel : null;
        }

        /// <summary>Every channel.</summary>
        public IEnumerable<IChannel> GetChannels()
        {
            return channels.Values;
        }

        /// <summary>Whether the numbered system state is on.</summary>
        public bool GetSystemState(int number)
        {
            return systemStates.Contains(number);
        }

        /// <summary>
        /// A channel whose values are set by code.
        /// </summary>
        public class Channel : IChannel
        {
            /// <summary>Current value.</summary>
            public double Value { get; set; }
            /// <summary>Lower end of the scale.</summary>
            public double ScaleLower { get; set; }
            /// <summary>Upper end of the scale.</summary>
            public double ScaleUpper { get; set; }
            /// <summary>Engineering unit.</summary>
            public string Unit { get; set; }
            /// <summary>Decimal places.</summary>
            public int DeciPos { get; set; }
            /// <summary>Active alarm levels (L1=1, L2=2, L3=4, L4=8).</summary>
            public int AlarmLevels { get; set; }
            /// <summary>Alarm group number.</summary>
            public int AlarmGroup { get; set; }

            /// <inheritdoc/>
            public double GetValue() { return Value; }
            /// <inheritdoc/>
            public int GetDeciPos() { return DeciPos; }
            /// <inheritdoc/>
            public double GetScaleLower() { return ScaleLower; }
            /// <inheritdoc/>
            public double GetScaleUpper() { return ScaleUpper; }
            /// <inheritdoc/>
            public string GetUnit() { return Unit; }
            /// <inheritdoc/>
            public int GetAlarmLevels() { return AlarmLevels; }
            /// <inheritdoc/>
            public int GetAlarmGroup() { return AlarmGroup; }
        }
    }
}
