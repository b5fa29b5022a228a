using UnityEngine;

/// <summary>
/// One cell of the board (arrayRef: x the column, y the row): its panel and the piece on it.
/// </summary>
public class Board
{
    public int[] arrayRef;
    public Vector3 position;
    public BoardPanel panel;
    public GamePiece piece;
    public bool isFalling;

    public Board(int x, int y, Vector3 position)
    {
        arrayRef = new int[] { x, y };
        this.position = position;
    }

    public bool isFilled
    {
        get { return piece != null; }
    }

    /// <summary>
    /// A level's preset: a new piece of this kind replaces the one here, which is not destroyed.
    /// </summary>
    public void setSpecialPiece(PieceDefinition pd)
    {
        if (isFilled)
            piece.removePiece();
        Auxfun.gm.NewPiece(this, pd);
    }

    public void convertToSpecialNoDestroy(PieceDefinition pd, int skin)
    {
        if (!isFilled)
            return;
        reset(pd, skin);
        pd.onPieceCreated(piece);
    }

    /// <summary>
    /// The piece here takes another kind and skin, with nothing destroyed or created.
    /// </summary>
    public void reset(PieceDefinition pd, int skin)
    {
        piece.pd = pd;
        piece.slotNum = skin;
    }

    public void destroyMarked()
    {
        Auxfun.gm.Hit(this, 50);
    }
}
