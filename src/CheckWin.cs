/*
 * Decides how a level ends. Other code reports met goals as bits in winAchieve and advances the
 * move count and the time used. Remaining moves and time are derived from the limits read in Init,
 * so Init must run first. GameOver freezes play and, once gm.priceMove clears, chooses a win
 * sequence, a revive offer run by FailBuyProp, or GameFail. The win sequence can turn leftover
 * moves or seconds into special pieces and pop them before showing the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CheckWin : MonoBehaviour {
	public static CheckWin Instance { get; private set; }
	void Awake(){
		Instance = this;
	}

	private GameManager gm{
		get{return Auxfun.gm;}
	}
	public bool isGameOver{get; private set;}

	/// <summary>
	/// Resets per-level state; the relive and buy methods later raise the limits rather than
	/// resetting them.
	/// </summary>
	public void Init () {
		isGameOver = false;
		movesText = InGameUI.Instance.movesText;
		timeText = InGameUI.Instance.timeText;

		allowedMoves = WinData.Instance.movesLimit;
		timeGiven = WinData.Instance.timeLimit;
		timeKeeper = 0;
		winAchieve = 0;
	}

	#region 通关条件   比如 time，moves，
	UILabel movesText;
	UILabel timeText;

	int allowedMoves;   //  moves count Allowed
	float timeGiven;    //  time   count Allowed

	/// <summary>
	/// Counts TimeKeeperIncreace calls plus the seconds spent on conversions; TimesRemain subtracts
	/// it from timeGiven.
	/// </summary>
	float timeKeeper;   //  time    Used
	public void AfterReliveInMoveMode(int count){
		allowedMoves += count;
		InGameUI.Instance.UpdateMovesAndTime();
	}
	public void AfterReliveInTimeMode(int time){
		timeGiven += time;
		InGameUI.Instance.UpdateMovesAndTime();
	}
	public void AfterBuyForMove(int count){
		allowedMoves += count;
		InGameUI.Instance.UpdateMovesAndTime_afterAnim(PropsName.daoju_yuer);
	}
	public void AfterBuyForTime(float time){
		timeGiven += time;
		InGameUI.Instance.UpdateMovesAndTime_afterAnim(PropsName.daoju_shijian);
	}

	public int MovesRemain{
		// Not clamped: with allowedMoves 20 and gm.moves 22 this returns -2. A relive of 3 moves
		// at 20 of 20 makes it 23 - 20 = 3.
		get{return allowedMoves-gm.moves;}
	}
	public void TimeKeeperIncreace(){
		timeKeeper ++;
	}
	public float TimesRemain{
		get{
			float times = timeGiven - timeKeeper;
			// Clamped at zero, so timeGiven 60 and timeKeeper 62 give 0, not -2.
			return times >= 0? times:0;
		}
	}
	#endregion 


	bool isFailedBySpecialMode = false;
	FailBySpecialMode failBySpecialMode;
	/// <summary>
	/// Clears GameOver's flags so play can resume after a revive.
	/// </summary>
	public void CancalGameOver(){
		isGameOver = false;
		isFailedBySpecialMode = false;
	}
	public void GameOver_failedBySpecialMode(FailBySpecialMode failBySpecialMode){
		isFailedBySpecialMode = true;
		this.failBySpecialMode = failBySpecialMode;
		GameOver();
	}

	/// <summary>
	/// Freezes input, stops the countdown pulse and audio, and disables the label scale tweens
	/// before the outcome is decided asynchronously.
	/// </summary>
	public void GameOver(){
		isGameOver = true;
		gm.gamePause = true;
		gm.canMove = false;
		InGameUI.Instance.StopTick();

		if(movesText != null){
			movesText.gameObject.GetComponent<TweenScale>().enabled = false;
		}
		if(timeText != null){
			timeText.gameObject.GetComponent<TweenScale>().enabled = false;
		}

		StartCoroutine(DoGameOver());
	}

	IEnumerator DoGameOver(){
		while(gm.priceMove)	yield return null;

		// A special-mode failure never counts as a win. A revive is offered on such failures, or
		// when PropLock has the prop for the level's limit type active; otherwise the level fails.
		if(IsCompleteAllRequirement() && ! isFailedBySpecialMode){
			StartCoroutine(GameWin());
		}else if(isFailedBySpecialMode || 
		         (WinData.Instance.isMoveLimitGame &&　PropLock.Instance.isPropBaitIsActive) || 
		         (WinData.Instance.isTimeLimitGame && PropLock.Instance.isPropTimerIsActive) 
		    ){
			StartCoroutine(FailBuyProp.Instance.UseingProp(isFailedBySpecialMode, failBySpecialMode));
		}else{
			StartCoroutine(GameFail());
		}
	}

	public int winAchieve{
		get;
		private set;
	}

	public bool IsCompleteAllRequirement(){
		// Every required bit must be set, and extra bits don't matter. Requirement 0b0101 passes
		// with winAchieve 0b0111 and fails with 0b0100; a requirement of 0 always passes.
		if((winAchieve & WinData.Instance.winRequirement) == WinData.Instance.winRequirement){
			return true;
		}
		return false;
	}

	public void WinAchieve(WinRequirement req){
		winAchieve |= (int)req;
	}

	IEnumerator GameWin(){
		yield return 0;
		yield return new WaitForSeconds(0.3f);

		// Shows a bonus message when moves or time are left and the score limit is met, or when
		// specials remain on the board.
		if((TimesRemain > 0 && WinData.Instance.isTimeLimitGame && Auxfun.gm.score >= WinData.Instance.GameOverScoreLimit) || 
		   (MovesRemain > 0 && WinData.Instance.isMoveLimitGame && Auxfun.gm.score >= WinData.Instance.GameOverScoreLimit) || 
		   gm.HasRemainingSpecials()
		){
			ContainerWidgets.Instance.CenterMessage("魔鱼连击", 0.8f);
		}

        yield return new WaitForSeconds(1f);

		if(gm.HasRemainingSpecials() && WinData.popSpecialsBeforeEnd){
			yield return StartCoroutine(PopSpecialsBeforeEnd());
		}

		while(gm.priceMove) yield return null;

		// Leftover conversion runs only when the score limit is met; below it, the level ends with
		// its moves or time unused.
		if(Auxfun.gm.score >= WinData.Instance.GameOverScoreLimit){
			if(WinData.Instance.isMoveLimitGame){
				// Repeats while moves remain, because popping specials can trigger further
				// conversions; once a pass converts nothing and finds nothing to pop, the moves
				// left stay unused.
				do{
					int movesBefore = MovesRemain;
					//  剩余步数转特殊鱼
					if(WinData.specialTheLeftovers){
						// Fetched again on each pass because popping specials changes the board;
						// each conversion removes the head of this list.
						boardsToConvert = gm.FindBoardsCanConver2Special();
						//---- 剩余步数转特殊鱼
						while(ConvertTo1SpecialFromMoves()){
							yield return new WaitForSeconds(0.5f);
						}
					}
					if(MovesRemain == movesBefore && !(WinData.popSpecialsBeforeEnd && gm.HasRemainingSpecials())) break;

					//---- 爆炸特殊鱼
					if(WinData.popSpecialsBeforeEnd){
						yield return StartCoroutine(PopSpecialsBeforeEnd());
					}
					while(gm.priceMove) yield return null;
				}while(MovesRemain > 0);
			}

			if(WinData.Instance.isTimeLimitGame){
				do{
					float timeBefore = TimesRemain;
					//  剩余“时间”转特殊鱼
					if(WinData.specialTheLeftovers){
						boardsToConvert = gm.FindBoardsCanConver2Special();
						while(ConvertTo1SpecialFromTimes())
							yield return new WaitForSeconds(0.5f);
					}
					// A pass that converts nothing and finds nothing to pop would repeat for ever.
					if(TimesRemain == timeBefore && !(WinData.popSpecialsBeforeEnd && gm.HasRemainingSpecials())) break;

					//---- 爆炸特殊鱼
					if(WinData.popSpecialsBeforeEnd)	{
						yield return StartCoroutine(PopSpecialsBeforeEnd());
					}
					while(gm.priceMove) yield return null;
	
					// Unlike the move loop, this one makes a single pass unless both conversion
					// and popping are enabled.
					if(! WinData.specialTheLeftovers || ! WinData.popSpecialsBeforeEnd) break;
				}while(TimesRemain > 0);
			}
		}	

		ContainerWidgets.Instance.CenterMessage(WinData.GameOverMsg[Progress.Instance.pointStar], 0.8f);
		AudioManager.Instance.Play(GameClip.None);

		gm.isGameOver = true;

		yield return new WaitForSeconds(2f);
		Auxfun.ww.Show();

		UiMqnger.UpdatePointsData(Progress.Instance.pointStar,gm.score);
	}

	#region PopSpecial 爆炸特殊鱼
	List<Board> boardsToConvert;

	IEnumerator ConvertAllMovesToSpecial(){
		bool converted = ConvertTo1SpecialFromMoves();
		yield return new WaitForSeconds(1);
		if(converted) {
			print("----------- a new StartCoroutine ConvertAllMovesToSpecial " + Time.time);
			StartCoroutine(ConvertAllMovesToSpecial());
		}
	}

	//  每次转一个
	bool ConvertTo1SpecialFromMoves(){
		if(MovesRemain > 0){
			if(Get1SpecialBoard()){
				// Each special lowers allowedMoves by movesPerSpecial. With 5 moves left and a
				// cost of 1, up to five boards convert, one per loop step.
				allowedMoves -= WinData.movesPerSpecial;
				if(movesText)
					movesText.text = MovesRemain.ToString();
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}

	/// <summary>
	/// Set by Get1SpecialBoard and read by EffectDone 0.5 seconds later; the callers wait 0.5
	/// seconds between conversions, matching that delay.
	/// </summary>
	Board selected;
	//  每次转一个
	bool ConvertTo1SpecialFromTimes(){
		if(TimesRemain > 0){
			if(Get1SpecialBoard()){
				// Spends time by raising timeKeeper. With 10 seconds left, 3 seconds per special
				// and enough boards, conversions happen at 10, 7, 4 and 1, and then TimesRemain
				// clamps -2 to 0.
				timeKeeper += WinData.secondsPerSpecial;
			}else{
				return false;
			}
			if(timeText){
				timeText.text = TimesRemain.ToString();
				return true;
			}
		}
		return false;
	}

	bool Get1SpecialBoard(){
		if(boardsToConvert.Count == 0)
			return false;

		selected = boardsToConvert[0];
		boardsToConvert.RemoveAt(0);

		Vector3 targetPos = selected.position;
		// The effect runs from a point 30 units left of the moves label, taken into world space,
		// to the board pulled 40 units along -Z.
		Vector3 labelPos = movesText.transform.localPosition;
		labelPos.x -= 30;
		labelPos = movesText.transform.parent.TransformPoint(labelPos);

		targetPos -= Vector3.forward * 40;
		labelPos.z = targetPos.z;
		gm.EffectScript.doAnim(EffectType.Conver2Special, labelPos, targetPos, 0.5f);

		Invoke("EffectDone", 0.5f);

		return true;
	}

	void EffectDone(){
		var pieceManager = gm.pieceManager;
		// Range with int arguments excludes the maximum, so this picks one of the four cases
		// evenly; the piece keeps its slot number.
		switch(UnityEngine.Random.Range(0,4)){
			case 0:	selected.convertToSpecialNoDestroy(pieceManager.GetComponent<HorizontalPiece>(),selected.piece.slotNum);break;
			case 1:	selected.convertToSpecialNoDestroy(pieceManager.GetComponent<VerticalPiece>(),selected.piece.slotNum);break;
			case 2:	selected.convertToSpecialNoDestroy(pieceManager.GetComponent<BombPiece>(),selected.piece.slotNum);break;
			case 3:	selected.convertToSpecialNoDestroy(pieceManager.GetComponent<ColorPiece>(),selected.piece.slotNum);break;
		}
	}

	IEnumerator PopSpecialsBeforeEnd(){
		while(true) {
			// Each pop waits until gm.checkedPossibleMove is true, so a new pop starts only after
			// the board's check from the last one; the loop ends when no specials remain.
			while(! gm.checkedPossibleMove)
				yield return null;

			if(gm.HasRemainingSpecials()){
				gm.PopASpecialPiece();
				yield return new WaitForSeconds(0.2f);
			}else{
				break;
			}
		}
	}
	#endregion PopSpecial 爆炸特殊鱼

	public IEnumerator GameFail(){
		//  显示闯关失败
		yield return new WaitForSeconds(0.3f);
		ContainerWidgets.Instance.CenterMessage(WinData.GameOverMsg[0], 0.8f);
		AudioManager.Instance.Play(GameClip.None);
		gm.isGameOver = true;

		//  玩家的红心 -1
		yield return new WaitForSeconds(1f);
		if(RedHeart.Instance.Count > 0)	RedHeart.Instance.Deduct();

		UiMqnger.data.Save();

		//  显示闯关失败
		Auxfun.wl.Show();
	}
}
