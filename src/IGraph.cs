using System.Collections.Generic;
using MelviRix.Data.Core;

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// グラフアイテムインターフェース
    /// </summary>
    public interface IGraph
    {
        /// <summary>
        /// セットアップ処理
        /// </summary>
        /// <param name="dataProvider">データプロバイダ</param>
        /// <param name="displaySetting">表示設定</param>
        void Setup(IDataProvider dataProvider, DisplaySetting displaySetting);

        /// <summary>
        /// 設定/アクション設定/監視設定（起動時・ひな形切替時）
        /// </summary>
        /// <param name="setting">詳細属性</param>
        /// <param name="resMgr">リソース管理</param>
        /// <param name="eventMgr">グラフイベント管理</param>
        void SetSetting(List<string> setting, ResourceManager resMgr, GraphEventManager eventMgr);

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="flush">表示値更新の有無</param>
        void UpdateData(bool flush = true);
    }
}
