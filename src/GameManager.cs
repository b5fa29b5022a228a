using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public Board[,] board;

    public int boardHeight;

    public int boardWidth;

    public bool canMove;

    public bool checkedPossibleMove;

    public void CreatEffectCrosshair(GamePiece gp)
    {
        throw new System.NotImplementedException();
    }

    public IEnumerator destroyInTime(int x, int y, float delay, int score)
    {
        throw new System.NotImplementedException();
    }

    public void draggedFromHere(int[] position, Block.SwitchedWith direction)
    {
        throw new System.NotImplementedException();
    }

    public GameObject[] effectDel;

    public EffectScript EffectScript;

    public List<Board> FindBoardsCanConver2Special()
    {
        throw new System.NotImplementedException();
    }

    public bool gamePause;

    public bool gameStart;

    public bool HasRemainingSpecials()
    {
        throw new System.NotImplementedException();
    }

    public static GameManager Instance;

    public bool isGameOver;

    public LevelData levelData;

    public int moves;

    public int[] normalPieceNum;

    public void notifyBoardHasChanged()
    {
        throw new System.NotImplementedException();
    }

    public int NumOfActiveType;

    public PanelDefinition[] panelTypes;

    public GameObject pieceManager;

    public PieceDefinition[] pieceTypes;

    public void PopASpecialPiece()
    {
        throw new System.NotImplementedException();
    }

    public bool priceMove;

    public int ranType(int x, int y)
    {
        throw new System.NotImplementedException();
    }

    public float realSize;

    public int score;

    public bool stopFall;

    public GameObject UIROOT;
}
