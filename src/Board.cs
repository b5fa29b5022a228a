using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Board
{
    public int[] arrayRef;

    public void convertToSpecialNoDestroy(PieceDefinition pd, int skin)
    {
        throw new System.NotImplementedException();
    }

    public void destroyMarked()
    {
        throw new System.NotImplementedException();
    }

    public bool isFalling;

    public bool isFilled;

    public BoardPanel panel;

    public GamePiece piece;

    public Vector3 position;

    public void reset(PieceDefinition pd, int skin)
    {
        throw new System.NotImplementedException();
    }

    public void setSpecialPiece(PieceDefinition pd)
    {
        throw new System.NotImplementedException();
    }
}
