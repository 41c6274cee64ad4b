using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that selects a driver by its index. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODSelectCharacterCommand : OANetCommand
{
    private int m_CharacterIndex;

    public void Init(int characterIndex)
    {
        m_CharacterIndex = characterIndex;
    }

    public override void Execute()
    {
        Generic_HTTP.SelectCharacter(gameObject, HTTP_Recv.instance.WaitForSelectCharacter, m_CharacterIndex);
    }

    #region Result

    void SelectDriverCompleteServer()
    {
        OnNetResultSuccess();
    }

    void SelectDriverFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
