/*
 * Response class with no accessors; it only inherits NetReciveData.
 */
namespace NetRecive
{
    public class GlobalRankingRoulletResource : NetReciveData
    {
        public GlobalRankingRoulletResource()
        {

        }
    }
}
