public interface IJSONDataLoader
{
    /// <summary>
    /// Reads the named file under path and returns it as a JSONObject.
    /// </summary>
    JSONObject LoadJSON( string path, string filename); //json 파일 읽기
}
