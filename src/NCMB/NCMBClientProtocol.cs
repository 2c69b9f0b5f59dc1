namespace NCMB
{
    /// <summary>
    /// 通信結果の取得用デリゲート
    /// </summary>
    internal delegate void HttpClientCallback(int statusCode, string responseData, NCMBException e);
    /// <summary>
    /// 通信結果(ファイルデータ)の取得用デリゲート
    /// </summary>
    internal delegate void HttpClientFileDataCallback (int statusCode, byte[] responseData, NCMBException e);
}
