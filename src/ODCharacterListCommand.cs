using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests the player's driver list. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODCharacterListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.CharacterList(gameObject, HTTP_Recv.instance.WaitForGetCharacterList);
    }

    #region Result

    void GetCharacterListCompleteServer()
    {
        OnNetResultSuccess();
    }

    void GetCharacterListFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
