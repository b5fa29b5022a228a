using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class PieceDefinition : MonoBehaviour
{
    public virtual PieceDefinition BoardChanceToSpawnThis()
    {
        throw new System.NotImplementedException();
    }

    public virtual void BoardHasChanged(GamePiece gp)
    {
        throw new System.NotImplementedException();
    }

    public virtual void CalculatePieceCount()
    {
        throw new System.NotImplementedException();
    }

    public virtual PieceDefinition chanceToSpawnThis(int x, int y)
    {
        throw new System.NotImplementedException();
    }

    public virtual void ClearOrCollect()
    {
        throw new System.NotImplementedException();
    }

    public int count;

    public GameManager gm;

    public bool isSpecial;

    public virtual bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY)
    {
        throw new System.NotImplementedException();
    }

    public virtual void onBoardStabilize(Board board)
    {
        throw new System.NotImplementedException();
    }

    public virtual void onGameStart(Board board)
    {
        throw new System.NotImplementedException();
    }

    public virtual void onPieceCreated(GamePiece gp)
    {
        throw new System.NotImplementedException();
    }

    public virtual void onPieceDestroyed(GamePiece gp)
    {
        throw new System.NotImplementedException();
    }

    public virtual void onPlayerMove(GamePiece gp)
    {
        throw new System.NotImplementedException();
    }

    public virtual bool performPower(int[] arrayRef)
    {
        throw new System.NotImplementedException();
    }

    public virtual bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd)
    {
        throw new System.NotImplementedException();
    }

    public virtual int skinToUseDuringSpawn(int x, int y)
    {
        throw new System.NotImplementedException();
    }

    public SpecialWinCondition wc;
}
