using System.Collections.Generic;

namespace NCMB
{
    /// <summary>
    /// 保存、削除時の結果取得デリゲート
    /// </summary>
    public delegate void NCMBCallback (NCMBException error);
    /// <summary>
    /// データの取得、ログイン時の結果取得デリゲート
    /// </summary>
    /// <typeparam name="T">データストアのCollectionもしくはUser</typeparam>
	public delegate void NCMBGetCallback<T>(T obj ,NCMBException error);
    /// <summary>
    /// Query(検索)時の結果取得デリゲート
    /// </summary>
    /// <typeparam name="T">データストアのCollectionもしくはUser</typeparam>
    public delegate void NCMBQueryCallback<T>(List<T> objects ,NCMBException error);
    /// <summary>
    /// ファイルデータの取得時の結果取得デリゲート
    /// </summary>
    public delegate void NCMBGetFileCallback(byte[] data ,NCMBException error);
    /// <summary>
    /// スクリプトデータの実行時の結果取得時のデリゲート
    /// </summary>
    public delegate void NCMBExecuteScriptCallback(byte[] data ,NCMBException error);
}
