/*
 * Builds the board from level layout data, panels first and then pieces, each walked from the
 * highest row index down to 0 and across every column. Both read Auxfun.gm on each access, so that
 * manager must be set before either runs.
 */
using UnityEngine;

public class SetupGameData
{
    public bool randomOnStart = false;

    public GameManager gm
    {
        get
        {
            return Auxfun.gm;
        }
    }

    public void setupGamePanels()
    {
        if (randomOnStart)
        {
            this.randomize();
        }

        for (int y = gm.boardHeight - 1; y >= 0; y--)
        {
            for (int x = 0; x < gm.boardWidth; x++)
            {
                //find out at what index in the pnlTyps array is the one
                int pnlIndex = gm.levelData.Layout.Grids[x, y].PanelIndex;
                // Panel type comes from the layout's PanelIndex into gm.panelTypes, and the stored
                // life strength is passed reduced by one.
                gm.board[x, y].panel = new BoardPanel(gm.panelTypes[pnlIndex], gm.levelData.Layout.Grids[x, y].LifeStrength - 1, gm.board[x, y]);
            }
        }
    }

    public void setupGamePieces()
    {
        int cellCount = 0;
        for (int y = gm.boardHeight - 1; y >= 0; y--)
        {
            for (int x = 0; x < gm.boardWidth; x++)
            {
                // A PieceIndex of 0 places no special piece.
                if (gm.levelData.Layout.Grids[x, y].PieceIndex != 0)
                {
                    gm.board[x, y].setSpecialPiece(gm.pieceTypes[gm.levelData.Layout.Grids[x, y].PieceIndex]);
                }
                if (gm.levelData.Layout.Grids[x, y].ColorIndex != 0)
                {
                    // ColorIndex wraps into the active types; for example, ColorIndex 7 with 5
                    // active types gives slot 2. Empty or special cells are left alone.
                    if (gm.board[x, y].isFilled && !gm.board[x, y].piece.pd.isSpecial)
                        gm.board[x, y].piece.slotNum = gm.levelData.Layout.Grids[x, y].ColorIndex % gm.NumOfActiveType;
                }
                cellCount++;
            }
        }
    }

    public void randomize()
    {
    }
}
