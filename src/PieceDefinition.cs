using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A kind of piece (a component on the game's pieceManager). The board calls its hooks: spawning,
/// creation, each player move, each stable board and destruction; specials add their power.
/// </summary>
public abstract class PieceDefinition : MonoBehaviour
{
    public bool isSpecial;
    /// <summary>
    /// Pieces of this kind on the board.
    /// </summary>
    public int count;

    protected GameManager gm
    {
        get { return Auxfun.gm; }
    }

    protected SpecialWinCondition wc
    {
        get { return Auxfun.wc; }
    }

    /// <summary>
    /// This kind (or another) for a new piece entering at x, y; null leaves it to the others.
    /// </summary>
    public virtual PieceDefinition chanceToSpawnThis(int x, int y)
    {
        return null;
    }

    /// <summary>
    /// Turns pieces already on the board into this kind; called at start and after each move.
    /// </summary>
    public virtual PieceDefinition BoardChanceToSpawnThis()
    {
        return null;
    }

    public virtual int skinToUseDuringSpawn(int x, int y)
    {
        return gm.ranType(x, y);
    }

    public virtual void CalculatePieceCount()
    {
    }

    public virtual void onGameStart(Board board)
    {
    }

    public virtual void onPieceCreated(GamePiece gp)
    {
    }

    public virtual void onPieceDestroyed(GamePiece gp)
    {
    }

    public virtual void onPlayerMove(GamePiece gp)
    {
    }

    public virtual void onBoardStabilize(Board board)
    {
    }

    public virtual void BoardHasChanged(GamePiece gp)
    {
    }

    public virtual void ClearOrCollect()
    {
    }

    /// <summary>
    /// Whether a match (the longest row and column lines of one group) leaves this kind at xPos, yPos.
    /// </summary>
    public virtual bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY)
    {
        return false;
    }

    /// <summary>
    /// What the piece does when it is destroyed at arrayRef.
    /// </summary>
    public virtual bool performPower(int[] arrayRef)
    {
        return false;
    }

    /// <summary>
    /// Whether swapping this piece (now at posX1, posY1) with the other one is a move by itself.
    /// </summary>
    public virtual bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd)
    {
        return false;
    }
}
