/*
 * Response class with no accessors beyond those of NetReciveData.
 */
namespace NetRecive
{
    public class ObtainLetter : NetReciveData
    {
        // コンストラクタ
        public ObtainLetter()
        {

        }
    }
}
