/*
 * Runs network commands as coroutines on one persistent object and retries them on failure.
 * DispatchSync sends a command, waits for its reply through a ResponseSyncReciver, and uses the
 * failure data to decide whether to retry, show a popup, wait or leave the app. _DispatchAsync
 * wraps it, then hands the command's result to the caller's handle and destroys the command.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ResponseHandle;

public class ODNetCommandDispatcher : MonoBehaviour
{
    protected static ODNetCommandDispatcher ms_Instance = null;
    public static ODNetCommandDispatcher instance
    {
        get
        {
            // Created on first use on a new GameObject that is kept across scene loads, so
            // coroutines started here go on through scene changes.
            if(ms_Instance == null)
            {
                GameObject holder = new GameObject("ODNetCommandDispatcher");
                DontDestroyOnLoad(holder);

                ms_Instance = holder.AddComponent<ODNetCommandDispatcher>();
            }

            return ms_Instance;
        }
    }

    public void DispatchAsync(OANetCommand netCommand, Handle responseHandle)
    {
        StartCoroutine(_DispatchAsync(netCommand, responseHandle));
    }

    public IEnumerator _DispatchAsync(OANetCommand netCommand, Handle responseHandle)
    {
        yield return StartCoroutine(DispatchSync(netCommand));

        if(responseHandle != null)
        {
            // The result is taken into a local before DestroyInstance, so the handle still
            // receives it. With a null handle, neither step runs.
            var result = netCommand.responseResult;
            netCommand.DestroyInstance();
            responseHandle(result);
        }
    }

    public IEnumerator DispatchSync(OANetCommand netCommand)
    {
        while(true)
        {
            // A new receiver is made for every attempt, and its handle is given to the command
            // before Execute, so each retry waits on its own reply.
            var responseReciver = ResponseSyncReciver.MakeInstance();
            netCommand.responseHandle = responseReciver.responseHandle;

            netCommand.Execute();
            CRSystem.Crashlytics.netCommandSendKey = netCommand.ToString();
            yield return StartCoroutine(responseReciver.WaitForRecive());
            var result = responseReciver.result;
            
            responseReciver.DestroyInstance();
            CRSystem.Crashlytics.netCommandReciveKey = netCommand.ToString();
            if(result.isSuccess == false)
            {
                var failData = result.GetResultData<ONetCommandFailResultData>();
                // Network errors are retried only for the MessageBox and WaitForSecond retry
                // types. Any other retry type falls through to the final break.
                if (failData.isNetError) // 네트워크 혹은 인터넷 연결에 문제가 있는 경우
                {
                    if(netCommand.retryType == OANetCommand.eRetryType.MessageBox) // 재시도 여부에 대해 네트워크 명령자가 popup을 띄우기를 원할 경우
                    {
                        var popupSendMessageReciver = ResponseSyncReciver.MakeInstance();

                        // The loading screen is released while the popup shows and created again
                        // after it closes, but only if one was up before.
                        var isLoading = (Loading.currentLoading != null);
                        if (isLoading)
                        {
                            Loading.ReleaseObject();
                        }

                        PopUp.CreateByHandle(PopUp.eStyle.Ok
                                             , popupSendMessageReciver.responseHandle                                            
                                             , "OK"
                                             , ""
                                             , netCommand.retryMessage);

                        yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());

                        if (isLoading)
                        {
                            Loading.Create();
                        }

                        popupSendMessageReciver.DestroyInstance();
                        // Returns to the top of the loop for a new attempt. The loop keeps no
                        // attempt counter, so retries go on until an outcome that does not retry.
                        continue;
                    }
                    else if(netCommand.retryType == OANetCommand.eRetryType.WaitForSecond) // 일정 시간 기다린 후 네트워크 재시도
                    {
                        yield return new WaitForSeconds(netCommand.retryWaitForSecond);
                        continue;
                    }
                }
                else if (failData.errorCode == "SVC_9002")
                {
                    // For this error code, the popup shows the code itself as its text. Once the
                    // popup is closed, the market URL is opened and the application quits.
                    var popupSendMessageReciver = ResponseSyncReciver.MakeInstance();
                    Loading.ReleaseObject();

                    PopUp.CreateByHandle(PopUp.eStyle.Ok
                                         , popupSendMessageReciver.responseHandle
                                         , "Ok"
                                         , string.Empty
                                         , "SVC_9002");

                    yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());
                    popupSendMessageReciver.DestroyInstance();

                    Application.OpenURL(Glocalization.instance.address.marketURL);
                    OSPlatform.instance.QuitApplication();
                    break;
                }
            }

            // Success, and every failure not handled above, ends the loop after one pass.
            break;
        }
    } // DispatchSync()
}
