/*
 * Coroutines that wait for a server request to finish, then decode its response and report the
 * outcome to the object that asked for it. Each method receives a WWW request that is already
 * running and the requesting GameObject. Once the request is done, the response text is
 * AES-decrypted with the key and IV held by HTTP.instance, wrapped in a JSONObject, and handed to
 * a typed packet's Parse. Accepted packets are stored in the shared recvData dictionary under
 * their ToString key and reported back through SendMessage by method name. Rejected packets,
 * transport errors and exceptions lead to a fail message carrying the error code, a NetworkError
 * message, or a PopUp on this object, depending on the method.
 */
using UnityEngine;
using System.Collections;

public partial class Generic_HTTP_Recv : MonoBehaviour
{
    /// <summary>
    /// Handles a package purchase response. The sender gets CompleteBuyPackageServer only when
    /// Parse returns true and packet.success is set. It gets FailBuyPackageServer with the error
    /// code when Parse returns false. It gets NetworkError on a transport error or any exception.
    /// If Parse returns true but success is false, nothing is stored and no message is sent.
    /// </summary>
    public IEnumerator WaitForBuyPackage(WWW www, GameObject sender)
    {
        // When the HTTP_Comms class calls WWW www = new WWW ..., that www
        // object gets linked here for the access from BytePackage.
        yield return www;

        if (www.error == null)  // if there is no WWW error
        {
            try
            {
                // A new Aes is built for each response from the key and IV on HTTP.instance.
                // Decryption only works if those values match the ones the server used for this
                // response.
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                // A decrypt failure or malformed text throws here and is caught below, so the
                // sender gets NetworkError rather than a fail message with an error code.
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                // A fresh packet per response, so no fields from an earlier response can carry
                // into this one.
                HTTP_BuyPackage packet = new HTTP_BuyPackage();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    // Parse returning true and success being true are checked separately. Only
                    // when both hold is the packet stored and the completion message sent.
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // The packet is stored in recvData before this call. SendMessage runs the
                        // receiver synchronously, so a receiver that looks the packet up in
                        // recvData during the call finds the new one. DontRequireReceiver means a
                        // sender without a matching method raises no error.
                        sender.SendMessage("CompleteBuyPackageServer", SendMessageOptions.DontRequireReceiver);

                        // Informational logs are printed only when the localization spec's debug
                        // flag is on. Error logs in the catch and else branches are always
                        // printed.
                        if (Glocalization.instance.spec.isDebugLog == true)
                        {
                            Debug.Log(packet.ToString() + "Success!");
                        }
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }

                    // The error code is passed as the SendMessage argument, so the receiving
                    // method must accept one parameter of the error code's type.
                    sender.SendMessage("FailBuyPackageServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                // Any exception from decryption, JSON building or Parse ends here. The sender
                // cannot tell it apart from a transport failure, because both produce
                // NetworkError.
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // Transport failure: the response body is never decrypted or parsed.
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Same flow as WaitForBuyPackage, but for a class purchase. It uses an HTTP_BuyClass packet
    /// and sends CompleteBuyClassServer or FailBuyClassServer.
    /// </summary>
    public IEnumerator WaitForBuyClass(WWW www, GameObject sender)
    {
        // When the HTTP_Comms class calls WWW www = new WWW ..., that www
        // object gets linked here for the access from BytePackage.
        yield return www;

        if (www.error == null)  // if there is no WWW error
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_BuyClass packet = new HTTP_BuyClass();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    // As above, a packet that parses but has success false is neither stored nor
                    // reported.
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        sender.SendMessage("CompleteBuyClassServer", SendMessageOptions.DontRequireReceiver);

                        if (Glocalization.instance.spec.isDebugLog == true)
                        {
                            Debug.Log(packet.ToString() + "Success!");
                        }
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }
                    // Sent after the optional debug log, with the packet's error code as the
                    // argument.
                    sender.SendMessage("FailBuyClassServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 재접속 정상특수 보상 
    /// </summary>
    public IEnumerator WaitForGiveEventCar(WWW www, GameObject sender)
    {
        // Unlike most handlers here, this one does not check a success flag. Any response that
        // parses is treated as complete, and most parse failures are treated as complete too (see
        // below).
        yield return www;

        if (www.error == null)
        {
            try
            {
                // Same shared key and IV as every other handler in this class.
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_GiveEventCar giveEventCar = new HTTP_GiveEventCar();

                // When Parse returns true, the packet is stored, printed and reported as
                // OnComplateServerSpecialBonus. The message name is spelled this way, and the
                // receiver must use the same spelling.
                if (giveEventCar.Parse(jsonObject))
                {
                    // Associate with Dictionary.
                    recvData[giveEventCar.ToString()] = giveEventCar;
                    // Print updated info.
                    giveEventCar.PrintData();

                    sender.SendMessage("OnComplateServerSpecialBonus", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    // Only these two error codes are reported to the sender as a failure. With any
                    // other error code, the packet is still stored and the sender still gets the
                    // completion message. For example, a response carrying any code other than
                    // SVC_9000 or SVC_9002 follows the else branch.
                    if (giveEventCar.errorCode == "SVC_9000" || giveEventCar.errorCode == "SVC_9002")
                    {
                        if (Glocalization.instance.spec.isDebugLog == true)
                        {
                            Debug.Log(giveEventCar.ToString() + "_Fail! Error_Code : " + giveEventCar.errorCode);
                        }

                        // The failure message carries the error code, so a receiver can tell the
                        // two codes apart.
                        sender.SendMessage("OnFailServerSpecialBonus", giveEventCar.errorCode, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        // 실패하지만 넘어감.
                        recvData[giveEventCar.ToString()] = giveEventCar;

                        giveEventCar.PrintData();

                        // The same completion message as the success path, so the sender cannot
                        // tell these two outcomes apart.
                        sender.SendMessage("OnComplateServerSpecialBonus", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Handles a reward response. Any packet that parses is stored and reported with
    /// OnComplateServerDormancyReward; there is no separate success flag check. A parse failure
    /// sends OnFailServerDormancyReward with the error code.
    /// </summary>
    public IEnumerator WaitForDormancyReward(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                // The local is named buyCar, but it holds an HTTP_DormancyReward packet.
                HTTP_DormancyReward buyCar = new HTTP_DormancyReward();

                // A true result from Parse alone decides success here.
                if (buyCar.Parse(jsonObject))
                {
                    // Associate with Dictionary.
                    recvData[buyCar.ToString()] = buyCar;
                    // Print updated info.
                    buyCar.PrintData();

                    sender.SendMessage("OnComplateServerDormancyReward", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(buyCar.ToString() + "_Fail! Error_Code : " + buyCar.errorCode);
                    }

                    // Every parse failure is reported, with no special handling of particular
                    // error codes.
                    sender.SendMessage("OnFailServerDormancyReward", buyCar.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- REFRESH USER INFO ----------------------------------------------
    // Update -- 적용 보상 정보 갱신 //
    public IEnumerator WaitForUpdateUserInfo(WWW www, GameObject sender)
    {
        // Refreshes user info. The sender gets UpdateUserInfoCompleteServer when the response
        // parses with success set, UpdateUserInfoFailServer with the code when Parse fails, and
        // NetworkError otherwise.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_UpdateUserInfo packet = new HTTP_UpdateUserInfo();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    // As with the purchase handlers, a parsed response with success false produces
                    // no message to the sender.
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        sender.SendMessage("UpdateUserInfoCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }

                    // The fail message carries the error code from the packet, which was filled
                    // even though Parse returned false.
                    sender.SendMessage("UpdateUserInfoFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- CHECK TIRE ----------------------------------------------
    // Check -- 타이어 조회 //
    public IEnumerator WaitForCheckTire(WWW www, GameObject sender)
    {
        // Queries tire data. The success path requires both Parse and success, while the failure
        // path follows the same two-code rule as WaitForGiveEventCar.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_CheckTire packet = new HTTP_CheckTire();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        sender.SendMessage("CheckTireCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // Only SVC_9000 and SVC_9002 produce CheckTireFailServer. Any other error code
                    // is stored and reported as CheckTireCompleteServer, so callers see it as a
                    // normal result.
                    if (packet.errorCode == "SVC_9000" || packet.errorCode == "SVC_9002")
                    {
                        if (Glocalization.instance.spec.isDebugLog == true)
                        {
                            // This log uses a fixed prefix instead of packet.ToString(), unlike
                            // the other handlers.
                            Debug.Log("CheckTire Fail! Error_Code : " + packet.errorCode);
                        }

                        sender.SendMessage("CheckTireFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        // 실패하지만 넘어감.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // The same message as the success branch, sent after the partly filled
                        // packet is stored in recvData.
                        sender.SendMessage("CheckTireCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- CAR LIST ----------------------------------------------
    // Get -- 차량 목록 획득 //
    public IEnumerator WaitForGetCarList(WWW www, GameObject sender)
    {
        // Fetches the car list. The sender gets CarListCompleteServer or CarListFailServer with
        // the error code, and NetworkError on transport or decoding errors.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_GetCarList packet = new HTTP_GetCarList();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // The list packet is stored before this call, so the receiver can read it
                        // from recvData while handling the message.
                        sender.SendMessage("CarListCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }

                    sender.SendMessage("CarListFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- SELECT CAR ----------------------------------------------
    // Select -- 차량 선택 //
    public IEnumerator WaitForSelectCar(WWW www, GameObject sender)
    {
        // Handles car selection without ever messaging the sender. A successful response is only
        // stored and printed. A failure with SVC_9002 opens a popup. Other failure codes are only
        // logged. Network problems open a quit popup.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_SelectCar packet = new HTTP_SelectCar();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    // On success, no message is sent, so a caller waiting for a reply to continue
                    // gets none. Progress must be driven from recvData or elsewhere.
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                    }
                }
                else
                {
                    // Only this code triggers user-facing handling. Loading.ReleaseObject runs
                    // first, so the loading indicator is released before the popup appears.
                    if (packet.errorCode == "SVC_9002")
                    {
                        // 강제 업데이트 요청(로딩 바 off, 앱 종료)
                        Loading.ReleaseObject();

                        // The popup's YesNo callbacks are named UpdateURL and QuitApplication and
                        // target this component's gameObject, not the sender. The error code is
                        // passed as the popup's text key.
                        PopUp popup = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        popup.SetLabelSize(24f, 24f);
                    }

                    // Logging runs after the popup, so it happens for every failure code,
                    // including SVC_9002.
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }
                }
            }
            catch (System.Exception e)
            {
                // In this handler, an exception leads to a popup whose only callback is
                // QuitApplication, instead of a NetworkError message to the sender.
                Debug.LogError(e);

                // 네트워크 에러(앱 종료)
                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
            }
        }
        else
        {
            // Transport failure takes the same quit popup path as an exception.
            Debug.LogError("WWW Error: " + www.error);

            // 네트워크 에러(앱 종료)
            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
        }
    }

    // ---------------------------------------------- UPGRADE CAR ----------------------------------------------
    // Upgrade -- 차량강화
    public IEnumerator WaitForUpgradeCar(WWW www, GameObject sender)
    {
        // Handles car upgrade responses. Success goes back to the sender as UpgradeCompleteServer.
        // Failures are shown to the user by popups rather than sent to the sender, and errors
        // release the loading indicator before the quit popup.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_UpgradeCar packet = new HTTP_UpgradeCar();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    // A parsed response with success false leaves the popup path unused and sends
                    // nothing.
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        sender.SendMessage("UpgradeCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }

                    // SVC_9002 gets the YesNo popup with UpdateURL and QuitApplication targeting
                    // this gameObject. Every other code gets a plain Done popup.
                    if (packet.errorCode == "SVC_9002")
                    {
                        // 강제 업데이트 요청(로딩 바 off, 앱 종료)
                        Loading.ReleaseObject();

                        PopUp popup = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        popup.SetLabelSize(24f, 24f);
                    }
                    else
                    {
                        // A null target and empty callback names mean the Done popup only shows
                        // the error code as its text key and triggers nothing when closed.
                        PopUp popup = PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, packet.errorCode.ToString());
                        popup.SetLabelSize(24f, 24f);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Unlike WaitForSelectCar, this handler releases the loading indicator before
                // showing the quit popup, both here and in the transport error branch.
                Debug.LogError(e);

                // 네트워크 에러
                Loading.ReleaseObject();

                // 네트워크 에러(앱 종료)
                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
            }
        }
        else
        {
            // Transport failure: loading is released, then the same quit popup is shown as for an
            // exception.
            Debug.LogError("WWW Error: " + www.error);

            // 네트워크 에러
            Loading.ReleaseObject();

            // 네트워크 에러(앱 종료)
            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
        }
    }

    // ---------------------------------------------- TUNE CAR ----------------------------------------------
    // Tune -- 차량 튜닝 //
    public IEnumerator WaitForTuneCar(WWW www, GameObject sender)
    {
        // Handles a tuning response, with TuneCompleteServer and TuneFailServer messages and
        // NetworkError for transport or decoding errors.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_TuneCar packet = new HTTP_TuneCar();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Here the completion message goes out before PrintData, unlike the other
                        // handlers. The packet is already in recvData, so the receiver can still
                        // read it, but any debug print appears after the receiver has run.
                        sender.SendMessage("TuneCompleteServer", SendMessageOptions.DontRequireReceiver);
                        // Print updated info.
                        packet.PrintData();
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }

                    // Sent for every parse failure, with the error code.
                    sender.SendMessage("TuneFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- CHARACTER LIST ----------------------------------------------
    // Get -- 캐릭터 목록 획득 //
    public IEnumerator WaitForGetCharacterList(WWW www, GameObject sender)
    {
        // Fetches the character list. It reports GetCharacterListCompleteServer or
        // GetCharacterListFailServer with the code, and NetworkError otherwise.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_GetCharacterList packet = new HTTP_GetCharacterList();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // Sent only after the packet is in recvData, so the receiver can build its
                        // list from the stored packet.
                        sender.SendMessage("GetCharacterListCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }
                    sender.SendMessage("GetCharacterListFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- SELECT CHARACTER ----------------------------------------------
    // Select -- 캐릭터 선택 //
    public IEnumerator WaitForSelectCharacter(WWW www, GameObject sender)
    {
        // Handles a character selection response. Its messages use the names
        // SelectDriverCompleteServer and SelectDriverFailServer, so the receiving methods must
        // carry those names.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_SelectCharacter packet = new HTTP_SelectCharacter();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // A parsed response with success false sends neither message.
                        sender.SendMessage("SelectDriverCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }
                    sender.SendMessage("SelectDriverFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---------------------------------------------- MARKET TROPHY LIST ----------------------------------------------
    // Get -- 정비소 헌팅 트로피 목록 획득 //
    // TradeBuy : 판매 확인 //
    public IEnumerator WaitForTradeBuyValueList(WWW www, GameObject sender)
    {
        // Fetches a trade value list. The sender gets CompleteTradeTrophyList or
        // FailTradeTrophyList with the error code, and NetworkError on transport or decoding
        // errors.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                HTTP_TradeBuyValueList packet = new HTTP_TradeBuyValueList();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // Unlike most handlers here, the message name does not end in Server; the
                        // receiver must match it exactly.
                        sender.SendMessage("CompleteTradeTrophyList", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }

                    // 매매템 리스트 가져오기 실패
                    sender.SendMessage("FailTradeTrophyList", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    // TradeBuy : 구매 확인//
    public IEnumerator WaitForTradeBuy(WWW www, GameObject sender)
    {
        // Handles a trade purchase response. The sender gets TradeBuyCompleteServer on success and
        // TradeBuyFailServer with the code on any parse failure. SVC_9002 additionally opens the
        // update-or-quit popup.
        yield return www;

        // If there is no WWW error.
        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string data = aes.Decrypt(www.text);

                // Pass to JSONObject class for parsing.
                JSONObject jsonObject = new JSONObject(data);

                // The local packet is also passed to an HTTP_AckHuntingTrigger after a successful
                // Parse.
                HTTP_TradeBuy packet = new HTTP_TradeBuy();

                // Call BytePackage class's Parse function to parse it.
                if (packet.Parse(jsonObject))
                {
                    // -------------------------- 헌팅 트리거 획득------------------
                    HTTP_AckHuntingTrigger packetHT = new HTTP_AckHuntingTrigger(packet);
                    // -------------------------------------------------------------

                    if (packet.success)
                    {
                        // Associate with Dictionary.
                        recvData[packet.ToString()] = packet;
                        // Print updated info.
                        packet.PrintData();
                        // Sent after the packet is stored in recvData and printed.
                        sender.SendMessage("TradeBuyCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // 구매 실패
                    sender.SendMessage("TradeBuyFailServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);

                    // For this code, loading is released and the YesNo popup targets this
                    // gameObject, not the sender.
                    if (packet.errorCode == "SVC_9002")
                    {
                        // 강제 업데이트 요청(로딩 바 off, 앱 종료)
                        Loading.ReleaseObject();

                        PopUp popup = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        popup.SetLabelSize(24f, 24f);
                    }

                    if (Glocalization.instance.spec.isDebugLog == true)
                    {
                        Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Exceptions here, including any from the trigger constructor, send NetworkError
                // to the sender.
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // Transport failure: nothing is decrypted, and the sender gets NetworkError.
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
}
