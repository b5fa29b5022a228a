/*
 * A prop that, once armed, pulls every ordinary piece that shares the target piece's slotNum to
 * that cell and destroys it. The parameterless usingGameProps only arms pm.startUseProp when
 * CanUse allows it. The cell overload then validates the tapped cell, runs the effect, lowers both
 * num and pm.magical, and refreshes through NumChange.
 */
using UnityEngine;

public class SmallFish : props {
	void Start () {
		ladderPrice = new int[,]{{2,20},{5,40},{10,80}};
		instructions = "每次施放技能会消耗一个[55dd33]魔剂[-]。";
	}

	public override bool usingGameProps (){
		if(CanUse()){
			pm.startUseProp = true;
			return true;
		}
		return false;
	}

	public override bool usingGameProps(int[] arrayRef)
	{
		// The cell must be in bounds, filled, not falling, not special, and on a switchable panel;
		// otherwise nothing is spent.
		if(arrayRef[0] >= 0 && arrayRef[0] < gm.boardWidth && arrayRef[1] >= 0 && arrayRef[1] < gm.boardHeight && 
		   gm.board[arrayRef[0],arrayRef[1]].isFilled && !gm.board[arrayRef[0],arrayRef[1]].isFalling && !gm.board[arrayRef[0],arrayRef[1]].piece.pd.isSpecial && gm.board[arrayRef[0],arrayRef[1]].panel.pnd.isSwitchable(gm.board[arrayRef[0],arrayRef[1]].panel))
		{
			ContainerWidgets.Instance.HideHelper();
			doPowerSignto(arrayRef);
            pm.startUseProp = immediately = false;
			num--;
			pm.magical --;
			NumChange();
			
			return true;
		}
		return false;
	}

	public override void Tips ()
	{
		pm.tips = true;
		ContainerWidgets.Instance.ShowHelper(SkillType.FireArrow);
	}

	public void doPowerSignto(int[] pos){
		float delay = 0.1f;
		int score = 100;
		gm.EffectScript.doAnim(EffectType.Longjuanfeng, gm.board[pos[0],pos[1]].piece.position);
		// Each matching piece, including the target itself, tweens for a random 0.4–0.8 s and is
		// destroyed 0.1 s later for 100 points, so time 0.5 destroys it at 0.6 s.
		for(int j=gm.boardHeight-1; j>=0; j--){
			for(int i=0; i<gm.boardWidth; i++){
				if(gm.board[i,j].isFilled && !gm.board[i,j].isFalling && !gm.board[i,j].piece.pd.isSpecial && gm.board[i,j].piece.slotNum == gm.board[pos[0],pos[1]].piece.slotNum){
					float time = Random.Range(0.4f, 0.8f);
					LeanTween.move(gm.board[i,j].piece.thisPiece,gm.board[pos[0],pos[1]].piece.position + Vector3.up * 0.1f, time);
					StartCoroutine(gm.destroyInTime(i,j,delay + time, score));
				}
			}
		}
	}
}
