/*
 * Manages pieces that live as horizontal pairs, kept in brother as consecutive entries with the
 * left member at an even index and the right member after it. Pairs come from adjacent brother
 * tiles with equal panel durability at game start, or from BoardChanceToSpawnThis converting two
 * neighbouring normal pieces. The left member carries the attached effect and the right one is
 * turned 180 degrees. Destroying either member schedules both for destruction and drops the pair
 * from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrotherPairPiece : PieceDefinition {

    public GameObject brotherEffect;
	public List<GamePiece> brother = new List<GamePiece>();
    
	public override void onGameStart(Board board) {
		// A tile whose left neighbour is the left member of a pair (an even entry of brother) is the
		// right member and turns to face it. Only the left member registers the pair and creates
		// the effect, so a row of four makes two pairs.
		if (board.arrayRef [0] > 0 && gm.board[board.arrayRef [0] - 1, board.arrayRef [1]].piece.pd is BrotherPairPiece && brother.IndexOf(gm.board[board.arrayRef [0] - 1, board.arrayRef [1]].piece) % 2 == 0) {
			// The turn needs equal panel durability on both tiles. In the check above, IndexOf
			// gives -1 for a left neighbour not yet registered, and -1 % 2 is -1, so such a tile
			// goes to the branch below and may start its own pair with its right neighbour.
			if(gm.board[board.arrayRef[0] - 1, board.arrayRef[1]].panel.durability == board.panel.durability){
				board.piece.thisPiece.transform.Rotate(Vector3.up, 180f);
			}
		} else if (board.arrayRef [0] < gm.boardWidth - 1 && gm.board [board.arrayRef [0] + 1, board.arrayRef [1]].piece.pd is BrotherPairPiece) {
			if(gm.board[board.arrayRef[0] + 1, board.arrayRef[1]].panel.durability == board.panel.durability){
                // The left tile registers itself, then its right neighbour, keeping the even/odd
                // layout that onPieceDestroyed relies on.
                brother.Add(board.piece);
				brother.Add (gm.board[board.arrayRef [0] + 1, board.arrayRef [1]].piece);
                CreatBrotherEffect(board.piece);
            }
		}
	}

    private void CreatBrotherEffect(GamePiece gp) {
        GameObject tmpBrotherEffect = (GameObject)Instantiate(brotherEffect);
        tmpBrotherEffect.transform.parent = gp.thisPiece.transform;
        tmpBrotherEffect.transform.localPosition = new Vector3(0.6f, 0f, -5.0f);
        // Dividing by the parent's x scale cancels it: a parent scale of 0.5 gives a local scale
        // of 2, so the effect keeps its unscaled size when the parent is scaled uniformly.
        tmpBrotherEffect.transform.localScale = Vector3.one * (1 / gp.thisPiece.transform.localScale.x);
    }

	public override PieceDefinition BoardChanceToSpawnThis() {
		List<Board> tmpBoardList = new List<Board> ();
		if (gm.levelData [PieceType.Brother] == null) {
			return null;
		}
        bool ifCanThis = false, ifCanOther = false;
		for (int i = 0; i < gm.boardHeight; i++) {
			// A row qualifies when count is under MaxCount and RandomSpecialPiece passes for that
			// row, or when count is under MinCount and the row has a positive chance.
			if((count < gm.levelData [PieceType.Brother].MaxCount && RandomType.Instance.RandomSpecialPiece(i, PieceType.Brother))|| (count < gm.levelData [PieceType.Brother].MinCount && gm.levelData [PieceType.Brother].ChanceOfRows [i] > 0)){
				// j stops at boardWidth - 2 so j + 1 stays on the board. Each listed cell is the
				// left end of two filled normal pieces on basic panels, and listed pairs may
				// overlap.
				for(int j = 0; j < gm.boardWidth - 1; j++){
                    ifCanThis = gm.board[j, i].isFilled && (gm.board[j, i].piece.pd is NormalPiece) && (gm.board[j, i].panel.pnd is BasicPanel);
                    ifCanOther = gm.board[j+1, i].isFilled && (gm.board[j+1, i].piece.pd is NormalPiece) && (gm.board[j+1, i].panel.pnd is BasicPanel);
                    if (ifCanThis && ifCanOther) {
                        tmpBoardList.Add(gm.board[j, i]);
                    }
				}
			}
		}
		if (tmpBoardList.Count > 0) {
			// At most one pair is made per call. The method returns null on every path because the
			// two pieces are converted in place.
			Board tmpBoard = tmpBoardList[UnityEngine.Random.Range(0, tmpBoardList.Count)];
            tmpBoard.piece.pd = this;
            CreatBrotherEffect(tmpBoard.piece);
			gm.board [tmpBoard.arrayRef [0] + 1, tmpBoard.arrayRef [1]].piece.pd = this;
            gm.board[tmpBoard.arrayRef[0] + 1, tmpBoard.arrayRef[1]].piece.thisPiece.transform.Rotate(Vector3.up, 180f);
            brother.Add (tmpBoard.piece);
			brother.Add (gm.board[tmpBoard.arrayRef[0] + 1, tmpBoard.arrayRef[1]].piece);
		}
		return null;
	}

	public override bool performPower(int [] arrayRef) {
		return false;
	}
	
	public override bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd) {
		return false;
	}
	
	public override bool matchConditions(int xPos,int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY){
		return false;
	}


	public override void onPieceDestroyed (GamePiece gp)
	{
		int index = brother.IndexOf (gp);
		if (index >= 0) {
			// index / 2 * 2 rounds down to the pair's left entry, so index 2 and index 3 both give
			// entries 2 and 3. Both members are scheduled through destroyInTime with a 0.1f delay.
			StartCoroutine (gm.destroyInTime (brother [index / 2 * 2].master.arrayRef [0], brother [index / 2 * 2].master.arrayRef [1], 0.1f, 100));
			StartCoroutine (gm.destroyInTime (brother [index / 2 * 2 + 1].master.arrayRef [0], brother [index / 2 * 2 + 1].master.arrayRef [1], 0.1f, 100));
				
			// The higher entry is removed first so the lower index still points at the left
			// member. When the partner is later destroyed, IndexOf returns -1 and nothing is
			// scheduled twice.
			brother.RemoveAt (index / 2 * 2 + 1);
			brother.RemoveAt (index / 2 * 2);
		}
		// The Brother requirement is credited for every destroyed piece, paired or not.
		wc.ClearOrCollect (WinRequirement.Brother);
		if (gp.isCreatEffect) {
			GameObject tmpGo = (GameObject)Instantiate (Auxfun.gm.effectDel [gp.slotNum]);
			tmpGo.transform.position = gp.thisPiece.transform.position - Vector3.forward;
			Auxfun.gm.EffectScript.doAnim(EffectType.DESTROY, gp.thisPiece.gameObject.transform.position);
		}
	}
}
