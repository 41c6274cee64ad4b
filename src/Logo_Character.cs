using UnityEngine;

/// <summary>
/// 로고 화면에서 게임 캐릭터의 모션을 표현하는 컴포넌트
/// </summary>
public class Logo_Character : MonoBehaviour
{
	public float logoAnim_StartTime;
	public float logoAnim_EndTime;
	
	public AudioSource logo_Sound;

	public int sprite_Num;			//텍스처 갯수.
	public int[] Anim_PlayTime;		//재생 시간.

	float logo_Timer;
	bool isAnimStart;

	int frame_Number;

	UITexture[] textureList;

	// Use this for initialization
	void Start()
	{
		logo_Sound.Play();

		isAnimStart = true;

		// 모든 텍스처를 기져와 첫번째 텍스처만 활성화 하고 나머지는 숨긴다
		textureList = GetComponentsInChildren<UITexture>();
		for ( int i = 0; i < textureList.Length; i++ )
		{
			// Only the first texture starts visible; later frames are turned on over it and never
			// turned off.
			NGUITools.SetActive(textureList[i].gameObject, i == 0);
		}
    }

	// Update is called once per frame
	void Update()
	{
		if (!isAnimStart)
		{
			return;
		}
		// 주인공 (ex. bomi) 이미지( 텍스처 ) Update는 아래 tmp 로
		logo_Timer += Time.deltaTime;
		UpdateAnimSprite();
	}

	void UpdateAnimSprite()
	{
		if ( logo_Timer >= logoAnim_EndTime )
		{
			isAnimStart = false;
			return;
		}

		// The index is clamped so that frame numbers past the last texture keep reading the last
		// entry of Anim_PlayTime, which must hold at least as many entries as there are textures.
		int idx = Mathf.Clamp( frame_Number, 0, textureList.Length-1 );

		// Anim_PlayTime is in milliseconds; for example, 0.25 s of elapsed time is 250 ms.
		if (logo_Timer* 1000f >= Anim_PlayTime[ idx ] )
		{
			frame_Number ++;

			int tmp = Mathf.Clamp(frame_Number, 0, textureList.Length -1 );
			NGUITools.SetActive( textureList[ tmp ].gameObject, true );
		}
    }
}
