using UnityEngine;
using GameUIModule.TitleScene;
using System;

public class NoticeUrl : MonoBehaviour 
{
    public UILabel testLabel; // ui라벨
    public bool isDestory; // 웹으로 설정했을때 배경 아이콘 삭제 건
    public Title title;  // 불러올 html 사이트 일 경우에 url 
    public UICheckbox checkBox;
    public GameObject topLeft; // webView에서 나타낼 영역의 가로 최상단
    public GameObject bottomRight; // webView에서 나타낼 영역의 세로 최하단
    public UISprite checkSprite;
    string m_showKeyValue;
    string noticeUrl; 
    bool m_IsCheckGabDay;
    ResponseHandle.Handle m_ResponseHandle;

    void Awake()
    {
#if UNITY_ANDROID
        NNUtil.SetActive(gameObject, false);
#endif   
    }

    void Start()
    {   

    }

    void OnCheck()
    {
    }

    public void Show(string url, string param, bool destroy)
    {
        m_IsCheckGabDay = false;
        GameObject goPopup = GameObject.FindGameObjectWithTag("Popup");
        if( goPopup != null )
        {
            this.transform.parent = goPopup.transform;
            this.transform.localPosition = new Vector3( 0, 0, -20);
            this.transform.localRotation = Quaternion.identity;
            this.transform.localScale = Vector3.one;
        }

        _Show(url, param);
        isDestory = destroy;
    }

    public void Show(string url, bool destroy = true)
    {
        m_IsCheckGabDay = false;
        GameObject goPopup = GameObject.FindGameObjectWithTag("Popup");
        if(goPopup != null )
        {
            this.transform.parent = goPopup.transform;
            this.transform.localPosition = new Vector3( 0, 0, -20);
            this.transform.localRotation = Quaternion.identity;
            this.transform.localScale = Vector3.one;
        }      

        _Show(url);
        isDestory = destroy;
    }

    public bool Show(ResponseHandle.Handle handle, string url, string keyValue)
    {
        m_IsCheckGabDay = true;
        m_ResponseHandle = handle;
        m_showKeyValue = keyValue;

        if(GetGapDay() == false)
        {
            ResponseResult response = new ResponseResult();
            response.InitSuccess(null);
            m_ResponseHandle(response);
            m_ResponseHandle = null;
            return false;            
        }   

        _Show(url);

        return true;
    }

    bool GetGapDay()
    {
        string temp = PlayerPrefs.GetString(m_showKeyValue, "equal");
        if(temp == "equal")
        {
            return true;
        }
        DateTime lastDate = Convert.ToDateTime(temp);

        //오늘
        DateTime today = DateTime.Now;

        if (lastDate.Year == today.Year && lastDate.Month == today.Month && lastDate.Day == today.Day)
        {
            return false;
        }
        return true;
    }

    void OnExit()
    {
        if (m_IsCheckGabDay)
        {
            //저장
            if (checkBox.isChecked == true)
            {
                DateTime curDate = DateTime.Now;                
                PlayerPrefs.SetString(m_showKeyValue, curDate.ToString());
            }
#if UNITY_ANDROID
            OSPlatformData.DestroyWebViewData destroyData = OSPlatformFactory.CreateDestroyWebViewData(noticeUrl);
            OSPlatform.instance.DestroyWebView(destroyData);
            NNUtil.SetActive(this.gameObject, false);
#endif
        }
        else
        {
#if UNITY_ANDROID

            OSPlatformData.DestroyWebViewData destroyData = OSPlatformFactory.CreateDestroyWebViewData(noticeUrl);
            OSPlatform.instance.DestroyWebView(destroyData);
            NNUtil.SetActive(this.gameObject, false);
#endif
        }

        if(m_ResponseHandle != null)
        {
            ResponseResult response = new ResponseResult();
            response.InitSuccess(null);
            m_ResponseHandle(response);
            m_ResponseHandle = null;
        }
    }

    void OnWebViewExit()
    {
        if (isDestory == true)
        {
#if UNITY_ANDROID
            OSPlatformData.DestroyWebViewData destroyData = OSPlatformFactory.CreateDestroyWebViewData(noticeUrl);
            OSPlatform.instance.DestroyWebView(destroyData);
            DestroyImmediate(this.gameObject);
#endif
        }
    }

    public void _Show(string url)
    {
#if UNITY_ANDROID
        noticeUrl = url;
        NNUtil.SetActive(this.gameObject, true);  
       
        //해상도에 따른 비율 조정
        Vector3 mp;
        mp = new Vector3();

        UIRoot ur = this.transform.root.GetComponent<UIRoot>();
        mp.x = ur.activeHeight * ((float)Screen.width / (float)Screen.height);
        mp.y = ur.activeHeight;
        mp.z = 0;

        if (Glocalization.instance.spec.isDebugLog) 
        {
            Debug.Log("mp.x : " + mp.x + "mp.y : " + mp.y);
        }        

        float x = mp.x / 480f - 260f / mp.x; // 캔바스 사이즈가 480,320
        float y = mp.y / 320f - 260f / mp.y;
        this.transform.localScale = new Vector3( x, y, 1.0f);
        
        Camera camera = GOStatic.GetCamera(this.transform);
        // 웹뷰 사이즈 설정
        Vector3 topLeftXY = camera.WorldToScreenPoint(topLeft.transform.position);
        Vector3 bottomRightXY = camera.WorldToScreenPoint(bottomRight.transform.position);

        int x1 = (int)topLeftXY.x;
        int y1 = Screen.height - (int)topLeftXY.y;
        int x2 = (int)(bottomRightXY.x - x1);
        int y2 = Screen.height - (int)bottomRightXY.y - y1;

        OSPlatformData.CreateWebViewData webViewData = OSPlatformFactory.CreateCreateWebViewData(x1, y1, x2, y2, noticeUrl, null);
        OSPlatform.instance.CreateWebView(webViewData);
#endif
    }

    public void _Show(string url, string param)
    {
#if UNITY_ANDROID
        noticeUrl = url;
        NNUtil.SetActive(this.gameObject, true);
      
        //해상도에 따른 비율 조정
        Vector3 mp;
        mp = new Vector3();

        UIRoot ur = this.transform.root.GetComponent<UIRoot>();
        mp.x = ur.activeHeight * ((float)Screen.width / (float)Screen.height);
        mp.y = ur.activeHeight;
        mp.z = 0;

        if (Glocalization.instance.spec.isDebugLog) 
        {
            Debug.Log("mp.x : " + mp.x + "mp.y : " + mp.y);
        }

        float x = mp.x / 480f - 260f / mp.x; // 캔바스 사이즈가 480,320
        float y = mp.y / 320f - 260f / mp.y;
        this.transform.localScale = new Vector3(x, y, 1.0f);
        
        Camera camera = GOStatic.GetCamera(this.transform);
        // 웹뷰 사이즈 설정
        Vector3 topLeftXY = camera.WorldToScreenPoint(topLeft.transform.position);
        Vector3 bottomRightXY = camera.WorldToScreenPoint(bottomRight.transform.position);

        int x1 = (int)topLeftXY.x;
        int y1 = Screen.height - (int)topLeftXY.y;
        int x2 = (int)(bottomRightXY.x - x1);
        int y2 = Screen.height - (int)bottomRightXY.y - y1;

        OSPlatformData.CreateWebViewData webViewData = OSPlatformFactory.CreateCreateWebViewData(x1, y1, x2, y2, noticeUrl, param);
        OSPlatform.instance.CreateWebView(webViewData);
#endif
    }
}
