/*
 * Moves a car sprite along a progress bar in step with a fraction read each frame, then switches
 * to blinking once that fraction falls. Start runs Init and then looks up the ItemGroup and
 * TimeAttackManager that Update reads from. In normal play the fraction comes from the next oil
 * length; in time attack it is the goal length, read only after the goal line is set. While isInit
 * is true the icon only ever moves forward. A drop in the fraction snaps the icon to the bar's end
 * and starts the blink, which lasts until Init is called again.
 */
using UnityEngine;

public class OilLengthUI : MonoBehaviour {

	public UISprite	carIcon;
	private float	prevLength;
	private ItemGroup itemGroup;
	private TimeAttackManager m_TimeAttackManager;

	public UISprite carIconW;
	public UISprite endIconW;

	public UISprite m_EndIcon;
	public UISprite m_TimeAttackEndIcon;

    public UISprite sideUI;
    public Color    sideUIColor;

    private float   delayTime;
    private bool    isInit;

    /// <summary>
    /// Pixel width of the bar; x = startPosition + imageLength * fraction, so a fraction of 0.5
    /// gives 105 + 141.5 = 246.5.
    /// </summary>
    private readonly float imageLength		= 283f;
    private readonly float startPosition    = 105f;

	void Start () 
	{
		Init();
		this.itemGroup = FindObjectOfType( typeof( ItemGroup ) ) as ItemGroup;
		this.m_TimeAttackManager = FindObjectOfType( typeof( TimeAttackManager ) ) as TimeAttackManager;
	}
	
	void Update () 
	{
        if( Player.instance.dsk || Player.instance.dsj )
            return ;
        float	diff;

		if( CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack )
		{
			diff = this.itemGroup.GetNextOilLength();
		}
		else 
		{
			if( this.m_TimeAttackManager.m_ItemManager.m_FirstSetGoalLine == false )
				return;
			diff = this.m_TimeAttackManager.m_ItemManager.GetGoalLength();
		}

        if( this.isInit )
        {
	        // Only a larger fraction moves the icon, so equal readings leave it where it is.
	        if( this.prevLength < diff )
	        {
	            Vector3	vec = this.carIcon.cachedTransform.localPosition;
		        vec.x = this.startPosition + this.imageLength * diff;
                this.carIcon.cachedTransform.localPosition = vec;
		        this.prevLength = diff;
	        }
	        else if( this.prevLength > diff )
	        {
                Vector3	vec = this.carIcon.cachedTransform.localPosition;
		        // A smaller fraction is taken as the end: the icon goes to 388, the same x as a
		        // fraction of 1.
		        vec.x = this.startPosition + this.imageLength;
                this.carIcon.cachedTransform.localPosition = vec;
                this.isInit = false;
	        }
        }
        else
        {
            this.delayTime += Time.deltaTime;
            // Resetting to 0 rather than subtracting 0.2 drops the extra time, so each toggle
            // comes after at least 0.2 seconds.
            if( this.delayTime >= 0.2f )
            {
                this.carIconW.enabled = !this.carIconW.enabled;
				if( CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack )
				{
                	this.endIconW.enabled = !this.endIconW.enabled;
				}
                this.delayTime = 0;
                // The side sprite turns white while the car warning is shown and takes sideUIColor
                // while it is hidden.
                this.sideUI.color = this.carIconW.enabled ? Color.white : this.sideUIColor;
            }
        }
	}

    public void Init()
    {
        Vector3	vec = this.carIcon.cachedTransform.localPosition;
        vec.x = this.startPosition;
        this.carIcon.cachedTransform.localPosition = vec;
        this.prevLength = 0;
        this.delayTime  = 0;
        this.carIconW.enabled   = false;
        this.endIconW.enabled   = false;
        this.sideUI.color       = Color.white;

        this.isInit = true;

		// Each mode hides the end icons it doesn't use; Update likewise skips endIconW in time
		// attack.
		if( CRSystem.instance.playLevel == CRSystem.ePlayLevel.TimeAttack )
		{
			NGUITools.SetActive( this.endIconW.gameObject, false );
			NGUITools.SetActive( this.m_EndIcon.gameObject, false );
		} 
		else 
		{
			NGUITools.SetActive( this.m_TimeAttackEndIcon.gameObject, false );
		}
    }
}
