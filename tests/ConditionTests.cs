/*
 * Checks GraphCondition both alone and through parts drawn on a canvas. Settings lines describe a
 * value comparison, an alarm or a system-state condition, and a MemoryDataProvider supplies the
 * channel values, alarm levels, alarm groups and states the condition reads. Tests change those
 * values and then call UpdateData, OnTimer or IsMatched to observe the outcome. Ext action blocks
 * wrap a condition with override text and colours, and the pixel tests check that the override
 * applies only while the block is valid and its condition matches.
 */
using System.Linq;
using MelviRix.Data.Core;
using MelviRix.Graph.Core;
using MelviRix.Stubs;
using Xunit;
using static MelviRix.Graph.Control.Tests.DisplayFile;

namespace MelviRix.Graph.Control.Tests
{
    public class ConditionTests
    {
        /// <summary>
        /// Channel 1 compared with 50 by S, which CompValueComparesChannelWithThreshold shows
        /// matches only values above 50.
        /// </summary>
        static readonly string[] Above50 = { "CondBegin", "CondType\tCompValue", "CondTag\t1", "CondComp\tS", "CondValue\t50", "CondEnd" };

        // an ext action block with the keys given, holding while channel 1 is above 50
        static string[] ExtAction(string valid, params string[] keys)
        {
            // The block is laid out as header, caller's keys, the condition, then the end marker.
            return new[] { "ExtActBegin", "ExtActNo\t1", "ExtActValid\t" + valid }.Concat(keys).Concat(Above50).Concat(new[] { "ExtActEnd" }).ToArray();
        }

        [Fact]
        public void VisibleActionShowsPartWhileConditionHolds()
        {
            var provider = new MemoryDataProvider();
            // The channel starts at 40, below the threshold, so a visibility condition fails at
            // first.
            var channel = provider.AddChannel(1, 40, 0, 100, "V", 1);
            var canvas = Show(provider, Board(1, Part("Rectangle", new[] { "ActAttribute\tVisible" }.Concat(Above50).ToArray())));
            Assert.Equal(0xFFFFFFu, Pixel(canvas, 30, 20));
            channel.Value = 60;
            // UpdateData picks up the new value of 60 before the pixel is read, and the now
            // visible red rectangle appears.
            canvas.UpdateData();
            Assert.Equal(0xFF0000u, Pixel(canvas, 30, 20));
        }

        // border (or OpeButton's fill) at x, y: blue (own) or green (the ext action's)
        [Theory]
        [InlineData("Label", 10, 10, 0x0000FF, 0x00FF00)]
        [InlineData("Rectangle", 10, 10, 0x0000FF, 0x00FF00)]
        [InlineData("Ellipse", 30, 10, 0x0000FF, 0x00FF00)]
        [InlineData("Triangle", 30, 29, 0x0000FF, 0x00FF00)]
        [InlineData("OpeButton", 30, 20, 0x008000, 0x00FF00)]
        public void ExtActionAppliesWhileValidAndConditionHolds(string type, int x, int y, uint own, uint ext)
        {
            var provider = new MemoryDataProvider();
            var channel = provider.AddChannel(1, 40, 0, 100, "V", 1);
            // The override uses a green line colour and a green enabled fill colour, so every row
            // expects green where its own colour was blue or, for OpeButton, the 008000 face.
            string[] extAction(string valid) => ExtAction(valid, "Text\t", "FontSize\t0",
                "FontColor\t0\t0\t0", "LineColorDef\t0\t255\t0", "FillColor\t255\t0\t0", "TransLevel\t0", "EnableTextClr\t0\t0\t0",
                "DisableTextClr\t0\t0\t0", "EnableFillClr\t0\t255\t0", "DisableFillClr\t0\t0\t0");
            // The second part is a copy moved to x 110 with its ext action marked Off, so 100
            // pixels to the right it must keep its own colour even while the condition holds.
            var canvas = Show(provider,
                Board(1, Part(type, extAction("On")), Part(type, new[] { "X\t110" }.Concat(extAction("Off")).ToArray())));
            Assert.Equal(own, Pixel(canvas, x, y));
            channel.Value = 60;
            canvas.UpdateData();
            Assert.Equal(ext, Pixel(canvas, x, y));
            Assert.Equal(own, Pixel(canvas, x + 100, y));
        }

        // the ext action's FontSize is in pixels, as the part's own
        [Theory]
        [InlineData("Label")]
        [InlineData("Rectangle")]
        [InlineData("Ellipse")]
        [InlineData("Triangle")]
        public void ExtActionTextIsSizedAsThePartsOwn(string type)
        {
            var provider = new MemoryDataProvider();
            provider.AddChannel(1, 60, 0, 100, "V", 1);
            // The channel is already at 60, so the ext action is in force on the second canvas;
            // every pixel of the 60 by 60 area must match the plain part.
            var own = Show(provider, Board(1, Part(type, "Text\tW", "FontSize\t24", "Height\t40")));
            var ext = Show(provider, Board(1, Part(type, new[] { "Height\t40" }.Concat(ExtAction("On", "Text\tW", "FontSize\t24",
                "FontColor\t0\t0\t0", "LineColorDef\t0\t0\t255", "FillColor\t255\t0\t0", "TransLevel\t0")).ToArray())));
            for (int y = 0; y < 60; y++)
                for (int x = 0; x < 60; x++)
                    Assert.True(Pixel(own, x, y) == Pixel(ext, x, y), x + "," + y);
        }

