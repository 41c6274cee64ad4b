/*
 * Builds the boast list on InitBoast and, on exit, sends the result manager to the change-rank
 * view.
 */
using UnityEngine;

public class BoastControl : MonoBehaviour
{
  public ResultManager m_ResultManager;
  public BoastScrollList m_BoastScrollList;

  public void InitBoast()
  {
    m_BoastScrollList.CreateBoastList();
  }

  private void OnExit()
  {
    m_ResultManager.ChangeViewResult(ResultManager.eResultState.ChangeRank);
  }
}
