using System.Collections.Generic;

/// <summary>
/// Left by an L or T of 3 and 3; clears the 3x3 cells around it.
/// </summary>
public class BombPiece : PieceDefinition
{
    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY)
    {
        return linkedCubesX.Count >= 3 && linkedCubesY.Count >= 3 && linkedCubesX.Count < 5 && linkedCubesY.Count < 5;
    }

    public override bool performPower(int[] arrayRef)
    {
        for (int x = arrayRef[0] - 1; x <= arrayRef[0] + 1; x++)
        {
            for (int y = arrayRef[1] - 1; y <= arrayRef[1] + 1; y++)
            {
                if (x >= 0 && y >= 0 && x < gm.boardWidth && y < gm.boardHeight && (x != arrayRef[0] || y != arrayRef[1]))
                    StartCoroutine(gm.destroyInTime(x, y, 0.1f, 40));
            }
        }
        return true;
    }
}
