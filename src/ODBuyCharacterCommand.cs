using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that buys a driver by its index. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODBuyCharacterCommand : OANetCommand
{
    private int m_CharacterIndex;

    public void Init(int characterIndex)
    {
        m_CharacterIndex = characterIndex;
    }

    public override void Execute()
    {
        Generic_HTTP.BuyCharacter(gameObject, HTTP_Recv.instance.WaitForBuyCharacter, m_CharacterIndex);
    }

    #region Result

    void BuyDriverCompleteServer()
    {
        OnNetResultSuccess();
    }

    void BuyDriverFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
