/*
 * Reads a reply holding a characters array of JSON objects; the index getters check against
 * charactersCount, fetch the array again from jsonData and read characterNo, isSelected or
 * characterType from the chosen element.
 */
using UnityEngine;

public class HTTP_GetCharacterList : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        characters,
        characterNo,
        isSelected,
        characterType,
            
        Count
    };

    public HTTP_GetCharacterList()  
    {
    }

    public bool success
    {
        get
        {
            return _getBoolData(eType.success.ToString());
        }
    }

    public string errorCode
    {
        get
        {
            return _getStringData(eType.errorCode.ToString());
        }
    }

    public int charactersCount
    {
        get
        {
            // No array gives 0, so every index getter falls back.
            if(characters != null) 
                return characters.Length;

            return 0;
        }
    }

    public JSONObject[] characters
    {
        get
        {
            // Read straight from jsonData with GetJSONArray, so Parse must have stored a reply
            // before any getter runs.
            return jsonData.GetJSONArray(eType.characters.ToString());
        }
    }

    public int characterNo(int index)
    {
        if(index < 0 || index >= charactersCount) {
            Debug.LogWarning("[HTTP_GetCharacterList] OverFlow index : " + index);
            // The fallback 0 is also what a stored characterNo of 1 maps to, so a bad index looks
            // like a stored 1.
            return 0;
        }

        // Shifted down by one: a stored 1 gives 0 and a stored 3 gives 2.
        return characters[index].GetInt(eType.characterNo.ToString()) - 1;
    }

    public bool isSelected(int index)
    {
        if(index < 0 || index >= charactersCount) {
            Debug.LogWarning("[HTTP_GetCharacterList] OverFlow index : " + index);
            return false;
        }
        
        return characters[index].GetBoolean(eType.isSelected.ToString());
    }

    public int characterType(int index)
    {
        if(index < 0 || index >= charactersCount) {
            Debug.LogWarning("[HTTP_GetCharacterList] OverFlow index : " + index);
            return 0;
        }

        // characterType is returned unshifted; a bad index also gives 0.
        return characters[index].GetInt(eType.characterType.ToString());
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;
        bool main = true;

        jsonData = reader;

        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
        if(Glocalization.instance.spec.isDebugLog) {
            Debug.Log(ToString() +" RecvData : "+ jsonData.ToString());
        }
    }
}
