/*
 * Defines the callback type popups use to report a result, and the result object it carries:
 * whether Ok, Cancel or Done was chosen, plus an optional parameter object.
 */
using UnityEngine;

public class PopupStd
{
	public delegate void ResultHandle(PopupResult Result);
};

public class PopupResult
{
    public enum eResultType 
    {
        Ok, 
        Cancel,
        Done
    };

    protected eResultType   m_ResultType;       // ok or cancel or done
    protected System.Object ResultParam;

    public eResultType resultType
    {
        get    { return m_ResultType;   }
        set    { m_ResultType = value; }
    }

    public System.Object resultParam {
        get    { return ResultParam;   }
        set    { ResultParam = value; }
    }
};
