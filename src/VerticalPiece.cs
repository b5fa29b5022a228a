/*
 * A column-clearing special, made when a match has four in a column and fewer than three in its
 * row; its power destroys every other cell of its column, each one later by 0.05 s per cell of
 * distance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Left by 4 in a column; clears its column.
/// </summary>
public class VerticalPiece : PieceDefinition
{
    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY)
    {
        return linkedCubesY.Count == 4 && linkedCubesX.Count < 3;
    }

    public override bool performPower(int[] arrayRef)
    {
        for (int y = 0; y < gm.boardHeight; y++)
        {
            if (y != arrayRef[1])
                StartCoroutine(gm.destroyInTime(arrayRef[0], y, 0.05f * Mathf.Abs(y - arrayRef[1]), 40));
        }
        return true;
    }
}
