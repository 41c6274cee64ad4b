/*
 * Builds and sends this game's HTTP requests, and builds encrypted query addresses for in-app
 * pages. One component holds all of it, lives on a GameObject kept across scene loads, and is
 * created lazily by baseInstance. It holds the session's account sequence, token, crypto key and
 * initial vector, each stored encrypted by a local Aes and decrypted on every read. Each static
 * request method checks its callback, writes a LitJson body, usually shaped as {wrapperName:
 * {accountSeq, token, extras}}, and hands it to SendPacket. SendPacket may encrypt the body with
 * the session key and IV, posts it through WWW with headers from getHeader, and runs the callback
 * as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using LitJson;


/// <summary>
/// Subclasses reuse CreateInstance and may override Init. The static methods reach state only
/// through baseInstance, so they all act on the one shared instance whatever class they are called
/// through.
/// </summary>
public class Generic_HTTP : MonoBehaviour
{
    /// <summary>
    /// ToString on these members produces the JSON property names accountSeq and token. Renaming a
    /// member changes the property name that every request built from it sends to the server.
    /// </summary>
    private enum eParameter
    {
        accountSeq = 0,
        token,
        Count
    }

    /// <summary>
    /// Server base addresses, filled in by Init. Every request path in this class starts with a
    /// slash and is appended straight onto URL with no separator handling.
    /// </summary>
    protected string secureURL;
    protected string URL;


    /// <summary>
    /// Created on first use by the aes property. It only protects the in-memory copies of the
    /// session values; the per-session key and IV used on the wire are separate and are passed to a
    /// new Aes built in SendPacket.
    /// </summary>
    Aes _aes;
    long _preSecurityToken;

    bool _isLogin = false;
    /// <summary>
    /// This field and the three after it hold cipher text, not raw values. Read and write them only
    /// through the matching properties, so encryption is applied on the way in and decryption on
    /// the way out.
    /// </summary>
    string _accountSeq = string.Empty;
    string _token = string.Empty;
    string _cryptoKey = string.Empty;
    string _initialVector = string.Empty;
    public Hashtable hashHeader = new Hashtable();
    public Hashtable hashCrypto = new Hashtable();

    //실제 운영서버에서 충돌이 나는 경우가 있어 충돌 검사용 키를 넣는 Key 값을 받도록 한다.
    String _compulsionKey = "chachachapacket";

    /// <summary>
    /// One static slot shared by Generic_HTTP and all its subclasses. CreateInstance sets it and
    /// baseInstance reads it.
    /// </summary>
    protected static Generic_HTTP ms_Inst = null;

    /// <summary>
    /// Each call builds a new GameObject and marks it DontDestroyOnLoad, so the component and any
    /// coroutine it runs survive scene changes. It attaches InstanceT, stores it in ms_Inst, calls
    /// Init and returns it. Each call makes another object and overwrites ms_Inst, so callers check
    /// ms_Inst first, as baseInstance does.
    /// </summary>
    protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP
    {
        GameObject gameObject = new GameObject("_HTTP_Log_Object");
        DontDestroyOnLoad(gameObject);
        // ms_Inst is assigned before Init runs. Code reached from Init that reads baseInstance
        // therefore gets this instance back and does not start a second creation.
        ms_Inst = gameObject.AddComponent<InstanceT>();
        ms_Inst.Init();
        return ms_Inst as InstanceT;
    }

    /// <summary>통신 담당하는 HTTP 인스턴스를 조회.</summary>
    /// <returns>The instance.</returns>
    public static HTTP baseInstance
    {
        get
        {
            // Lazy creation: the first access of any static request method builds the HTTP
            // component, and later accesses reuse it.
            if (ms_Inst == null)
            {
                CreateInstance<HTTP>();
            }
            return ms_Inst as HTTP;
        }
    }

    /// <summary>
    /// Picks the server addresses from one of two sources, depending on AssetBundleManager's
    /// isUsingNonAssetString flag. Both addresses always come from the same source, so the secure
    /// and plain addresses stay paired. It runs once per created instance, straight after
    /// AddComponent.
    /// </summary>
    protected virtual void Init()
    {
        if (AssetBundleManager.instance.isUsingNonAssetString)
        {
            secureURL = Glocalization.instance.server.secureHttpServerIP;
            URL = Glocalization.instance.server.httpServerIP;
        }
        else
        {
            secureURL = AssetBundleManager.instance.secureHttpServerIP;
            URL = AssetBundleManager.instance.httpServerIP;
        }
    }

    /// <summary>로컬 값 암복호화에 사용하는 Aes.</summary>
    public Aes aes
    {
        get
        {
            // Built on first access. All the encrypted properties below share this one cipher for
            // both storing and reading.
            if (_aes == null)
            {
                _aes = new Aes();
            }
            return _aes;
        }
    }

    /// <summary>고유키.</summary>
    public long accountSeq
    {
        get
        {
            long acountSeq = 0;

            // Decrypts the stored text and parses it as a long. If the text does not parse,
            // TryParse leaves the out value at 0, so a bad or missing value reads as 0 instead of
            // throwing.
            long.TryParse(aes.Decrypt(this._accountSeq),
                         out acountSeq);
            return acountSeq;
        }
        set
        {
            // Stores the decimal text of the number in encrypted form. For example, 12345 is
            // stored as the cipher text of "12345" and comes back as 12345 through the getter.
            this._accountSeq = aes.Encrypt(
                                           value.ToString()
                                           );
        }
    }

    /// <summary>계정당 하나의 토큰.</summary>
    public long token
    {
        get
        {
            long token = 0;
            // Same decrypt-then-parse path as accountSeq. Text that does not parse reads as 0, and
            // that 0 would then be sent in every request body.
            long.TryParse(aes.Decrypt(this._token),
                         out token);
            return token;
        }
        set
        {
            if (aes == null)
            {
                if (Glocalization.instance.spec.isDebugLog) Debug.Log("AES is NULL!!!!!!!!!!!!!!!");
            }
            // Encrypts the decimal text of the token. Request methods read it back through the
            // getter each time they build a body.
            this._token = aes.Encrypt(value.ToString());
        }
    }

    /// <summary>이전 서버 Security Token.</summary>
    public long preSecurityToken
    {
        get
        {
            return _preSecurityToken;
        }
        set
        {
            _preSecurityToken = value;
        }
    }

    /// <summary>암복호화에 사용하는 키. 프로토콜로 받은 키를 저장해서 사용하여 암복호화 합니다.</summary>
    public string cryptoKey
    {
        get
        {
            // Decrypted on every read. The short SendPacket overload reads it for each request, so
            // a newly set key takes effect from the next send onward.
            return aes.Decrypt(_cryptoKey);
        }
        set
        {
            // Encrypted with the local cipher before storing, so the raw session key is only held
            // for the length of a read.
            _cryptoKey = aes.Encrypt(value);

        }
    }
    /// <summary>암복호화에 사용하는 초기화 벡터. 프로토콜로 받은 값을 저장해서 사용하여 암복호화 합니다.</summary>
    public string initialVector
    {
        get
        {
            // Read together with cryptoKey for each encrypted send. If either one reads back
            // empty, SendPacket falls back to plain JSON.
            return aes.Decrypt(_initialVector);
        }
        set
        {
            _initialVector = aes.Encrypt(value);
        }
    }

    /// <summary>로그인 상태인지 확인하는 변수.</summary>
    public bool isLogin
    {
        get
        {
            return _isLogin;
        }
        set
        {
            _isLogin = value;
        }
    }

    /// <summary>
    /// Turns the running platform into the AppOs header value. Android gives its enum name
    /// "Android", the iPhone player gives "IOS", and every other platform, the editor included,
    /// falls back to "Android".
    /// </summary>
    private string GetAppOs()
    {                
        if (Application.platform == RuntimePlatform.Android)
        {
            return RuntimePlatform.Android.ToString();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "IOS";
        }

        return RuntimePlatform.Android.ToString();
    }

    public string compulsionKey
    {
        get
        {
            return _compulsionKey;
        }
    }

    /// <summary>
    /// Builds a fresh header table for each request. isCrypto switches Accept and Content-Type
    /// between the crypto+json and plain json media types, which tells the server whether the body
    /// is encrypted. isCompulsion picks the PackVersion value. SendPacket in this class always
    /// passes false, so its requests carry "a".
    /// </summary>
    public Hashtable getHeader(bool isCrypto, bool isCompulsion)
    {
        Hashtable header = new Hashtable();
        if (isCrypto)
        {
            header["Accept"] = "application/crypto+json";
            header["Content-Type"] = "application/crypto+json";
        }
        else
        {
            header["Accept"] = "application/json";
            header["Content-Type"] = "application/json";
        }


        header["AppOs"] = GetAppOs();
        // The app version comes from OSPlatform for each request rather than being cached here.
        header["AppVersion"] = OSPlatform.instance.GetAppVersion();


        if (isCompulsion == true)
        {
            header["PackVersion"] = compulsionKey;
        }
        else
        {
            header["PackVersion"] = "a";
        }

        return header;
    }

    /// <summary>
    /// Writes the accountSeq property into a JSON object the caller has already opened. The value
    /// is read fresh from baseInstance, so it reflects the latest setter call.
    /// </summary>
    public static void PushAccuntSeq(JsonWriter targetJson)
    {
        targetJson.WritePropertyName(eParameter.accountSeq.ToString());
        targetJson.Write(baseInstance.accountSeq);
    }
    /// <summary>
    /// Writes the token property into a JSON object the caller has already opened, decrypting the
    /// stored token at the moment of writing.
    /// </summary>
    public static void PushToken(JsonWriter targetJson)
    {
        targetJson.WritePropertyName(eParameter.token.ToString());
        targetJson.Write(baseInstance.token);
    }

    /// <summary>
    /// Writes channelCd, taken from Glocalization's server settings. InviteFor360 writes the same
    /// property name itself with a code passed in by the caller.
    /// </summary>
    public static void PushChannelCD(JsonWriter targetJson)
    {
        targetJson.WritePropertyName("channelCd");
        targetJson.Write(Glocalization.instance.server.channeldCode);
    }

    /// <summary>요청한 URL을 생성 pull URL.</summary>
    /// <returns>The full UR.</returns>
    /// <param name="url">URL.</param>
    public static string MakeFullURL(string url)
    {
        // Plain concatenation onto the non-secure base address. For example, "/user/car/list/"
        // becomes URL followed by "/user/car/list/".
        return baseInstance.URL + url;
    }

    /// <summary>
    /// The core send. It encodes the body as UTF-8, encrypting it first when isCrypto is set and
    /// both the key and IV are non-empty. Creating the WWW starts the POST at once. The request
    /// delegate then runs as a coroutine on this component, so the handler can yield on that WWW
    /// and read the response together with the sender it was given.
    /// </summary>
    protected void SendPacket(string url
                                , string data
                                , OnRequest request
                                , GameObject sender
                                , bool isCrypto
        , string _cryptoKey
        , string _initalVector
                                )
    {        
        byte[] postData = null;

        if (isCrypto)
        {
            // A missing key or IV downgrades the request to plain JSON instead of failing.
            // isCrypto must be reset here because getHeader reads it below, so the headers then
            // say application/json and match the unencrypted body.
            if (string.IsNullOrEmpty(_cryptoKey) || string.IsNullOrEmpty(_initalVector))
            {
                isCrypto = false;
                postData = Encoding.UTF8.GetBytes(data);
            }
            else
            {
                // A new cipher is built from the session key and IV for each request. The
                // encrypted text, not raw cipher bytes, is what gets UTF-8 encoded and posted.
                Aes aes = new Aes(_cryptoKey, _initalVector);
                string encryptData = aes.Encrypt(data);
                postData = Encoding.UTF8.GetBytes(encryptData);                
            }
        }
        else
        {
            postData = Encoding.UTF8.GetBytes(data);
        }

        // The headers come from baseInstance rather than this. Those are the same object whenever
        // the instance was created through baseInstance.
        WWW www = new WWW(url, postData, baseInstance.getHeader(isCrypto, false));

        if (www == null)
        {
            if (Glocalization.instance.spec.isDebugLog) Debug.Log("SendPacket www is Null Pointer");
        }
        // The coroutine belongs to this DontDestroyOnLoad component, not to the sender, so it
        // keeps running when scenes change.
        StartCoroutine(request(www, sender));
    }

    /// <summary>
    /// Convenience overload that decrypts the stored session key and IV and forwards them. Every
    /// static request method in this class sends through this overload.
    /// </summary>
    protected void SendPacket(string url
                              , string data
                              , OnRequest request
                              , GameObject sender
                              , bool isCrypto
                              )
    {
        SendPacket(url, data, request, sender, isCrypto, cryptoKey, initialVector);
    }

    /// <summary>
    /// Posts the nickname and profile image URL from SocialPlatformDataBase's userData under
    /// userInfoReq, encrypted. Here token is written before accountSeq; the server reads them by
    /// name, so the order only changes the text of the body.
    /// </summary>
    public static void UpdateUserInfo(GameObject sender, OnRequest request)
    {
        // Without a callback there would be nothing for SendPacket to start, so the request is
        // refused up front. Debug.Break pauses play in the editor to make the mistake visible.
        // Every sender below repeats this same guard.
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/info/update/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("userInfoReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName("nickName");
        postJson.Write(SocialPlatformDataBase.instance.userData.nickName);
        postJson.WritePropertyName("pictureUrl");
        postJson.Write(SocialPlatformDataBase.instance.userData.profileImageUrl);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Sends only the session identifiers, wrapped in tireCheckReq and encrypted. The callback has
    /// to read any result from the response.
    /// </summary>
    public static void TireCheckReq(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/tire/check/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("tireCheckReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Requests the car list, with the body {carReq:{accountSeq, token}}. The wrapper name carReq
    /// is shared with the select, upgrade, tune and compensate list calls.
    /// </summary>
    public static void CarReq(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/car/list/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("carReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);        
    }

    /// <summary>
    /// Selects a car by both its number and its sequence. Only the number is shifted. For example,
    /// carNo 0 and carSeq 5012 post carNo 1 and carSeq 5012.
    /// </summary>
    public static void SelectCar(GameObject sender, OnRequest request, int carNo, long carSeq)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/car/select/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("carReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        // The number sent is one above the argument. Most carNo and characterNo fields in this
        // class get the same shift, so callers pass the unshifted number and must not add one
        // themselves.
        postJson.Write(carNo + 1);
        postJson.WritePropertyName("carSeq");
        postJson.Write(carSeq);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);        
    }

    /// <summary>
    /// Upgrades the car identified only by carSeq, sent unchanged under carReq.
    /// </summary>
    public static void UpgradeCar(GameObject sender, OnRequest request, long carSeq)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/car/upgrade/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("carReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carSeq");
        postJson.Write(carSeq);     
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Sends carSeq and tuneType as given, with no shift on either, to the tune endpoint under
    /// carReq.
    /// </summary>
    public static void Tune(GameObject sender, OnRequest request, long carSeq, int tuneType)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/car/tune/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("carReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carSeq");
        postJson.Write(carSeq);
        postJson.WritePropertyName("tuneType");
        postJson.Write(tuneType);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }


    /// <summary>
    /// Requests the character list. Apart from the path, it differs from CarReq only in the wrapper
    /// name characterReq.
    /// </summary>
    public static void CharacterList(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/character/list/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("characterReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Selects a character. characterNo is shifted by one as car numbers are, so an argument of 2
    /// posts characterNo 3.
    /// </summary>
    public static void SelectCharacter(GameObject sender, OnRequest request, int characterNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/character/select/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("characterReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("characterNo");
        postJson.Write(characterNo + 1);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Unlocks through the shop, keyed by missionNo. Unlike car numbers, missionNo is sent exactly
    /// as given.
    /// </summary>
    public static void UnLockCar(GameObject sender, OnRequest request
                                 , long missionNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/car/unlock/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("missionNo");
        postJson.Write(missionNo);

        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// The buy-to-unlock path identifies the car by number, shifted by one, rather than by mission
    /// as UnLockCar does.
    /// </summary>
    public static void UnLockBuyCar(GameObject sender, OnRequest request
                                    , int carNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/car/unlockbuy/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);

        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Despite the method name, this posts to the car compensate path under carReq with only the
    /// session identifiers, and returns whatever that path lists.
    /// </summary>
    public static void TradeTrophyList(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/car/compensate/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("carReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Trades one car for another. Both car numbers are shifted by one, while the junk car's
    /// sequence and the compensateClass string go as given. For example, buy_carNo 3 and junk_carNo
    /// 0 post carNo 4 and junkCarNo 1.
    /// </summary>
    public static void TradeBuyCar(GameObject sender, OnRequest request
                                   , int buy_carNo, int junk_carNo, long junk_carSeq, string compensateClass)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/car/compensate/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        postJson.Write(buy_carNo + 1);
        postJson.WritePropertyName("junkCarSeq");
        postJson.Write(junk_carSeq);
        postJson.WritePropertyName("junkCarNo");
        postJson.Write(junk_carNo + 1);
        postJson.WritePropertyName("compensateClass");
        postJson.Write(compensateClass);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Starts a run for the car given by sequence and by number. Only the number is shifted, so
    /// carNo 2 posts 3.
    /// </summary>
    public static void GameStart(GameObject sender, OnRequest request
                                 , long carSeq, int carNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/game/start/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("gameStartReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carSeq");
        postJson.Write(carSeq);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Reports a finished run under gameFinishReq. It sends the mode string, the shifted car
    /// number, run statistics written as longs in a fixed order, the used-skill list as one string,
    /// and the versus opponent and match numbers.
    /// </summary>
    public static void GameEnd(GameObject sender, OnRequest request, string gameMode, int carNo
        , long x, long y, long distance, long speed, long point, long combo, long gold, long score
        , long raceValue, long crashCnt, long maxSpeedCrashCnt, long carDestroyCnt, long jumpCnt, string useSkillListNo
        , long chacha, long versusAccountSeq, long matchNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/game/finish/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("gameFinishReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("gameMode");
        postJson.Write(gameMode);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        postJson.WritePropertyName("x");
        postJson.Write(x);
        postJson.WritePropertyName("y");
        postJson.Write(y);
        postJson.WritePropertyName("distance");
        postJson.Write(distance);
        postJson.WritePropertyName("speed");
        postJson.Write(speed);
        postJson.WritePropertyName("point");
        postJson.Write(point);
        postJson.WritePropertyName("combo");
        postJson.Write(combo);
        postJson.WritePropertyName("gold");
        postJson.Write(gold);
        postJson.WritePropertyName("score");
        postJson.Write(score);
        postJson.WritePropertyName("raceValue");
        postJson.Write(raceValue);
        postJson.WritePropertyName("crashCnt");
        postJson.Write(crashCnt);
        postJson.WritePropertyName("maxSpeedCrashCnt");
        postJson.Write(maxSpeedCrashCnt);
        postJson.WritePropertyName("carDestroyCnt");
        postJson.Write(carDestroyCnt);
        postJson.WritePropertyName("jumpCnt");
        postJson.Write(jumpCnt);
        postJson.WritePropertyName("useSkillListNo");
        postJson.Write(useSkillListNo);
        postJson.WritePropertyName("chacha");
        postJson.Write(chacha);
        postJson.WritePropertyName("versusAccountSeq");
        postJson.Write(versusAccountSeq);
        postJson.WritePropertyName("matchNo");
        postJson.Write(matchNo);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Posts to the same finish path as GameEnd with the same fields, plus rivalWinCount written
    /// after jumpCnt. The two methods differ only in that field.
    /// </summary>
    public static void GameEnd_Season2(GameObject sender, OnRequest request, string gameMode, int carNo
        , long x, long y, long distance, long speed, long point, long combo, long gold, long score
        , long raceValue, long crashCnt, long maxSpeedCrashCnt, long carDestroyCnt, long jumpCnt, string useSkillListNo
        , long chacha, long versusAccountSeq, long matchNo
        , int rivalWinCount)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/game/finish/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("gameFinishReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("gameMode");
        postJson.Write(gameMode);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        postJson.WritePropertyName("x");
        postJson.Write(x);
        postJson.WritePropertyName("y");
        postJson.Write(y);
        postJson.WritePropertyName("distance");
        postJson.Write(distance);
        postJson.WritePropertyName("speed");
        postJson.Write(speed);
        postJson.WritePropertyName("point");
        postJson.Write(point);
        postJson.WritePropertyName("combo");
        postJson.Write(combo);
        postJson.WritePropertyName("gold");
        postJson.Write(gold);
        postJson.WritePropertyName("score");
        postJson.Write(score);
        postJson.WritePropertyName("raceValue");
        postJson.Write(raceValue);
        postJson.WritePropertyName("crashCnt");
        postJson.Write(crashCnt);
        postJson.WritePropertyName("maxSpeedCrashCnt");
        postJson.Write(maxSpeedCrashCnt);
        postJson.WritePropertyName("carDestroyCnt");
        postJson.Write(carDestroyCnt);
        postJson.WritePropertyName("jumpCnt");
        postJson.Write(jumpCnt);
        postJson.WritePropertyName("rivalWinCount");
        postJson.Write(rivalWinCount);
        postJson.WritePropertyName("useSkillListNo");
        postJson.Write(useSkillListNo);
        postJson.WritePropertyName("chacha");
        postJson.Write(chacha);
        postJson.WritePropertyName("versusAccountSeq");
        postJson.Write(versusAccountSeq);
        postJson.WritePropertyName("matchNo");
        postJson.Write(matchNo);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Uses an item by its long code, sent unshifted under useItemReq.
    /// </summary>
    public static void UseItem(GameObject sender, OnRequest request
                               , long itemCode)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/item/use/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("useItemReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("itemCode");
        postJson.Write(itemCode);

        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    //지난 주 함께 달렸어요 랭킹(with Wrapped)
    public static void PrevWeekRankReward(GameObject sender, OnRequest request, System.Collections.Generic.List<SocialPlatformData.SocialPlatformFriendData> friendList)
    {
        if (Glocalization.instance.spec.isDebugLog) Debug.Log("////////////////////********************RankListUnity///////////");

        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/ranking/previous/reward/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("rankReq");
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("friendsUserIds");
        // The array lists the player's own game server id first, then each friend's id in list
        // order. With an empty friend list it still holds the player's id, and a null list throws
        // in the foreach.
        postJson.WriteArrayStart();

        //자기자신의 아이디 넣기
        postJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);

        //친구들 모든 아이디 리스트 넣기
        foreach (SocialPlatformData.SocialPlatformFriendData friendData in friendList)
        {
            postJson.Write(friendData.gameServerUserID);
        }

        postJson.WriteArrayEnd();
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        if (Glocalization.instance.spec.isDebugLog) Debug.Log("[HTTP::RankList] Send : " + url);

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Same body as PrevWeekRankReward, sent to the current ranking list path. The id array again
    /// starts with the player's own id.
    /// </summary>
    public static void RankList(GameObject sender, OnRequest request, System.Collections.Generic.List<SocialPlatformData.SocialPlatformFriendData> friendList)
    {
        if (request == null)
		{
			Debug.LogError("request delegate not available");
			Debug.Break();
			return;
		}
		string url = baseInstance.URL + "/ranking/current/list/";
		JsonWriter postJson = new JsonWriter();
		postJson.WriteObjectStart();
		postJson.WritePropertyName("rankReq");
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
		postJson.WritePropertyName("friendsUserIds");
		postJson.WriteArrayStart();

        //자기자신의 아이디 넣기
		postJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);

        //친구들 모든 아이디 리스트 넣기
		foreach (SocialPlatformData.SocialPlatformFriendData friendData in friendList)
		{
			postJson.Write(friendData.gameServerUserID);
		}

		postJson.WriteArrayEnd();
		postJson.WriteObjectEnd();
		postJson.WriteObjectEnd();

        if (Glocalization.instance.spec.isDebugLog) Debug.Log("[HTTP::RankList] Send : " + url);

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Same rankReq body and id array as RankList, sent to the previous-week list path, without the
    /// debug log lines.
    /// </summary>
    public static void PrevWeekRankUnity(GameObject sender, OnRequest request, System.Collections.Generic.List<SocialPlatformData.SocialPlatformFriendData> friendList)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/ranking/previous/list/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("rankReq");
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("friendsUserIds");
        postJson.WriteArrayStart();

        //자기자신의 아이디 넣기
        postJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);

        //친구들 모든 아이디 리스트 넣기
        foreach (SocialPlatformData.SocialPlatformFriendData friendData in friendList)
        {
            postJson.Write(friendData.gameServerUserID);
        }

        postJson.WriteArrayEnd();
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Buys and uses an item in one call. It shares the useItemReq wrapper with UseItem, but the
    /// itemCode here is an int.
    /// </summary>
    public static void BuyUseItem(GameObject sender, OnRequest request
                                  , int itemCode)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/item/buyuse/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("useItemReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("itemCode");
        postJson.Write(itemCode);

        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Rebuys an item through the shop under shopReq. The code is passed through unshifted.
    /// </summary>
    public static void ReBuyToolBox(GameObject sender, OnRequest request
                                    , int itemCode)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/item/rebuy/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("itemCode");
        postJson.Write(itemCode);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Plain shop purchase of an item by code, with the same body shape as ReBuyToolBox but a
    /// different path.
    /// </summary>
    public static void BuyItem(GameObject sender, OnRequest request
                               , int itemCode)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/item/buy/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("itemCode");
        postJson.Write(itemCode);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Asks the shop for its item list with only the session identifiers.
    /// </summary>
    public static void GetItemList(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/item/list/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Buys a character. The long characterNo is shifted by one like the other character and car
    /// numbers.
    /// </summary>
    public static void BuyCharacter(GameObject sender, OnRequest request
                                    , long characterNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/character/buy/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("characterNo");
        postJson.Write(characterNo + 1);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Calls Loading.Create before the body is built. Unlike most senders, it writes token before
    /// accountSeq, shifts lCarNo by one, and sends bRetry as a JSON boolean.
    /// </summary>
    public static void GotYa_EventCarStart(GameObject sender, OnRequest request, long lCarNo, bool bRetry)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        Loading.Create("");

        string url = baseInstance.URL + "/shop/car/gacha/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName("carNo");
        postJson.Write(lCarNo + 1);
        postJson.WritePropertyName("retry");
        postJson.Write(bRetry);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Buys a car by number, with the long carNo shifted by one.
    /// </summary>
    public static void BuyCar(GameObject sender, OnRequest request
                              , long carNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/car/buy/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Sends a tire gift to another account. targetAccountSeq is sent unchanged and isDormancy as a
    /// JSON boolean.
    /// </summary>
    public static void SendGiftTire(GameObject sender, OnRequest request
                                    , long targetAccountSeq, bool isDormancy)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/tire/present/send/";

        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("tireReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName("targetAccountSeq");
        postJson.Write(targetAccountSeq);
        postJson.WritePropertyName("isDormancy");
        postJson.Write(isDormancy);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Lists received tire gifts under tireReq with only the session identifiers.
    /// </summary>
    public static void GiftList(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/tire/present/list/";

        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("tireReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Claims several gifts in one request. The body holds the given present sequences as an array
    /// of numbers.
    /// </summary>
    public static void RecvAllTire(GameObject sender, OnRequest request
                                   , long[] presentSeqs)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/tire/present/recvAll/";

        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("tireReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName("presentSeqs");
        postJson.WriteArrayStart();
        // Each sequence is written in array order. An empty array sends [], and a null array
        // throws in the foreach before anything is sent.
        foreach (long presentSeq in presentSeqs)
        {
            postJson.Write(presentSeq);
        }
        postJson.WriteArrayEnd();
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Claims a single gift by presentSeq, the one-item form of RecvAllTire.
    /// </summary>
    public static void RecvGiftTire(GameObject sender, OnRequest request
                                    , long presentSeq)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/tire/present/recv/";

        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("tireReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName("presentSeq");
        postJson.Write(presentSeq);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Lists invitations with only the session identifiers, under invitationReq.
    /// </summary>
    public static void InvitationList(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/invitation/list/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("invitationReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Invites the given user id. The channel code comes from Glocalization through PushChannelCD.
    /// </summary>
    public static void Invite(GameObject sender, OnRequest request, string targetUserId)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/invitation/invite/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("invitationReq");
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("targetUserId");
        postJson.Write(targetUserId);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }
    /// <summary>
    /// Same path and wrapper as Invite, but the channel code is taken from the caller instead of
    /// Glocalization.
    /// </summary>
    public static void InviteFor360(GameObject sender, OnRequest request, string targetUserKey, string channelCD)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/invitation/invite/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("invitationReq");
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);

        // Written by hand under the same property name PushChannelCD uses, so the server sees one
        // channelCd field.
        postJson.WritePropertyName("channelCd");
        postJson.Write(channelCD);

        postJson.WritePropertyName("targetUserId");
        postJson.Write(targetUserKey);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Sets whether gifts may be received. allow is sent as a JSON boolean under allowReq.
    /// </summary>
    public static void AbleRecvGift(GameObject sender, OnRequest request
                                    , bool allow)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/setting/present/allow/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("allowReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("allow");
        postJson.Write(allow);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }


    /// <summary>
    /// Sends the agreement flag under infoReq to the profile display agreement path.
    /// </summary>
    public static void AblePrivacyAgree(GameObject sender, OnRequest request, bool isAgreement)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/info/profile/display/agree/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("infoReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("agreement");
        // The flag goes as a string, not a JSON boolean: true becomes "Y" and false becomes "N".
        postJson.Write(isAgreement ? "Y" : "N");
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Sets the boast option under boastReq, with the session identifiers and the boastReject flag.
    /// </summary>
    public static void AbleBoast(GameObject sender, OnRequest request
                                 , bool reject)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/user/boast/set/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("boastReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        // The value sent under boastReject is the reject argument as given.
        postJson.WritePropertyName("boastReject");
        postJson.Write(reject);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Exchanges for gold by exchangeNo, sent as given without a shift.
    /// </summary>
    public static void ExChangeGold(GameObject sender, OnRequest request
                                    , int exchangeNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/gold/exchange/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("exchangeNo");
        postJson.Write(exchangeNo);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Same shape as ExChangeGold, sent to the tire exchange path.
    /// </summary>
    public static void ExChangeTire(GameObject sender, OnRequest request
                                    , int exchangeNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/shop/tire/exchange/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("exchangeNo");
        postJson.Write(exchangeNo);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Marks the review event complete, sending only the session identifiers under eventReq.
    /// </summary>
    public static void EventReview(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/event/review/complete/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("eventReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Checks the service state before any session exists. It sends no identifiers.
    /// </summary>
    public static void CheckService(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/service/inspection/check/";

        if (Glocalization.instance.spec.isDebugLog) Debug.Log("[HTTP::CheckService] Send : " + url);
        JsonWriter postJson = new JsonWriter();
        // The body is just {}. With isCrypto false it goes out as plain JSON under
        // application/json headers, so it works before any session key has been received.
        postJson.WriteObjectStart();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, false);
    }

    /// <summary>
    /// Fetches the notice in the same way as CheckService: an empty object, sent unencrypted.
    /// </summary>
    public static void Notice(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/service/notice/get/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, false);
    }

    /// <summary>
    /// Lists versus matches with only the session identifiers, under versusReq.
    /// </summary>
    public static void GetVersusList(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/versus/list/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("versusReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Gives up the versus match identified by matchNo.
    /// </summary>
    public static void VersusGiveUp(GameObject sender, OnRequest request
                                    , long matchNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/versus/giveup/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("versusReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("matchNo");
        postJson.Write(matchNo);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Claims a versus reward. It sends the mode string, matchNo and the opponent's account
    /// sequence as given.
    /// </summary>
    public static void VersusReward(GameObject sender, OnRequest request, string gameMode, long matchNo, long versusAccountSeq)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/play/versus/reward/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("versusReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("gameMode");
        postJson.Write(gameMode);
        postJson.WritePropertyName("matchNo");
        postJson.Write(matchNo);
        postJson.WritePropertyName("versusAccountSeq");
        postJson.Write(versusAccountSeq);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Sets whether versus play is allowed. It reuses the allowReq wrapper of AbleRecvGift with a
    /// different path.
    /// </summary>
    public static void VersusAble(GameObject sender, OnRequest request, bool allow)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/setting/versus/allow/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("allowReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("allow");
        postJson.Write(allow);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }


    /// <summary>
    /// Returns an address to open instead of sending anything. The JSON {token, channelCd,
    /// channelId} is encrypted with the session key and IV and appended right after the fixed query
    /// prefix. Unlike the other address builders, this one carries no accountSeq.
    /// </summary>
    public static string CouponUrl(string kakaoId)
    {
        string url = "http://coupon-webview.example/coupon/form?couponReq=/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("channelId");
        postJson.Write(kakaoId);
        postJson.WriteObjectEnd();

        // The key and IV are read from HTTP.instance rather than baseInstance. The same holds for
        // each address builder below.
        Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
        string data = aes.Encrypt(postJson.ToString());
        url += data;

        return url;
    }

    /// <summary>
    /// Fetches the grand prix state with only the session identifiers, under grandprixReq.
    /// </summary>
    public static void GrandPrixInfo(GameObject sender, OnRequest request)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/event/grandprix/info/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("grandprixReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);

    }

    /// <summary>
    /// Registers a grand prix result. carNo is shifted by one and the other ints are sent as given.
    /// The carDestory argument is written under the property name carDestroy.
    /// </summary>
    public static void GrandPrixRegist(GameObject sender, OnRequest request, int carNo, int score, int chacha, int gold, int carDestory, int distance)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }
        string url = baseInstance.URL + "/event/grandprix/regist/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("grandprixReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        postJson.WritePropertyName("score");
        postJson.Write(score);
        postJson.WritePropertyName("chacha");
        postJson.Write(chacha);
        postJson.WritePropertyName("gold");
        postJson.Write(gold);
        postJson.WritePropertyName("carDestroy");
        postJson.Write(carDestory);
        postJson.WritePropertyName("distance");
        postJson.Write(distance);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Builds an event address by appending the player's game server user id from userData,
    /// unencrypted and with no session data.
    /// </summary>
    public static string ChaChaAwardRewardWebView()
    {
        return "http://event.view.example/m/event/9/?userId=" + SocialPlatformDataBase.instance.userData.gameServerUserID;
    }
    /// <summary>
    /// Same encrypted-query pattern as CouponUrl, sent to the grand prix info form path. It adds
    /// accountSeq, and channelId takes the given id.
    /// </summary>
    public static string GrandPrixInfoWebView(string kakaoId)
    {
        string url = baseInstance.URL + "/event/grandprix/infoForm?infoReq=/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("channelId");
        postJson.Write(kakaoId);
        postJson.WriteObjectEnd();

        Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
        string data = aes.Encrypt(postJson.ToString());
        url += data;

        return url;
    }

    /// <summary>
    /// Returns a fixed page address. Its parameters come separately from FortuneWebViewParam.
    /// </summary>
    public static string FortuneWebViewUrl()
    {
        return "http://event.view.example/m/event/7/view";
    }
    /// <summary>
    /// Builds a parameter string, not an address. The access token from SocialPlatform is encrypted
    /// with a fixed key and IV instead of the session ones. The other fields are fixed strings plus
    /// the userData userID.
    /// </summary>
    public static string FortuneWebViewParam()
    {
        Aes aes = new Aes("YOUR_AES_KEY", "YOUR_AES_IV");
        string xxTokenEnc = aes.Encrypt(SocialPlatform.instance.GetAssessToken());
        aes = null;

        // marketCode is "001" on every platform except the iPhone player, which gets "002".
        string marketCode = "001";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            marketCode = "002";

        StringBuilder sbParam = new StringBuilder();
        sbParam.Append("gameCd="); sbParam.Append("chachacha");
        sbParam.Append("&accessToken="); sbParam.Append(xxTokenEnc);
        sbParam.Append("&userId="); sbParam.Append(SocialPlatformDataBase.instance.userData.userID);
        sbParam.Append("&clientId="); sbParam.Append("YOUR_CLIENT_ID");
        sbParam.Append("&sdkVer="); sbParam.Append("1.2.5");
        sbParam.Append("&channelCode="); sbParam.Append("003");
        sbParam.Append("&marketCode="); sbParam.Append(marketCode);
        return sbParam.ToString();
    }

    /// <summary>
    /// Encrypted-query address for the turbo event form. channelId here is the player's game server
    /// user id from userData, not an argument.
    /// </summary>
    public static string TurboWebView()
    {
        string url = baseInstance.URL + "/event/turbo/infoForm?infoReq=/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("channelId");
        postJson.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
        postJson.WriteObjectEnd();

        Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
        string data = aes.Encrypt(postJson.ToString());
        url += data;

        return url;
    }

    /// <summary>
    /// Same encrypted-query pattern, adding rouletteResultSeq as a JSON number after channelId.
    /// </summary>
    public static string GlobalRankRouletteRegist(string kakaoId, long rouletteResultSeq)
    {
        string url = baseInstance.URL + "/ladder/roulette/winner/regist?infoReq=/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("channelId");
        postJson.Write(kakaoId);

        postJson.WritePropertyName("rouletteResultSeq");
        postJson.Write(rouletteResultSeq);
        postJson.WriteObjectEnd();

        Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
        string data = aes.Encrypt(postJson.ToString());
        url += data;

        return url;
    }

    /// <summary>
    /// Encrypted-query address for the grand prix score form. The score goes in as its decimal
    /// string, so 1500 becomes "1500", whereas GrandPrixRegist writes numbers.
    /// </summary>
    public static string GrandPrixScoreWebView(int score, string kakaoId)
    {
        string url = baseInstance.URL + "/event/grandprix/registForm?infoReq=/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        PushToken(postJson);
        PushAccuntSeq(postJson);
        PushChannelCD(postJson);
        postJson.WritePropertyName("channelId");
        postJson.Write(kakaoId);
        postJson.WritePropertyName("score");
        postJson.Write(score.ToString());
        postJson.WriteObjectEnd();

        Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
        string data = aes.Encrypt(postJson.ToString());
        url += data;

        return url;
    }

    /// <summary>
    /// Buys a package by packageNo, sent as given with no shift.
    /// </summary>
    public static void BuyPackage(GameObject sender, OnRequest request, int packageNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/shop/package/buy/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("packageNo");
        postJson.Write(packageNo);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
        
    }

    /// <summary>
    /// Buys a class for a car. The long carNo is shifted by one, and the carClass string is sent as
    /// given.
    /// </summary>
    public static void BuyClass(GameObject sender, OnRequest request, long carNo, string carClass)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/shop/car/buyClass/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("shopReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        postJson.WritePropertyName("carClass");
        postJson.Write(carClass);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Grants an event car. carNo is shifted by one, and the body uses the eventReq wrapper.
    /// </summary>
    public static void GiveEventCar(GameObject sender, OnRequest request, int carNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/event/car/give/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("eventReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName("carNo");
        postJson.Write(carNo + 1);
        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Claims a return reward. The reward code comes from HTTP_DormancyReward's conversion of
    /// eType.
    /// </summary>
    public static void DormancyReward(GameObject sender, OnRequest request, CRSystem.eDormancyRewardType eType, int carNo)
    {
        if (request == null)
        {
            Debug.LogError("request delegate not available");
            Debug.Break();
            return;
        }

        string url = baseInstance.URL + "/tire/present/dormancyReward/";
        JsonWriter postJson = new JsonWriter();
        postJson.WriteObjectStart();
        postJson.WritePropertyName("tireReq");
        postJson.WriteObjectStart();
        postJson.WritePropertyName(eParameter.token.ToString());
        postJson.Write(baseInstance.token);
        postJson.WritePropertyName(eParameter.accountSeq.ToString());
        postJson.Write(baseInstance.accountSeq);

        postJson.WritePropertyName("returnUserRewardCode");
        // Only the Car type uses the carNo argument. For example, Car with carNo 4 posts carNo 5
        // and goldAmount 0, while any other type posts carNo 0 and goldAmount 10000 whatever carNo
        // was passed.
        postJson.Write(HTTP_DormancyReward.DormancyRewardTypeToServer(eType));
        if (CRSystem.eDormancyRewardType.Car == eType)
        {
            postJson.WritePropertyName("carNo");
            postJson.Write(carNo + 1);
            postJson.WritePropertyName("goldAmount");
            postJson.Write(0); //자동차를 받던 보상금은 무시하기로 했다.
        }else{
            postJson.WritePropertyName("carNo");
            postJson.Write(0);
            postJson.WritePropertyName("goldAmount");
            postJson.Write(10000);
        }

        postJson.WriteObjectEnd();
        postJson.WriteObjectEnd();

        baseInstance.SendPacket(url, postJson.ToString(), request, sender, true);
    }

    /// <summary>
    /// Response handler shape. SendPacket calls it with the WWW already in flight and the sender,
    /// then runs the returned enumerator as a coroutine, so the handler can yield on the WWW before
    /// reading it.
    /// </summary>
    public delegate IEnumerator OnRequest(WWW www, GameObject sender);
    /// <summary>
    /// Same shape as OnRequest with an extra HTTP_Recv.ResultHandle argument passed to the handler.
    /// </summary>
    public delegate IEnumerator OnRequestEx(WWW www, GameObject sender, HTTP_Recv.ResultHandle resultHandle);
}
