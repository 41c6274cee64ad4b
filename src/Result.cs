/*
 * Drives one result panel, either the per-mode panel (m_returnTotal set, pointing at the total
 * panel) or the total panel (m_returnTotal null). ShowResult fills the score labels and checks
 * whether the run reached the saved best. On a record it updates the ranking data and spawns the
 * new-record prefab; otherwise it plays this object's sound. On the total panel it also arms a
 * rank-change check; Update counts down a second, then builds the ChangeRank prefab with the
 * player and the compared entry.
 */
using UnityEngine;

public class Result : MonoBehaviour {

	public bool isDebug;
  public UILabel lbCombo;
  public UILabel lbCoin;
  public UILabel lbMoveLength;
  public UILabel lbCurrTotalScore;
  public UILabel lbBestTotalScore;
  public UILabel lbMyGold;
  public UILabel lbDistanceScore;
  public UILabel lbModeState;			// 모드이름
  public UILabel lbFinalScoreState;  	// 파이널 점수
  public UILabel lbJewelScore;
  public UILabel lbRivalClearCount;		// 불격파수
  public UILabel lbRivalClearSubject;
  public UILabel lbBonusName;
  public GameObject jewelScoreObjs;
  public GameObject chachaScoreObjs;
  public GameObject returnMenuObject;
  public GameObject newRecordPrefab;
  public GameObject m_returnTotal;
  public GameObject characterBonusPointObj;
  public UILabel characterBonusLabel;
  /// <summary>
  /// Set when a rank change is found; Update then counts m_ChangeRank_Timer down from one second
  /// and runs a builder, which clears it again.
  /// </summary>
  private bool CheckTime = false;
  private float m_ChangeRank_Timer = 1.0f;

  void CheckChangeRank()
  {
    CRSystem.RankData MyTotalRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);

