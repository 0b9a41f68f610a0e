/*
 * Shows one data channel on an analog meter owned by this graph item. SetSetting reads the tag
 * number, color, digit format, decimal places and scale from the settings list, and passes the
 * color and digit format to the meter. ArrangePrivate makes the meter fill the item and binds the
 * channel for Tag. Each Draw binds the channel again and takes decimal places and range from the
 * user settings or from the channel, then calls the base draw.
 */
using MelviRix.Data.Core;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using System.Collections.Generic;

namespace MelviRix.Graph.Control
{
    public class Analog : GraphItem
    {
        /// <summary>
        /// Created in the constructor with zero position and size; ArrangePrivate sizes it later.
        /// </summary>
        private AnalogMeterSetEx meter;

        public int Tag { get; set; } = 1;
        public PColor TagColor { get; set; } = PColor.Red;

        public Data.Core.DigitFormat Format { get; set; }
        public int DecimalPos { get; set; } = 4;
        public double ScaleUpper { get; set; } = 100;
        public double ScaleLower { get; set; } = 0;
        public ValueDispFormats ValDispFmt { get; set; }

        public Analog()
        {
            meter = new AnalogMeterSetEx(this, 0, 0, 0, 0, null);
        }

        /// <summary>
        /// 계기 설정
        /// </summary>
        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            base.SetSetting(setting, resMgr, eventMgr);

            Tag = (int)ParamHelper.GetParamValue(setting, "Tag", typeof(int));
            // Only the string "F" selects fixed digits; any other string, or null, gives DigitNo.
            Format = (string)ParamHelper.GetParamValue(setting, "Format", typeof(string)) == "F" ? Data.Core.DigitFormat.DigitFix : Data.Core.DigitFormat.DigitNo;
            TagColor = (PColor)ParamHelper.GetParamValue(setting, "TagColor", typeof(PColor));
            ValDispFmt = (ValueDispFormats)ParamHelper.GetParamValue(setting, "ValDispFmt", typeof(ValueDispFormats));

            DecimalPos = (int)ParamHelper.GetParamValue(setting, "DecimalPlace", typeof(int));
            ScaleUpper = (double)ParamHelper.GetParamValue(setting, "ScaleUpper", typeof(double));
            ScaleLower = (double)ParamHelper.GetParamValue(setting, "ScaleLower", typeof(double));

            // Only color and digit format go to the meter here; decimal places and scale are
            // applied on each Draw.
            meter.SetTitelWaveColor(TagColor);
            meter.SetDigitalFormat(Format);
        }

        /// <summary>
        /// 내부적 정렬
        /// </summary>
        public override void ArrangePrivate()
        {
            base.ArrangePrivate();

            // The meter sits at the origin and takes this item's size, so it fills the item.
            meter.X = 0;
            meter.Y = 0;
            meter.Width = Width;
            meter.Height = Height;

            IChannel chn = DataAccess.GetChannel(dataProvider, Tag);
            // If no channel matches Tag, the meter keeps the channel it already had.
            if (chn != null)
            {
                meter.SetChannel(chn);
            }
        }

        /// <summary>
        /// 그림
        /// </summary>
        public override void Draw(object dc)
        {
            if (!IsVisible())
            {
                return;
            }

            IChannel chn = DataAccess.GetChannel(dataProvider, Tag);
            if (chn != null)
            {
                meter.SetChannel(chn);
                // User mode uses the configured values, for example 2 decimal places over
                // ScaleLower 0 to ScaleUpper 100.
                if (ValDispFmt == ValueDispFormats.User)
                {
                    meter.SetDeciPos(DecimalPos);
                    meter.SetMinMax(ScaleLower, ScaleUpper);
                }
                else
                {
                    string unit = "";
                    double mnv = 0;
                    double mxv = 100;
                    // The starting values 0 and 100 are overwritten by the out parameters with the
                    // channel's own range and unit.
                    DataAccess.GetChannelInfo(dataProvider, Tag, out mnv, out mxv, out unit);

                    meter.SetDeciPos(chn.GetDeciPos());
                    meter.SetMinMax(mnv, mxv);
                }
            }

            // Runs even when no channel was found, so the meter keeps its earlier settings.
            base.Draw(dc);
        }
    }
}
