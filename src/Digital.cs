/*
 * Shows one data channel's value as a digital readout by configuring a DigitalMeterSetEx that this
 * item owns. SetSetting reads the tag, number format, colour, display mode, decimal places and
 * scale bounds from the setting list, then passes the colour and format to the meter.
 * ArrangePrivate sizes the meter to the item and binds the channel for Tag. Each visible Draw
 * rebinds that channel and sets the decimal places and min/max, either from the user settings or
 * from the channel's own info, before calling the base Draw.
 */
using System.Collections.Generic;
using MelviRix.Data;
using MelviRix.Graph.Core;
using MelviRix.Graph.Monitor;
using MelviRix.Platform;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    public class Digital : GraphItem
    {
        /// <summary>
        /// Created once in the constructor and only reconfigured afterwards, so every setting made
        /// on it carries over from one call to the next.
        /// </summary>
        DigitalMeterSetEx meter;

        /// <summary>
        /// Channel number passed to DataAccess.GetChannel.
        /// </summary>
        public int Tag { get; set; } = 1;
        public DigitFormat Format { get;set; }
        public PColor TagColor { get; set; } = PColor.Red;
        public ValueDispFormats ValDispFmt { get; set; }

        public int DecimalPos { get; set; } = 4;
        public double ScaleUpper { get; set; } = 100;
        public double ScaleLower { get; set; }

        public Digital()
        {
            meter = new DigitalMeterSetEx(this,0, 0, 0, 0, null);
        }

        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            base.SetSetting(setting, resMgr, eventMgr);

            Tag = (int)ParamHelper.GetParamValue(setting, "Tag", typeof(int));

            // Only the exact string "F" selects Float; any other value, including "f" or a missing
            // entry, gives Integer.
            Format = ((string)ParamHelper.GetParamValue(setting, "Format", typeof(string)) == "F") ? DigitFormat.Float : DigitFormat.Integer;

            TagColor = (PColor)ParamHelper.GetParamValue(setting, "TagColor", typeof(PColor));

            ValDispFmt = (ValueDispFormats)ParamHelper.GetParamValue(setting, "ValDispFmt", typeof(ValueDispFormats));
            DecimalPos = (int)ParamHelper.GetParamValue(setting, "DecimalPlace", typeof(int));
            ScaleUpper = (double)ParamHelper.GetParamValue(setting, "ScaleUpper", typeof(double));
            ScaleLower = (double)ParamHelper.GetParamValue(setting, "ScaleLower", typeof(double));

            meter.SetTitelWaveColor(TagColor);
            meter.SetDigitalFormat(Format);
        }

        public override void ArrangePrivate()
        {
            base.ArrangePrivate();

            meter.X = 0;
            meter.Y = 0;

            // The meter sits at 0,0 and takes the item's full width and height.
            meter.Width = Width;
            meter.Height = Height;

            // If no channel exists for Tag, the meter keeps whatever channel it had before.
            var channel = DataAccess.GetChannel(dataProvider, Tag);
            if (channel != null)
            {
                meter.SetChannel(channel);
            }
        }

        public override void Draw(object dc)
        {
            if (IsVisible())
            {
                // Looked up again on each visible draw, so a channel missing at arrange time is
                // still bound once it appears.
                var channel = DataAccess.GetChannel(dataProvider, Tag);
                if (channel != null)
                {
                    meter.SetChannel(channel);

                    // User mode uses the DecimalPlace, ScaleLower and ScaleUpper settings. Any
                    // other mode takes the decimal places from the channel and the bounds from
                    // GetChannelInfo.
                    if (ValDispFmt == ValueDispFormats.User)
                    {
                        meter.SetDigitalDeciPos(DecimalPos); //小数位数
                        meter.SetDigitalMinMax(ScaleLower, ScaleUpper);
                    }
                    else
                    {
                        string engUnit = "";
                        // These starting values are always replaced, because GetChannelInfo must
                        // assign its out arguments.
                        double sl = 0, su = 100;

                        DataAccess.GetChannelInfo(dataProvider, Tag, out sl, out su, out engUnit);
                        meter.SetDigitalDeciPos(channel.GetDeciPos()); //小数位数
                        meter.SetDigitalMinMax(sl, su);
                    }
                }
                // Runs even when no channel is found, with the meter keeping its earlier channel
                // and range.
                base.Draw(dc);
            }
        }
    }
}
