/*
 * Loads a TextAsset from Resources at path concatenated with filename and parses its text as JSON.
 */
using UnityEngine;


class JSONDataLoaderFromAssetBundle : IJSONDataLoader
{
	public JSONObject LoadJSON(string path, string filename)
	{
		string filePath = path + filename;

		TextAsset textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;

		return new JSONObject(textAsset.text);
	}
}
