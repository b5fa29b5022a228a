using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePiece
{
    public float bombTime;

    public bool del;

    public GameObject effect;

    public bool isCreat;

    public bool isCreatEffect;

    public Board master;

    public PieceDefinition pd;

    public UILabel PieceLabel;

    public bool PlayerHadMove;

    public Vector3 position;

    public void removePiece()
    {
        throw new System.NotImplementedException();
    }

    public int slotNum;

    public GameObject thisPiece;
}
