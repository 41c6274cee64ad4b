namespace NetRecive
{
    /// <summary>
    /// No response keys are read; result and lastModified are ignored.
    /// </summary>
    public class Logout : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            // [result] パラメータは無視する

            // [lastModified] パラメータは無視する.

            MaxCount,
        };

        // コンストラクタ.
        public Logout()
        {
        }
    }
}