        [Fact]
        public void ExtActionOfPartWithoutExtActionClassIsSkipped()
        {
            var provider = new MemoryDataProvider();
            provider.AddChannel(1, 60, 0, 100, "V", 1);
            // The ext action on a Digital part must not stop it from drawing: some pixel on row 20
            // across the part's width has to be non-white.
            var canvas = Show(provider, Board(1, Part("Digital", ExtAction("On"))));
            Assert.Contains(Enumerable.Range(10, 40), x => Pixel(canvas, x, 20) != 0xFFFFFFu);
        }

        [Fact]
        public void TimerRedrawsOnEverySecondTickWhileAlarmsShown()
        {
            var provider = new MemoryDataProvider();
            var channel = provider.AddChannel(1, 40, 0, 100, "V", 1);
            var canvas = Show(provider, Board(1, Part("Rectangle", new[] { "ActAttribute\tVisible" }.Concat(Above50).ToArray())));
            // With alarms not shown, a GraphUpdate tick leaves the part hidden even though the
            // channel now matches.
            canvas.Setup(provider, new DisplaySetting { showAlarm = false });
            channel.Value = 60;
            canvas.OnTimer(TimerType.GraphUpdate);
            Assert.Equal(0xFFFFFFu, Pixel(canvas, 30, 20));
            canvas.Setup(provider, new DisplaySetting { showAlarm = true });
            // With alarms shown, a tick at flashCounter 1 still leaves the canvas as it was; at
            // flashCounter 2 it redraws and the matched part appears red.
            canvas.flashCounter = 1;
            canvas.OnTimer(TimerType.GraphUpdate);
            Assert.Equal(0xFFFFFFu, Pixel(canvas, 30, 20));
            canvas.flashCounter = 2;
            canvas.OnTimer(TimerType.GraphUpdate);
            Assert.Equal(0xFF0000u, Pixel(canvas, 30, 20));
        }

        /// <summary>
        /// Builds a condition from bare key lines without CondBegin and CondEnd, passing null for
        /// the other two SetSetting arguments.
        /// </summary>
        static GraphCondition Condition(IDataProvider provider, params string[] lines)
        {
            var condition = new GraphCondition();
            condition.SetSetting(lines.ToList(), null, null);
            condition.Setup(provider, new DisplaySetting());
            return condition;
        }

        // matched for the values 49, 50 and 51 against 50 (LS: below 50 or above 50.5)
        [Theory]
        [InlineData("L", "TFF")]
        [InlineData("LE", "TTF")]
        [InlineData("E", "FTF")]
        [InlineData("SE", "FTT")]
        [InlineData("S", "FFT")]
        [InlineData("LS", "TFT")]
        public void CompValueComparesChannelWithThreshold(string comp, string expected)
        {
            var provider = new MemoryDataProvider();
            var channel = provider.AddChannel(1, 0, 0, 100, "V", 1);
            // CondUpper is given to every row; by the comment above only LS uses it, matching 49
            // and 51 but not 50.
            var condition = Condition(provider, "CondType\tCompValue", "CondTag\t1", "CondComp\t" + comp, "CondValue\t50", "CondUpper\t50.5");
            // Select is lazy, so ToArray sets each value right before its IsMatched call, in order
            // 49, 50, 51.
            var matched = new[] { 49.0, 50, 51 }.Select(v => { channel.Value = v; return condition.IsMatched() ? 'T' : 'F'; });
            Assert.Equal(expected, new string(matched.ToArray()));
        }

        [Fact]
        public void CompValueOnMissingChannelAndNoConditionNeverHold()
        {
            var provider = new MemoryDataProvider();
            // Tag 9 has no channel, and a condition with no lines at all also never matches.
            Assert.False(Condition(provider, "CondType\tCompValue", "CondTag\t9", "CondComp\tSE", "CondValue\t0").IsMatched());
            Assert.False(Condition(provider).IsMatched());
        }

        // channel 1 (group 1) has no alarm; channel 2 (group 2) has an L2 alarm
        [Theory]
        [InlineData("Tag", "CondTag\t2", "L2", true)]
        [InlineData("Tag", "CondTag\t2", "L1, L3", false)]
        [InlineData("Tag", "CondTag\t1", "All", false)]
        [InlineData("Group", "CondGroup\t2", "3", true)]
        [InlineData("Group", "CondGroup\t1", "All", false)]
        [InlineData("All", "", "All", true)]
        [InlineData("All", "", "L4", false)]
        public void AlarmHoldsWhileTargetHasAlarmOfMaskedLevel(string target, string targetKey, string mask, bool expected)
        {
            var provider = new MemoryDataProvider();
            provider.AddChannel(1, 0, 0, 100, "V", 1).AlarmGroup = 1;
            var alarmed = provider.AddChannel(2, 0, 0, 100, "V", 1);
            alarmed.AlarmGroup = 2;
            alarmed.AlarmLevels = (int)CondAlarmLevel.L2;
            // "L1, L3" leaves out L2 and fails on channel 2, while the group mask "3" is expected
            // to catch channel 2's L2 alarm.
            var condition = Condition(provider, "CondType\tAlarm", "CondAlarmLevel\t" + mask, "CondAlarmTarget\t" + target, targetKey);
            Assert.Equal(expected, condition.IsMatched());
            // Once the alarm is cleared, every case must stop matching.
            alarmed.AlarmLevels = 0;
            Assert.False(condition.IsMatched());
        }

        [Fact]
        public void SystemHoldsWhileStateIsOn()
        {
            var provider = new MemoryDataProvider();
            // The condition reads the provider's state 3 on each IsMatched call, following it on
            // and off without another Setup.
            var condition = Condition(provider, "CondType\tSystem", "CondSystemNo\t3");
            Assert.False(condition.IsMatched());
            provider.SetSystemState(3, true);
            Assert.True(condition.IsMatched());
            provider.SetSystemState(3, false);
            Assert.False(condition.IsMatched());
        }
    }
}
