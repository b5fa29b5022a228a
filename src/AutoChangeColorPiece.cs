/*
 * Turns a piece into a new colour each time its board settles after a player move, and never lets
 * it match or fire a power. Spawning reads the Bubble level entry and compares its MinCount with
 * the on-board total that CalculatePieceCount stores in count. Destruction plays the slot's delete
 * effect, then credits the Bubble win requirement through ClearOrCollect.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("JMF/Pieces/NormalPiece")]
public class AutoChangeColorPiece : Ordinarypiece {


    public AutoChangeColorPiece() : base() { }

    public override bool performPower(int [] arrayRef) {
        return false;
    }

    public override bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd) {
        return false;
    }

    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY) {
        return false;
    }

    /// <summary>
    /// Scans every cell and counts filled ones whose piece definition is this type;
    /// chanceToSpawnThis reads the result from count.
    /// </summary>
    public override void CalculatePieceCount() {
        int pieceCount = 0;
        for (int x = 0; x < gm.boardWidth; x++) {
            for (int y = 0; y < gm.boardHeight; y++) {
                if (gm.board[x, y].isFilled && gm.board[x, y].piece.pd is AutoChangeColorPiece) {
                    pieceCount++;
                }
            }
        }
        count = pieceCount;
    }

    public override void onPieceCreated(GamePiece gp) {

    }

	public override void onBoardStabilize(Board board) {
        // Candidate colours are indices 0 to 5 in the order Blue, Green, Purple, Red, White,
        // Yellow. Each is kept only if the level defines it and normalPieceNum at that index is
        // below its MaxCount.
        if (board.piece.PlayerHadMove) {
            List<int> tmpType = new List<int>();
            if (gm.levelData[PieceType.Blue] != null && gm.normalPieceNum[0] < gm.levelData[PieceType.Blue].MaxCount) {
                tmpType.Add(0);
            }
            if (gm.levelData[PieceType.Green] != null && gm.normalPieceNum[1] < gm.levelData[PieceType.Green].MaxCount) {
                tmpType.Add(1);
            }
            if (gm.levelData[PieceType.Purple] != null && gm.normalPieceNum[2] < gm.levelData[PieceType.Purple].MaxCount) {
                tmpType.Add(2);
            }
            if (gm.levelData[PieceType.Red] != null && gm.normalPieceNum[3] < gm.levelData[PieceType.Red].MaxCount) {
                tmpType.Add(3);
            }
            if (gm.levelData[PieceType.White] != null && gm.normalPieceNum[4] < gm.levelData[PieceType.White].MaxCount) {
                tmpType.Add(4);
            }
            if (gm.levelData[PieceType.Yellow] != null && gm.normalPieceNum[5] < gm.levelData[PieceType.Yellow].MaxCount) {
                tmpType.Add(5);
            }
            // Dropping the current slot forces a different colour, and Remove does nothing if the
            // slot is absent. Example: Blue and Red allowed with a Red piece (3) gives {0, 3},
            // then {0}, so the piece becomes Blue; if nothing remains, skin 0 is used.
            tmpType.Remove(board.piece.slotNum);
            int tmpSkin = tmpType.Count > 0 ? tmpType[UnityEngine.Random.Range(0, tmpType.Count)] : 0;
            board.piece.isCreat = board.piece.del = false;
            board.reset(this, tmpSkin);
            board.piece.isCreat = board.piece.del = true;
            gm.EffectScript.doAnim(EffectType.CHANGECOLOR, board.piece.thisPiece.transform.position);
            gm.notifyBoardHasChanged();
        }
	}

    public override PieceDefinition chanceToSpawnThis(int x, int y) {
        if (gm.levelData[PieceType.Bubble] == null) {
            return null;
        }
        // && binds tighter than ||, so RandomType's current pieceType being Bubble is enough on
        // its own; otherwise count must be below MinCount and row y must have a positive chance.
        // That pieceType is set to Blue before this is returned.
        if (RandomType.Instance.pieceType == PieceType.Bubble || count < gm.levelData[PieceType.Bubble].MinCount && gm.levelData[PieceType.Bubble].ChanceOfRows[y] > 0) {
            RandomType.Instance.pieceType = PieceType.Blue;
            return this;
        }
        return null;
    }

    public override int skinToUseDuringSpawn(int x, int y) {
        return gm.ranType(x, y);
    }

    /// <summary>
    /// What to do when Piece has Been destroyed.
    /// </summary>
    /// <param name="gp">GamePiece</param>
	public override void onPieceDestroyed(GamePiece gp) {
        if (gp.isCreatEffect) {
            GameObject go = (GameObject)Instantiate(gm.effectDel[gp.slotNum]);
            // Subtracting Vector3.forward places the effect one unit along negative z from the
            // piece.
            go.transform.position = gp.thisPiece.transform.position - Vector3.forward;
            gm.EffectScript.doAnim(EffectType.DESTROY, gp.thisPiece.gameObject.transform.position);
        }
        ClearOrCollect();
    }

    public override void ClearOrCollect() {
        wc.ClearOrCollect(WinRequirement.Bubble);
    }
        
}
