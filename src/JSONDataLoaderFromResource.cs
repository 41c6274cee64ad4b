/*
 * Parses as JSON the TextAsset found in Resources under path plus filename, with no separator
 * added between the two.
 */
using UnityEngine;


// Resource 폴더에 Json 파일이 있는 경우  

class JSONDataLoaderFromResource : IJSONDataLoader
{
	public JSONObject LoadJSON(string path, string filename)
	{
		string filePath = path + filename;

		TextAsset textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;

		return new JSONObject(textAsset.text);
	}
}
