namespace NCMB
{
    /// <summary>
    /// Count時の結果取得デリゲート
    /// </summary>
    public delegate void NCMBCountCallback (int count, NCMBException error);
}
