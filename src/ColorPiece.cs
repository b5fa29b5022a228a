using System.Collections.Generic;

/// <summary>
/// Left by 5 in a line; clears every fish of one colour: its own, or the colour of the fish it is
/// swapped with (a swap that is a move by itself).
/// </summary>
public class ColorPiece : PieceDefinition
{
    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY)
    {
        return linkedCubesX.Count >= 5 || linkedCubesY.Count >= 5;
    }

    public override bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd)
    {
        if (otherPd is ColorPiece || otherPd is TreasurePiece)
            return false;
        if (execute)
        {
            gm.board[posX1, posY1].piece.slotNum = gm.board[posX2, posY2].piece.slotNum;
            StartCoroutine(gm.destroyInTime(posX1, posY1, 0, 40));
        }
        return true;
    }

    public override bool performPower(int[] arrayRef)
    {
        int color = gm.board[arrayRef[0], arrayRef[1]].piece.slotNum;
        foreach (Board b in gm.board)
        {
            if (b.isFilled && b.piece.slotNum == color && !(b.piece.pd is ColorPiece) && !(b.piece.pd is TreasurePiece))
                StartCoroutine(gm.destroyInTime(b.arrayRef[0], b.arrayRef[1], 0.1f, 40));
        }
        return true;
    }
}
