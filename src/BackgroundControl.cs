/*
 * Shows the result screen's title labels for the current result state: a mode result shows the
 * mode and result name labels, and a total result shows only the total name label.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour
{
  // Each Label
  public enum eLabelType
  {
    ModeNameLabel,
    ResultNameLabel,
    TotalNameLabel,
    Max
  }

  /// <summary>
  /// Indexed by eLabelType, so it must hold at least Max entries in that order; any other state
  /// leaves the labels as they are.
  /// </summary>
  public UILabel[] m_Labels;

  public void SetTopTitleName(ResultManager.eResultState _state)
  {
    if (_state == ResultManager.eResultState.ModeResult)
    {
      NGUITools.SetActive(m_Labels[(int)eLabelType.ModeNameLabel].gameObject, true);
      NGUITools.SetActive(m_Labels[(int)eLabelType.ResultNameLabel].gameObject, true);
      NGUITools.SetActive(m_Labels[(int)eLabelType.TotalNameLabel].gameObject, false);
    }
    else if (_state == ResultManager.eResultState.TotalResult)
    {
      NGUITools.SetActive(m_Labels[(int)eLabelType.ModeNameLabel].gameObject, false);
      NGUITools.SetActive(m_Labels[(int)eLabelType.ResultNameLabel].gameObject, false);
      NGUITools.SetActive(m_Labels[(int)eLabelType.TotalNameLabel].gameObject, true);
    }
  }
}
