using System;
using System.Drawing;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// テキスト編集処理デリゲート
    /// </summary>
    /// <param name="location">編集領域</param>
    /// <param name="text">編集前テキスト</param>
    /// <param name="fontSize">文字サイズ</param>
    /// <param name="textChanged">編集後テキスト受け渡し先</param>
    public delegate void TextEditEventHandler(System.Drawing.Rectangle location, String text, int fontSize, Action<String> textChanged);
}
