using UnityEngine;

/// <summary>
/// The title's download gauge: follows the asset bundle manager's progress while it is shown.
/// </summary>
public class ContentsGauge : MonoBehaviour
{
	public UISlider gauge;
	public UILabel percentLabel;

	public void initContentsGauge()
	{
		gauge.sliderValue = 0f;
		percentLabel.text = "0%";
	}

	void Update()
	{
		float value = AssetBundleManager.instance.m_DownloadSliderValue;
		gauge.sliderValue = value;
		percentLabel.text = ((int)(value * 100f)).ToString() + "%";
	}
}
