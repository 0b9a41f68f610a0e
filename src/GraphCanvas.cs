/*
 * Hosts a set of boards loaded from a binary setting file and shows one of them at a time.
 * LoadSettingFile reads consecutive blocks (header, key, content) through ReadBlock. It keeps
 * image blocks in the resource manager and hands the text block, split into lines, to SetSetting,
 * which builds the child boards. Setup passes the data provider and display setting only to the
 * children present at that moment, so it belongs after loading. UpdateData, OnTimer and
 * ChangeBoard all redraw through Display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Text;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    public class GraphCanvas : GraphPane, IGraph
    {
        protected ResourceManager resMgr = new ResourceManager();
        protected IDataProvider dataProvider;
        protected DisplaySetting dispSetting;
        protected GraphEventManager eventMgr;
        /// <summary>
        /// Divisor applied to the pane's flashCounter in OnTimer.
        /// </summary>
        const int graphUpdateFreq = 2;

        /// <summary>
        /// TextEdit event handler
        /// </summary>
        public TextEditEventHandler TextEditEvent;

        public EventHandler TextEditFinishEvent;

        public Action<Image> ShowImageAction;
        public Action<string> ShowMessageAction;
        public Action<int, double> WriteConstAction;
        public Action StartAction;
        public Action StopAction;
        public Action<string> AppendMarkAction;
        public Func<string, bool> ConfirmAction;
        public Func<double, double, double, double?> InputValueAction;


        /// <summary>
        /// Expected values of a block header's two mark fields; ReadBlock accepts a block only when
        /// both match.
        /// </summary>
        const ushort blockMarkID01 = 0x4B50;
        const uint blockMarkID02 = 0x140403;
        byte[] blockMark = { 0x50, 0x4B, 0x03, 0x04, 0x14, 0x00 };

        public GraphCanvas(int x, int y, int width, int height, int borderWidth,
            FillMode fillMode, PColor fore, PColor back, CanvasContainer container, bool printMode = false)
            : base(x, y, width, height, borderWidth, fillMode, fore, back, container, printMode)
        {
            this.eventMgr = new GraphEventManager(this);
        }

        /// <summary>
        /// Returns true only when a block keyed "DisplayConf.SCD" was read and no exception
        /// escaped; any failure is caught, written to the console and reported as false.
        /// </summary>
        public bool LoadSettingFile(string filePath)
        {
            bool bRet = false;
            try
            {
                using (var fStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (var reader = new BinaryReader(fStream))
                {
                    byte[] key = null;
                    byte[] content = null;
                    string settingText = "";
                    var imageBlocks = new Dictionary<string, Image>();
                    // Reading stops at the first block ReadBlock rejects, so no block after it is
                    // read.
                    while (ReadBlock(reader, out key, out content))
                    {
                        if (key == null || content == null) break;
                        var keyStr = Encoding.UTF8.GetString(key);
                        // If several setting blocks appear, the text of the last one is used.
                        if (keyStr == "DisplayConf.SCD")
                        {
                            // setting text
                            settingText = Encoding.UTF8.GetString(content);
                            bRet = true;
                        }
                        else
                        {
                            // image content (the image reads its stream while it lives: keep it open)
                            var img = Image.FromStream(new MemoryStream(content));
                            // With a repeated key the first image is kept and later ones are
                            // dropped.
                            if (!imageBlocks.ContainsKey(keyStr))
                            {
                                imageBlocks.Add(keyStr, img);
                            }
                        }
                    }
                    // Setup resource manager
                    this.resMgr.Setup(imageBlocks);
                    
                    // Setup board
                    if (bRet && settingText.Length > 0)
                    {
                        // Lines are split on CRLF only, so a text using bare LF forms a single
                        // line and no board starts from it.
                        var lines = settingText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                        this.SetSetting(lines.ToList(), this.resMgr, this.eventMgr);
                    }
                }
            }
            catch (Exception ex)
            {
                bRet = false;
                Console.WriteLine("LoadSettingFile failed: {0}", ex.ToString());
            }
            return bRet;
        }

        /// <summary>
        /// Reaches only the children present now, so boards rebuilt by a later SetSetting don't get
        /// these values until Setup runs again; OnTimer reads dispSetting, so this must have run
        /// first.
        /// </summary>
        public void Setup(IDataProvider dataProvider, DisplaySetting displaySetting)
        {
            this.dataProvider = dataProvider;
            this.dispSetting = displaySetting;
            if (this.children != null)
            {
                foreach (var child in this.children)
                {
                    if (child is GraphItem)
                    {
                        (child as GraphItem).Setup(dataProvider, displaySetting);
                    }
                }
            }
        }

        /// <summary>
        /// Lines between "EditorBegin" and "EditorEnd" form one board, and lines outside such a
        /// pair are ignored. For example, EditorBegin, a, b, EditorEnd, EditorBegin, c, EditorEnd
        /// yields boards built from [a, b] and [c]. A pair with nothing between the markers adds no
        /// board.
        /// </summary>
        public void SetSetting(List<string> settingList, ResourceManager resMgr, GraphEventManager eventMgr)
        {
            this.RemoveAllGraph();
            List<string> childList = new List<string>();
            var type = "";
            for (var i = 0; i < settingList.Count; i++)
            {
                var data = settingList[i];
                if (data == "EditorEnd")
                {
                    if (childList.Count > 0)
                    {
                        var obj = new Board();
                        obj.SetSetting(childList, resMgr, eventMgr);
                        this.AddGraph(obj);
                        // Once the canvas holds more than one child, each newly added board starts
                        // hidden until ChangeBoard shows it.
                        if (this.GetChildNum() > 1)
                        {
                            obj.Visible = false;
                        }
                    }
                    type = "";
                }
                else if (type.Length == 0)
                {
                    // group start
                    if (data == "EditorBegin")
                    {
                        type = "Board";
                        childList.Clear();
                    }
                }
                else if (type.Length > 0)
                {
                    childList.Add(data);
                }
            }
        }

        /// <summary>
        /// Raises TextEditFinishEvent with null args before the base pane handles the press, so
        /// listeners can close an open text edit first.
        /// </summary>
        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            if (TextEditFinishEvent != null)
            {
                TextEditFinishEvent(this, null);
            }
            base.MouseDown(button, point, gesture);
        }

        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            if (TextEditFinishEvent != null)
            {
                TextEditFinishEvent(this, null);
            }
            base.MouseDoubleClick(button, point);
        }

        /// <summary>
        /// Each GraphItem child refreshes with true whatever flush is; flush only decides whether
        /// the canvas redraws afterwards.
        /// </summary>
        public void UpdateData(bool flush = true)
        {
            if (this.children != null)
            {
                foreach (var child in this.children)
                {
                    if (child is GraphItem)
                    {
                        (child as GraphItem).UpdateData(true);
                    }
                }
                if (flush)
                {
                    Display();
                }
            }
        }

        /// <summary>
        /// Redraws only on GraphUpdate ticks whose counter divides by graphUpdateFreq and only
        /// while showAlarm is on: counters 0, 1, 2, 3 redraw at 0 and 2.
        /// </summary>
        public override void OnTimer(TimerType type)
        {
            if (type == TimerType.GraphUpdate)
            {
                var pane = GetPane();
                if (pane.flashCounter % graphUpdateFreq == 0)
                {
                    if (dispSetting.showAlarm)
                    {
                        Display();
                    }
                }
            }
        }

        /// <summary>
        /// When no board has this DisplayNo, or that board is already shown, visibility stays as it
        /// is, but the canvas still redraws.
        /// </summary>
        public void ChangeBoard(int displayNo)
        {
            if (children != null)
            {
                var oldBoard = children.OfType<Board>().FirstOrDefault(b => b.Visible);

                var newBoard = children.OfType<Board>().FirstOrDefault(b => b.DisplayNo == displayNo);

                if (newBoard != null && oldBoard != newBoard)
                {
                    if (oldBoard != null) oldBoard.Visible = false;
                    newBoard.Visible = true;
                }

                Display();
            }
        }

        /// <summary>
        /// Reads a header, then keyLength bytes of key and length01 bytes of content. The lengths
        /// are checked against the bytes left after the header, so a block that would run past the
        /// end of the stream is rejected with both outputs null.
        /// </summary>
        private bool ReadBlock(BinaryReader reader, out byte[] key, out byte[] content)
        {
            bool bOk = false;
            // One ushort plus seven uints at 2-byte packing: 2 + 7 × 4 = 30 bytes.
            var headerSize = Marshal.SizeOf(typeof(BlockHeader));
            var header = StructBytesConvertor.BytesToStruct<BlockHeader>(reader.ReadBytes(headerSize), 0);
            Convert(header);
            var remaining = reader.BaseStream.Length - reader.BaseStream.Position;
            if (header.blockMark01 == blockMarkID01 && header.blockMark02 == blockMarkID02
                && header.keyLength <= remaining && header.length01 <= remaining - header.keyLength)
            {
                key = reader.ReadBytes((int)header.keyLength);
                content = reader.ReadBytes((int)header.length01);
                bOk = true;
            }
            else
            {
                key = null;
                content = null;
            }
            return bOk;
        }

        /// <summary>
        /// Packing of 2 places the first uint directly after the ushort, with no padding between
        /// fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        struct BlockHeader
        {
            public ushort blockMark01;
            public uint blockMark02;
            public uint unknown01;
            public uint unknown02;
            public uint unknown03;
            public uint length01;
            public uint length02;
            public uint keyLength;
        }

        /// <summary>
        /// Returns a reversed copy, for example [1, 2, 3] becomes [3, 2, 1]; the input array is
        /// left unchanged.
        /// </summary>
        private static byte[] Convert(byte[] value)
        {
            var len = value.Length;
            var ret = new byte[len];
            for (int i = 0; i < len; i++)
            {
                ret[i] = value[len - i - 1];
            }
            return ret;
        }

        /// <summary>
        /// Swaps the two bytes, so 0x1234 becomes 0x3412.
        /// </summary>
        private static UInt16 Convert(UInt16 value)
        {
            return BitConverter.ToUInt16(Convert(BitConverter.GetBytes(value)), 0);
        }

        /// <summary>
        /// Reverses all four bytes, so 0x11223344 becomes 0x44332211.
        /// </summary>
        private static UInt32 Convert(UInt32 value)
        {
            return BitConverter.ToUInt32(Convert(BitConverter.GetBytes(value)), 0);
        }

        private static void Convert(BlockHeader header)
        {
            header.blockMark01 = Convert(header.blockMark01);
            header.blockMark02 = Convert(header.blockMark02);
            header.unknown01 = Convert(header.unknown01);
            header.unknown02 = Convert(header.unknown02);
            header.unknown03 = Convert(header.unknown03);
            header.length01 = Convert(header.length01);
            header.length02 = Convert(header.length02);
            header.keyLength = Convert(header.keyLength);
        }
    }
}
