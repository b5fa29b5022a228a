using UnityEngine;

/// <summary>
/// A fish or a treasure on the board: its kind (pd), its colour or treasure type (slotNum) and its
/// object.
/// </summary>
public class GamePiece
{
    public PieceDefinition pd;
    public int slotNum;
    public Board master;
    public GameObject thisPiece;
    public Vector3 position;
    public UILabel PieceLabel;
    public GameObject effect;
    public float bombTime;
    public bool PlayerHadMove;
    public bool isCreat;
    public bool del;
    public bool isCreatEffect;

    /// <summary>
    /// Takes the piece off the board with no score and no goal counted.
    /// </summary>
    public void removePiece()
    {
        if (master.piece == this)
            master.piece = null;
        Object.Destroy(thisPiece);
    }
}
