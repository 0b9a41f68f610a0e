namespace MelviRix.Graph.Control
{
    /// <summary>
    /// アクション
    /// </summary>
    public enum ActionTypes
    {
        /// <summary>アクション無し (0)</summary>
        None = 0,
        /// <summary>可視/不可視 (1)</summary>
        Visible = 1
    }
    /// <summary>
    /// ビット操作アクション種別
    /// </summary>
    public enum BitActions
    {
        /// <summary>ビットをON (0)</summary>
        Set,
        /// <summary>ビットをOFF (1)</summary>
        Reset,
        /// <summary>ビット反転 (2)</summary>
        Reverse
    }
    /// <summary>
    /// ボタンアクション種別
    /// </summary>
    public enum ButtonActions
    {
        /// <summary>画面切替 (0)</summary>
        PageChange,
        /// <summary>収集開始 (1)</summary>
        CollectBegin,
        /// <summary>収集終了 (2)</summary>
        CollectEnd,
        /// <summary>記録開始 (3)</summary>
        RecordBegin,
        /// <summary>記録終了 (4)</summary>
        RecordEnd,
        /// <summary>警報音声 (5)</summary>
        AlmVoiceAck,
        /// <summary>警報同期応答 (6)</summary>
        AlmAck,
        /// <summary>測定器通信エラー同期応答 (7)</summary>
        DevErrAck,
        /// <summary>メッセージ表示 (8)</summary>
        MsgDisp,
        /// <summary>マーク描画 (9)</summary>
        AddMark,
        /// <summary>ビット操作 (10)</summary>
        WriteBit,
        /// <summary>定数書込操作 (11)</summary>
        WriteConst,
        /// <summary>演算リセット演算 (12)</summary>
        MathReset,
        /// <summary>手動ファイル保存 (13)</summary>
        ManualSave,
        /// <summary>画像表示 (14)</summary>
        ImageDisp
    }
    /// <summary>
    /// 警報レベル（背景条件付き警報）
    /// </summary>
    public enum CondAlarmLevel
    {
        /// <summary>L1 (1)</summary>
        L1 = 1,
        /// <summary>L2 (2)</summary>
        L2 = 2,
        /// <summary>L3 (4)</summary>
        L3 = 4,
        /// <summary>L4 (8)</summary>
        L4 = 8,
        /// <summary>全て (15)</summary>
        All = 15
    }
    /// <summary>
    /// 警報切替対象（背景条件付き警報）
    /// </summary>
    public enum CondAlarmTarget
    {
        /// <summary>警報項目単位 (0)</summary>
        Tag,
        /// <summary>警報グループ単位 (1)</summary>
        Group,
        /// <summary>警報全体の発生状態 (2)</summary>
        All
    }
    /// <summary>
    /// 条件比較値（背景条件付き値）
    /// </summary>
    public enum CondCompTypes
    {
        /// <summary>未満 (0)</summary>
        L,
        /// <summary>以下 (1)</summary>
        LE,
        /// <summary>等しい (2)</summary>
        E,
        /// <summary>以上 (3)</summary>
        SE,
        /// <summary>よりおおきい (4)</summary>
        S,
        /// <summary>未満または大きい (5)</summary>
        LS
    }
    /// <summary>
    /// グラフ条件種別
    /// </summary>
    public enum CondTypeEnum
    {
        /// <summary>警報条件 (0)</summary>
        Alarm,
        /// <summary>システム条件 (1)</summary>
        System,
        /// <summary>値しきい値条件 (2)</summary>
        CompValue
    }
    /// <summary>
    /// 角の状態
    /// </summary>
    public enum CornerStatus
    {
        /// <summary>四角形 (0)</summary>
        Square,
        /// <summary>角丸四角形 (1)</summary>
        Round
    }
    /// <summary>
    /// 角の状態
    /// </summary>
    public enum CornerStatuses
    {
        /// <summary>四角形 (0)</summary>
        Square,
        /// <summary>角丸四角形 (1)</summary>
        Round
    }
    /// <summary>
    /// グラフの表示方向
    /// </summary>
    public enum DispDirect
    {
        /// <summary>上方向 (0)</summary>
        Up,
        /// <summary>下方向 (1)</summary>
        Down,
        /// <summary>左方向 (2)</summary>
        Left,
        /// <summary>右方向 (3)</summary>
        Right
    }
    /// <summary>
    /// 図形種別
    /// </summary>
    public enum GraphShapes
    {
        /// <summary>四角形 (0)</summary>
        Rectangle,
        /// <summary>楕円形 (1)</summary>
        Ellipse
    }
    /// <summary>
    /// グリッド密度
    /// </summary>
    public enum GridDenses
    {
        /// <summary>通常密度 (0)</summary>
        Normal,
        /// <summary>密度1 (1)</summary>
        Dense1,
        /// <summary>密度2 (2)</summary>
        Dense2,
        /// <summary>密度3 (3)</summary>
        Dense3,
        /// <summary>密度4 (4)</summary>
        Dense4
    }
    /// <summary>
    /// Ｂ画面表示形式
    /// </summary>
    public enum ImageConfigs
    {
        /// <summary>LeftTop (0)</summary>
        LeftTop,
        /// <summary>Center (1)</summary>
        Center,
        /// <summary>Stretch (2)</summary>
        Stretch,
        /// <summary>StretchFixRatio (3)</summary>
        StretchFixRatio,
        /// <summary>FitWidth (4)</summary>
        FitWidth,
        /// <summary>FitHeight (5)</summary>
        FitHeight
    }
    /// <summary>
    /// トレンド表示背景
    /// </summary>
    public enum TrendStyles
    {
        /// <summary>文書指定無し (0)</summary>
        Unspecified,
        /// <summary>ライトモード (1)</summary>
        Light,
        /// <summary>ダークモード (2)</summary>
        Dark
    }
    /// <summary>
    /// 値表示桁数
    /// </summary>
    public enum ValueDispFormats
    {
        /// <summary>自動 (0)</summary>
        Auto,
        /// <summary>ユーザ指定 (1)</summary>
        User
    }
    /// <summary>
    /// 波形描画の太さ
    /// </summary>
    public enum WaveThicks
    {
        /// <summary>標準 (1)</summary>
        Std = 1,
        /// <summary>中 (3)</summary>
        Mid = 3,
        /// <summary>太 (5)</summary>
        Thick = 5
    }
}
