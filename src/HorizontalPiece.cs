/*
 * A special fish that a straight line of four in a row creates; when it is destroyed, it clears
 * the rest of its row as a spreading wave.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Left by 4 in a row; clears its row.
/// </summary>
public class HorizontalPiece : PieceDefinition
{
    public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY)
    {
        return linkedCubesX.Count == 4 && linkedCubesY.Count < 3;
    }

    public override bool performPower(int[] arrayRef)
    {
        for (int x = 0; x < gm.boardWidth; x++)
        {
            if (x != arrayRef[0])
                StartCoroutine(gm.destroyInTime(x, arrayRef[1], 0.05f * Mathf.Abs(x - arrayRef[0]), 40));
        }
        return true;
    }
}