    // Equal counts as reaching the record. A mode or total with no entry of the player's yet (a
    // first run) arms nothing.
    if (MyTotalRank != null && MyTotalRank.score <= Player.instance.totalResultScore)
    {
      CRSystem.RankData MyRank = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
      int TotalScore = CRSystem.instance.GetMyScore(Player.instance.totalResultScore);
      CRSystem.RankData TargetRank = CRSystem.instance.GetCompareRank(CRSystem.eRankType.Total, TotalScore);

      // A smaller rank number ranks higher, so the panel is armed only when the compared total
      // entry ranks above the player's current total entry.
      if (TargetRank != null && MyRank != null && TargetRank.rank < MyRank.rank)
      {
        CheckTime = true;
      }
    }
  }

  void CheckChangeRankByTimeAttack()
  {
    CRSystem.RankData MyRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);

    // In time attack the check runs only when the saved result is greater than this run's; an
    // equal or larger result, or no saved entry, arms nothing.
    if (MyRank != null && MyRank.score > Player.instance.totalResultScore)
    {
      CRSystem.RankData TargetRank = TimeAttackRankingDataBase.instance.GetCompareRank(Player.instance.totalResultScore);
      if (TargetRank != null && TargetRank.rank < MyRank.rank)
      {
        CheckTime = true;
      }
    }
  }

  void CreateChangeRankByTimeAttack()
  {
    CheckTime = false;
    CRSystem.RankData MyRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
    CRSystem.RankData TargetRank = TimeAttackRankingDataBase.instance.GetCompareRank(Player.instance.totalResultScore);

    // The panel is loaded from Resources on each call and parented beside this one at z -5, while
    // this panel is moved aside to x 1400.
    GameObject ChangeRankPrefab = Instantiate(Resources.Load("UI/Prefabs/InGame/ChangeRank")) as GameObject;

    ChangeRankPrefab.transform.parent = transform.parent.transform;
    ChangeRankPrefab.transform.localScale = Vector3.one;
    ChangeRankPrefab.transform.localPosition = new Vector3(0, 0, -5);

    ChangeRank cr = ChangeRankPrefab.GetComponent<ChangeRank>();
    cr.animation.Play();
    cr.resultObject = this;

    transform.localPosition = new Vector3(1400, 0, 0);
    // The player's entry takes the new result before sorting, so the rank label read afterwards is
    // the rank after the change.
    MyRank.score = Player.instance.totalResultScore;

    TimeAttackRankingDataBase.instance.SortRank();
    CarDynamicData MyCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);

    cr.myRank.nickName.text = MyRank.nickname.ToString();
    cr.myRank.score.text = TimeAttackRankingDataBase.instance.GetTimeToString(MyRank.score);
    cr.myRank.rank.text = MyRank.rank.ToString();
    cr.myRank.SetCarIcon(MyCarData, MyCarData.userCarClassType);
    cr.myRank.SetGrade(MyRank.grade);
    cr.myRank.LoadProfileImage(MyRank.imageUrl);

    cr.otherRank.nickName.text = TargetRank.nickname.ToString();
    cr.otherRank.score.text = TimeAttackRankingDataBase.instance.GetTimeToString(TargetRank.score);	// 다른친구 점수
    cr.otherRank.rank.text = TargetRank.rank.ToString();
    CarDynamicData OtherCarData = CarInfoManager.instance.GetCarDataByIndex(TargetRank.carNo);
    cr.otherRank.SetCarIcon(OtherCarData, TargetRank.carClass);
    cr.otherRank.SetGrade(TargetRank.grade);
    cr.otherRank.LoadProfileImage(TargetRank.imageUrl);
  }

  void CreateChangeRank()
  {
    CheckTime = false;
    CRSystem.RankData MyRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
    CRSystem.RankData MyTotalRank = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
    int TotalScore = CRSystem.instance.GetMyScore(Player.instance.totalResultScore);
    CRSystem.RankData TargetRank = CRSystem.instance.GetCompareRank(CRSystem.eRankType.Total, TotalScore);

    GameObject ChangeRankPrefab = Instantiate(Resources.Load("UI/Prefabs/InGame/ChangeRank")) as GameObject;

    ChangeRankPrefab.transform.parent = transform.parent.transform;
    ChangeRankPrefab.transform.localScale = Vector3.one;
    ChangeRankPrefab.transform.localPosition = new Vector3(0, 0, -5);

    ChangeRank cr = ChangeRankPrefab.GetComponent<ChangeRank>();
    cr.animation.Play();
    cr.resultObject = this;

    transform.localPosition = new Vector3(1400, 0, 0);
    // Both the mode entry and the total entry take the new scores before SortRankAll, so the
    // player's total rank shown below is the new one; the opponent keeps its entry's values.
    MyRank.score = Player.instance.totalResultScore;
    MyTotalRank.score = TotalScore;

    CRSystem.instance.SortRankAll();
    CarDynamicData MyCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);

    cr.myRank.nickName.text = MyRank.nickname.ToString();
    cr.myRank.score.text = TotalScore.ToString();
    cr.myRank.rank.text = MyTotalRank.rank.ToString();
    cr.myRank.SetCarIcon(MyCarData, MyCarData.userCarClassType);
    cr.myRank.SetGrade(MyRank.grade);
    cr.myRank.LoadProfileImage(MyRank.imageUrl);

    cr.otherRank.nickName.text = TargetRank.nickname.ToString();
    cr.otherRank.score.text = TargetRank.score.ToString();
    cr.otherRank.rank.text = TargetRank.rank.ToString();
    CarDynamicData OtherCarData = CarInfoManager.instance.GetCarDataByIndex(TargetRank.carNo);
    cr.otherRank.SetCarIcon( OtherCarData, TargetRank.carClass );
    cr.otherRank.SetGrade(TargetRank.grade);
    cr.otherRank.LoadProfileImage(TargetRank.imageUrl);
  }

  /// <summary>
  /// Refreshes the mode labels, then shows or hides the panel through ShowResult.
  /// </summary>
  public void Show( bool isShow ) {
    ModeTextLabel();
    ShowResult( isShow );
  }

  public void ShowResult( bool isShow ) {
    // Hiding only deactivates the object; everything below runs only when showing.
    NGUITools.SetActive( this.gameObject, isShow );

    if( isShow ) {
      Player p = Player.instance;

      ModeTextLabel();
      // Mode result: show the raw run statistics. Total result: check for a rank change instead,
      // by the time in time attack.
      if( m_returnTotal != null ) {//종합 결과에서 넘어가는 result이면 
        lbCombo.text = p.maxChaCombo.ToString();
        // The distance label shows the move length doubled and truncated, e.g. 12.7 becomes 25.
        lbMoveLength.text = ((int)(p.moveLength * 2f)).ToString( );
        lbCoin.text = p.coin.ToString();
        lbRivalClearCount.text = p.rivalWinCount.ToString();
      } else if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack) {
        CheckChangeRank();
      } else {
        CheckChangeRankByTimeAttack();
      }

      string scoreText = Localization.instance.Get("TotalScore");
      string currTotalScore = string.Format(scoreText, p.totalResultScore);
      int totalScore = 0;

      // The total panel replaces the raw run score with the total from GetMyScore, which later
      // steps reuse as totalScore.
      if (m_returnTotal == null)
      {
        totalScore = CRSystem.instance.GetMyScore(Player.instance.totalResultScore);
        currTotalScore = string.Format(scoreText, totalScore);
      }			// 랭킹반영된후의 총점

      lbCurrTotalScore.text = currTotalScore;

      // Gold and distance labels are optional and filled only when assigned.
      if (lbMyGold) {
        lbMyGold.text = PlayerDataBase.instance.goldAmount.ToString();
      }

      if (lbDistanceScore) {
        lbDistanceScore.text = p.moveDistance.ToString();
      }

      // Player.Clear runs after every label that reads the run state; anything later reads
      // Player.instance.totalResultScore after the clear.
      p.Clear();
      Input.multiTouchEnabled = false;

      CarDynamicData carDataInfo = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);


      //점수 체크

      int savedBestScore = 0;
      int bestScoreStr = Player.instance.totalResultScore;

      if (CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel) != null)
      {
        savedBestScore = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel).score;
      }
      else
      {
        savedBestScore = 0;
      }

      // On the total panel the saved best is the total entry's score instead, and the best label
      // shows the larger of the saved and new totals, e.g. saved 900 and new 1000 shows 1000; a
      // tie shows the saved value.
      if (m_returnTotal == null)
      {
        if (CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total) != null)
        {
          savedBestScore = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total).score;
        }
        else
        {
          savedBestScore = 0;
        }

        bestScoreStr = totalScore;

        if (lbBestTotalScore) {
          currTotalScore = string.Format(scoreText, savedBestScore);
          if (savedBestScore < totalScore)
          {
            currTotalScore = string.Format(scoreText, totalScore);
          }

          lbBestTotalScore.text = currTotalScore;
        }
      }

      //신규 데이터
      if( bestScoreStr >= savedBestScore ) {
        CRSystem.instance.m_isMyTotalRank = true;

        // The total panel recreates the total ranking entry; the mode panel writes the car and
        // score into its existing mode entry before recreating it, and skips both when no entry
        // exists.
        if ( m_returnTotal == null ) {
          CRSystem.instance.CreateRank(CRSystem.eRankType.Total);
        }
        else {
          CRSystem.RankData rankdata = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
          if ( rankdata != null ) {
            rankdata.carNo = carDataInfo.index;
						rankdata.carClass = carDataInfo.userCarClassType;
            rankdata.score = Player.instance.totalResultScore ;
            CRSystem.instance.CreateRank(CRSystem.instance.playLevel );
          }
        }

        if (Glocalization.instance.spec.isDebugLog) {
          Debug.Log( "Create BestScore" );
        }

        GameObject _newRecord = Instantiate( newRecordPrefab ) as GameObject;
        // Tells the record prefab whether it celebrates a total record.
        _newRecord.GetComponent<NewRecord>().m_bTotalRecord = ( m_returnTotal == null );
        GOStatic.SetParent( _newRecord, gameObject );
      }
      else {
        audio.Play();
      }
    }
  }

  void CheckCharacterPoint()
  {
    int _pointValue = Player.instance.bonusTotalScore; 

    // The bonus panel appears only when its object is assigned and the bonus is nonzero; otherwise
    // it stays as it was.
    if( characterBonusPointObj && _pointValue != 0)
    {
      NGUITools.SetActive(characterBonusPointObj,true);
      CharacterBonusPoint _cCharacterBonusPoint = characterBonusPointObj.GetComponent<CharacterBonusPoint>();
      _cCharacterBonusPoint.SetLabelValue(_pointValue);
    }
  }

  /// <summary>
  /// On the mode panel only, switches the labels to the Normal or Boss layout; other modes keep the
  /// prefab's text.
  /// </summary>
  void ModeTextLabel()
  {
    // The character bonus check runs on both panels.
    CheckCharacterPoint();

    if( m_returnTotal != null ) {
      if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
      {
        lbModeState.text = Localization.instance.Get("DriveModeState");
        lbFinalScoreState.text = Localization.instance.Get("DriveModeState");
        NGUITools.SetActive(jewelScoreObjs,true);
        NGUITools.SetActive(chachaScoreObjs,true);
        NGUITools.SetActive(lbRivalClearSubject.gameObject, true);

        lbBonusName.color = Color.yellow;
        lbBonusName.text = Localization.instance.Get("RivalScore");
        lbRivalClearSubject.text = Localization.instance.Get("RivalCount");
        lbJewelScore.text = "X"+CarCalculation.GetRivalScoreRate().ToString();
      }
      else if( CRSystem.instance.playLevel == CRSystem.ePlayLevel.Boss ) {
        lbModeState.text = Localization.instance.Get("DriveModeState");
        lbFinalScoreState.text = Localization.instance.Get("DriveModeState");
        NGUITools.SetActive(jewelScoreObjs,true);
        NGUITools.SetActive(chachaScoreObjs,true);
        NGUITools.SetActive(lbRivalClearSubject.gameObject, true);

        lbBonusName.color = Color.yellow;
        lbBonusName.text = Localization.instance.Get("RivalScore");
        lbRivalClearSubject.text = Localization.instance.Get("RivalCount");
        lbJewelScore.text = "X"+CarCalculation.GetRivalScoreRate().ToString();
      }
    }
  }

  void OnReturnOK() {
    NGUITools.SetActive( this.gameObject, false );

    // The total panel is placed at z -5, shown, and filled through its own Show.
    m_returnTotal.transform.localPosition = new Vector3( 0, 0, -5 );
    NGUITools.SetActive( m_returnTotal, true );
    m_returnTotal.GetComponent<Result>().Show( true );
  }

  void Update()
  {
    if (CheckTime)
    {
      // The countdown runs only while armed; at zero the builder for the current mode runs and
      // clears CheckTime, which stops it.
      m_ChangeRank_Timer -= Time.deltaTime;

      if (m_ChangeRank_Timer <= 0.0f)
      {
        if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack)
        {
          CreateChangeRank();
        }
        else
        {
          CreateChangeRankByTimeAttack();
        }
      }
    }
  }

  void BestScoreOk() {
  }

  /// <summary>
  /// The start button is disabled before the Game scene starts loading asynchronously, so it cannot
  /// start a second load.
  /// </summary>
  void OnPressedGameStart( GameObject sender ) {
    sender.GetComponent<UIImageButton>().enabled = false;
    Application.LoadLevelAsync("Game");
  }
}
