/*
 * Defines an abstract base for view parts that configure themselves from tab-separated setting
 * lines, plus a helper class for looking up and parsing those lines. SetSetting reads ID,
 * visibility and bounds, then cuts one action block and any number of ext-action blocks out of the
 * same lines. The action block goes to Action; each ext-action block goes to an ext-action
 * subclass found by name. Setup passes the data provider and display setting to Action and to
 * whatever ext actions are in the list at that moment, so ext actions rebuilt by a later
 * SetSetting are not set up. Static helpers draw a border and lay out a bitmap inside a rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using MelviRix.Data.Core;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// Represent "a part of a view".
    /// </summary>
    public abstract class GraphItem : GraphObj, IGraph
    {
        public int ID { get; set; }
        public GraphAction Action { get; set; } = new GraphAction();
        public List<GraphExtAction> ExtActions = new List<GraphExtAction>();

        protected IDataProvider dataProvider;
        protected DisplaySetting dispSetting;

        /// <summary>
        /// Bounds start as zero and are normally filled in later by SetSetting.
        /// </summary>
        public GraphItem() : base(null, 0, 0, 0, 0) { }

        public virtual void Setup(IDataProvider dataProvider, DisplaySetting displaySetting)
        {
            this.dataProvider = dataProvider;
            this.dispSetting = displaySetting;
            Action.Setup(dataProvider, displaySetting);
            ExtActions.ForEach(a => a.Setup(dataProvider, displaySetting));
        }

        /// <summary>
        /// Initialize itself with setting lines.
        /// </summary>
        public virtual void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            // Each key is optional and a missing key keeps the current value; if a present value
            // fails to parse, GetParamValue returns null and the unboxing cast throws.
            if (ParamHelper.IsParamExist(setting, "ID"))
                ID = (int)ParamHelper.GetParamValue(setting, "ID", typeof(int));

            if (ParamHelper.IsParamExist(setting, "Visible"))
                Visible = (bool)ParamHelper.GetParamValue(setting, "Visible", typeof(bool));

            if (ParamHelper.IsParamExist(setting, "X"))
                X = (int)ParamHelper.GetParamValue(setting, "X", typeof(int));

            if (ParamHelper.IsParamExist(setting, "Y"))
                Y = (int)ParamHelper.GetParamValue(setting, "Y", typeof(int));

            if (ParamHelper.IsParamExist(setting, "Width"))
                Width = (int)ParamHelper.GetParamValue(setting, "Width", typeof(int));

            if (ParamHelper.IsParamExist(setting, "Height"))
                Height = (int)ParamHelper.GetParamValue(setting, "Height", typeof(int));

            #region action setting
            // The action block runs from the first line starting with ActAttribute through the
            // first line starting with CondEnd, both included; a CondEnd line met before any
            // ActAttribute line still becomes the whole block.
            var actSetting = new List<string>();
            const string START_STR_ACT_ATR = "ActAttribute";
            const string END_STR_ACT_ATR = "CondEnd";
            bool start = false;

            foreach (var item in setting)
            {
                if (item.StartsWith(START_STR_ACT_ATR))
                {
                    start = true;
                    actSetting.Add(item);
                }
                else if (item.StartsWith(END_STR_ACT_ATR))
                {
                    actSetting.Add(item);
                    break;
                }
                else if (start)
                    actSetting.Add(item);
            }
            Action.SetSetting(actSetting, resMgr, eventMgr);
            #endregion

            #region ext action setting
            // Each ext-action block excludes its ExtActBegin line but includes its ExtActEnd line.
            // start is never reset, so after the first begin marker every non-marker line is
            // collected into the current block until the next end marker.
            ExtActions.Clear();
            actSetting.Clear();
            const string START_STR_EXT_ACT = "ExtActBegin";
            const string END_STR_EXT_ACT = "ExtActEnd";
            start = false;

            foreach (var item in setting)
            {
                if (item.StartsWith(START_STR_EXT_ACT))
                    start = true;
                else if (item.StartsWith(END_STR_EXT_ACT))
                {
                    actSetting.Add(item);
                    // A null result, when no matching ext-action type exists, is simply not added.
                    var dispAct = CreateExtAction(actSetting, resMgr, eventMgr);
                    if (dispAct != null)
                        ExtActions.Add(dispAct);
                    actSetting.Clear();
                }
                else if (start)
                    actSetting.Add(item);
            }

            #endregion
        }

        public virtual void UpdateData(bool flush = true)
        {
        }

        #region Protected Methods
        /// <summary>
        /// The type name is the runtime type's full name plus "ExtAction", so
        /// MelviRix.Graph.Control.Line resolves to MelviRix.Graph.Control.LineExtAction. Any
        /// exception is swallowed; if the instance's own SetSetting throws, the partly set up
        /// instance is still returned.
        /// </summary>
        protected GraphExtAction CreateExtAction(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            GraphExtAction action = null;
            try
            {
                var type = Type.GetType(GetType().FullName + "ExtAction");
                if (type != null)
                {
                    action = (GraphExtAction)Activator.CreateInstance(type);
                    if (action != null)
                        action.SetSetting(setting, resMgr, eventMgr);
                }
            }
            catch { }
            return action;
        }
        /// <summary>
        /// Visibility comes from the action's condition result, not from the Visible property.
        /// </summary>
        protected bool IsVisible()
        {
            return Action.CalcActionResult();
        }

        /// <summary>
        /// Returns the first valid ext action in list order, or null when the list is empty or none
        /// is valid.
        /// </summary>
        protected GraphExtAction GetValidAction()
        {
            GraphExtAction result = null;
            for (int i = 0; result == null && i < ExtActions.Count; i++)
            {
                if (ExtActions[i].IsValid())
                    result = ExtActions[i];
            }

            return result;
        }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Fill is drawn before the outline so the outline stays on top; lineSize only switches the
        /// outline on, and it is always drawn 1 pixel wide.
        /// </summary>
        public static void DrawBorder(object dc, System.Drawing.Rectangle rect, PColor lineColor, int lineSize, PColor fillColor, bool fill, LineTypes lineType = LineTypes.Solid)
        {
            if (fill)
                DrawIF.FillRectangle(dc, fillColor, rect);

            if (lineSize > 0)
            {
                // Shrinks by one so the outline stays inside the rectangle: rect (10,10,100,50)
                // gives an outline of (10,10,99,49).
                var r2 = new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                DrawIF.DrawRectangle(dc, lineColor, r2, 1, lineType);
            }
        }

        public static void DrawImage(object dc, System.Drawing.Rectangle rect, PBitmap bitmap, ImageConfigs config)
        {
            var imageWidth = bitmap.BitmapSize.Width;
            var imageHeight = bitmap.BitmapSize.Height;
            var sourceRect = new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight);
            switch (config)
            {
                case ImageConfigs.LeftTop:
                    {
                        // Clips without scaling: a 100x40 image in an 80x60 rect draws its left
                        // 80x40 part at the rect's top-left.
                        var width = rect.Width < imageWidth ? rect.Width : imageWidth;
                        var height = rect.Height < imageHeight ? rect.Height : imageHeight;
                        // Only draw visible region
                        DrawIF.DrawBitmap(dc, bitmap,
                                            new System.Drawing.Rectangle(rect.Left, rect.Top, width, height),
                                            new System.Drawing.Rectangle(0, 0, width, height));
                    }
                    break;
                case ImageConfigs.Center:
                    {
                        int centerX = rect.Left + rect.Width / 2;
                        int centerY = rect.Top + rect.Height / 2;
                        // Unscaled and centred, so an image larger than rect spills past its
                        // edges.
                        var r = new System.Drawing.Rectangle(centerX - imageWidth / 2, centerY - imageHeight / 2, imageWidth, imageHeight);
                        DrawIF.DrawBitmap(dc, bitmap, r, sourceRect);
                    }
                    break;
                case ImageConfigs.Stretch:
                    // Stretch to the spcified rect
                    DrawIF.DrawBitmap(dc, bitmap, rect, sourceRect);
                    break;
                case ImageConfigs.StretchFixRatio:
                    {
                        // Resize, keep aspect ratio to fit the specifed rect
                        double ratioWidth = (rect.Width * 1.0 / imageWidth);
                        double ratioHeight = (rect.Height * 1.0 / imageHeight);
                        // The smaller ratio makes the whole image fit. Example: rect (0,0,200,100)
                        // and a 100x100 image give ratios 2 and 1, ratio 1, a 100x100 result
                        // centred at (100,50), so r is (50,0,100,100).
                        double ratio = ratioWidth < ratioHeight ? ratioWidth : ratioHeight;
                        double fitedWidth = ratio * imageWidth;
                        double fitedHeight = ratio * imageHeight;
                        int centerX = rect.Left + rect.Width / 2;
                        int centerY = rect.Top + rect.Height / 2;
                        var r = new System.Drawing.Rectangle(centerX - (int)(fitedWidth / 2), centerY - (int)(fitedHeight / 2), (int)fitedWidth, (int)fitedHeight);
                        DrawIF.DrawBitmap(dc, bitmap, r, sourceRect);
                    }
                    break;
                case ImageConfigs.FitWidth:
                    {
                        // fit width, keep height
                        var r = new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Width, imageHeight);
                        DrawIF.DrawBitmap(dc, bitmap, r, sourceRect);
                    }
                    break;
                case ImageConfigs.FitHeight:
                    {
                        // fit height, keep width
                        var r = new System.Drawing.Rectangle(rect.Left, rect.Top, imageWidth, rect.Height);
                        DrawIF.DrawBitmap(dc, bitmap, r, sourceRect);
                    }
                    break;
                // Any other mode draws nothing.
                default:
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Setting lines have the form key, tab, value fields, for example "X\t120".
    /// </summary>
    class ParamHelper
    {
        /// <summary>
        /// name is a class name inside MelviRix.Graph.Control; returns null when no such type is
        /// found in the assemblies Type.GetType searches.
        /// </summary>
        public static GraphItem CreatePart(string name, List<string> settingList)
        {
            GraphItem part = null;
            var type = Type.GetType("MelviRix.Graph.Control." + name);
            if (type != null)
                part = (GraphItem)Activator.CreateInstance(type);
            return part;
        }

        public static bool IsParamExist(List<string> settingList, string param)
        {
            // The tab after the key keeps "X" from matching a line such as "XOffset\t5".
            return !string.IsNullOrEmpty(settingList.Where(line => line.StartsWith(param + "\t")).FirstOrDefault());
        }

        /// <summary>
        /// Uses the first line whose key matches. bool is true only for the exact value "On". A
        /// PColor with an empty value (two fields) becomes an all-zero color, three numbers become
        /// RGB, and any other field count yields null. Unsupported types and parse errors also
        /// yield null, the latter after logging to the console.
        /// </summary>
        public static object GetParamValue(List<string> settingList, string param, Type type)
        {
            object value = null;
            var result = settingList.Where(line => line.StartsWith(param + "\t")).FirstOrDefault();
            if (!string.IsNullOrEmpty(result))
            {
                var splitString = AnalyzeParam(result);
                try
                {
                    if (type == typeof(bool))
                        value = (splitString[1] == "On");
                    else if (type == typeof(int))
                        value = int.Parse(splitString[1]);
                    else if (type == typeof(double))
                        value = double.Parse(splitString[1]);
                    else if (type == typeof(PColor))
                    {
                        if (splitString.Length == 2)
                            value = new PColor(0, 0, 0, 0);
                        else if (splitString.Length == 4)
                            value = new PColor(int.Parse(splitString[1]), int.Parse(splitString[2]), int.Parse(splitString[3]));
                    }
                    else if (type == typeof(string))
                        value = splitString[1];
                    else if (type.BaseType == typeof(Enum))
                        value = Enum.Parse(type, splitString[1]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Unknown type in ParamHelper.GetParamValue(). Exception:{0}", ex.Message);
                }
            }
            return value;
        }

        /// <summary>
        /// Empty fields are kept, so "Visible\tOn" gives ["Visible","On"] and "Color\t" gives
        /// ["Color",""].
        /// </summary>
        public static string[] AnalyzeParam(string param)
        {
            return param.Split('\t');
        }

        public static int PointsToPixels(double points)
        {
            // Uses 4/3 pixels per point and truncates: 10 points gives 13.33, then 13.
            return (int)(points * (4.0 / 3));
        }

        public static int PixelsToPoints(double pixels)
        {
            // Truncates too, so 13 pixels gives 9 points and a round trip from 10 points does not
            // return 10.
            return (int)(pixels * 3.0 / 4);
        }

        public static double ParseTimeString(string timeStr)
        {
            double sec = 1;

            // msec must be tested before sec because "500msec" also ends with "sec"; "500msec"
            // gives 0.5.
            if (timeStr.EndsWith("msec"))
                sec = double.Parse(timeStr.Substring(0, timeStr.Length - 4)) / 1000;
            else if (timeStr.EndsWith("sec"))
                sec = double.Parse(timeStr.Substring(0, timeStr.Length - 3));
            else if (timeStr.EndsWith("min"))
                sec = double.Parse(timeStr.Substring(0, timeStr.Length - 3)) * 60;
            else if (timeStr.EndsWith("hour"))
                sec = double.Parse(timeStr.Substring(0, timeStr.Length - 4)) * 3600;
            else if (timeStr.EndsWith("day"))
                sec = double.Parse(timeStr.Substring(0, timeStr.Length - 3)) * 3600 * 24;
            else if (timeStr.EndsWith("month"))
                sec = double.Parse(timeStr.Substring(0, timeStr.Length - 5)) * 3600 * 24 * 30;
            else //sec
                sec = 1;
            return sec;
        }
    }

    /// <summary>
    /// CreateExtAction picks this class only for a GraphItem whose runtime full name is
    /// MelviRix.Graph.Control.Line.
    /// </summary>
    public class LineExtAction : GraphExtAction
    {
        public override void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            base.SetSetting(setting, resMgr, eventMgr);
        }
    }
}
