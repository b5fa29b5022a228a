/*
 * Runs a bomb piece that counts down and, at zero, clears the board outward from itself and fails
 * the level. Each created bomb joins a shared list with its own counter and label. In Moves mode
 * every player move lowers a piece's counter and the blast fires when the board settles. In Time
 * mode a once-a-second coroutine lowers the listed counters after the board first changes. A
 * shared flag allows one blast per trigger, and destroyed bombs leave the list and count toward
 * the bomb win requirement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DangerousPiece : Ordinarypiece
{
    /// <summary>
    /// Set once a blast starts so later triggers skip Bombing; cleared on the next player move.
    /// </summary>
    bool boming;
    public bool startCountdown;
    /// <summary>
    /// Default countdown; onPieceCreated may overwrite it from a cell's LifeStrength, and that
    /// value then stays for pieces created later.
    /// </summary>
    public float bombTime = 10;
    /// <summary>
    /// Bombs still on the board, ticked by Countdown and removed in onPieceDestroyed.
    /// </summary>
    List<GamePiece> dp = new List<GamePiece>();

    /// <summary>
    /// The coroutine loops for the object's lifetime but only ticks while its conditions hold.
    /// </summary>
    void Start() { StartCoroutine(Countdown()); }

    public override bool performPower(int[] arrayRef)
    {
        return false;
    }
    public override void BoardHasChanged(GamePiece gp)
    {
        startCountdown = true;
    }
    public override void onPieceCreated(GamePiece gp)
    {
        // Only before the game starts does a cell LifeStrength other than -1 set the countdown.
        if (!gm.gameStart && gm.levelData.Layout.Grids[gp.master.arrayRef[0], gp.master.arrayRef[1]].LifeStrength != -1)
        {
            bombTime = gm.levelData.Layout.Grids[gp.master.arrayRef[0], gp.master.arrayRef[1]].LifeStrength;
        }
        gp.isCreatEffect = true;
        gp.bombTime = bombTime;
        gp.PieceLabel = gp.thisPiece.gameObject.GetComponentInChildren<UILabel>();
        gp.PieceLabel.text = bombTime.ToString();
        dp.Add(gp);
    }
    public override PieceDefinition chanceToSpawnThis(int x, int y)
    {
        if (gm.levelData[PieceType.Bomb] == null)
        {
            return null;
        }
        // && binds tighter than ||, so this spawns when a bomb was requested, or when count is
        // below MinCount and row y allows bombs; the request is then reset to Blue.
        if (RandomType.Instance.pieceType == PieceType.Bomb || count < gm.levelData[PieceType.Bomb].MinCount && gm.levelData[PieceType.Bomb].ChanceOfRows[y] > 0)
        {
            RandomType.Instance.pieceType = PieceType.Blue;
            return this;
        }

        return null;
    }
    public override int skinToUseDuringSpawn(int x, int y)
    {
        return gm.ranType(x, y);
    }

    public override void onPlayerMove(GamePiece gp)
    {
        if (boming)
        {
            boming = false;
        }
        if (gm.levelData.GameMode == GameMode.Moves)
        {
            // Example: bombTime 2 shows 1 then 0 after two moves; a third move makes it -1 and
            // blocks further moves.
            gp.bombTime--;

            if (gp.bombTime >= 0)
            {
                gp.PieceLabel.text = gp.bombTime.ToString();
            }
            else
            {
                gm.canMove = false;
            }
        }
    }
    public override void onBoardStabilize(Board board)
    {
        // Using <= 0 also catches the negative value left by a move past zero.
        if (board.isFilled && board.piece.bombTime <= 0)
        {
            if (boming == false)
                Bombing(board.piece);
            boming = true;
            board.piece.PieceLabel.text = "0";
        }
    }
    IEnumerator PlayerMoveBomb(GamePiece gp)
    {
        yield return new WaitForSeconds(0.3f);
        if (!gm.isGameOver && !CheckWin.Instance.isGameOver)
        {
            Bombing(gp);
        }
    }
    void Bombing(GamePiece gp)
    {
        if (gp.thisPiece == null)
            return;
        int[] e = gp.master.arrayRef;
        gm.stopFall = true;
        float delay = 0.1f;
        int baseScore = 0;
        gm.EffectScript.doAnim(EffectType.BigBomb, gp.thisPiece.gameObject.transform.position);
        gm.board[e[0], e[1]].piece.isCreatEffect = false;
        ContainerWidgets.Instance.ShakeCamera();
        // Each pass schedules up to four mirrored cells, delayed by 0.1s per step of distance: a
        // cell 2 columns and 1 row away waits 0.3s.
        for (int i = 0; i < gm.boardWidth; i++)
        {
            for (int j = 0; j < gm.boardHeight; j++)
            {
                if (e[0] - i >= 0 && e[1] - j >= 0)
                {
                    StartCoroutine(gm.destroyInTime(e[0] - i, e[1] - j, delay * (i + j), baseScore));
                }
                if (e[0] + i < gm.boardWidth && e[1] + j < gm.boardHeight)
                {
                    StartCoroutine(gm.destroyInTime(e[0] + i, e[1] + j, delay * (i + j), baseScore));
                }
                if (e[0] - i >= 0 && e[1] + j < gm.boardHeight)
                {
                    StartCoroutine(gm.destroyInTime(e[0] - i, e[1] + j, delay * (i + j), baseScore));
                }
                if (e[0] + i < gm.boardWidth && e[1] - j >= 0)
                {
                    StartCoroutine(gm.destroyInTime(e[0] + i, e[1] - j, delay * (i + j), baseScore));
                }
            }
        }

        // The failure is reported right after scheduling, before the delayed destructions run.
        CheckWin.Instance.GameOver_failedBySpecialMode(FailBySpecialMode.Bomb);
    }

    IEnumerator Countdown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (dp.Count > 0 && gm.levelData.GameMode == GameMode.Time && startCountdown && !gm.gamePause && !gm.isGameOver && !CheckWin.Instance.isGameOver)
            {
                foreach (GamePiece gp in dp)
                {
                    gp.bombTime--;
                    // A tick from 1 reaches 0 and takes the else branch: the first piece to reach
                    // zero explodes, the countdown stops and break skips the remaining pieces this
                    // tick.
                    if (gp.bombTime > 0)
                    {
                        gp.PieceLabel.text = gp.bombTime.ToString();
                    }
                    else
                    {
                        if (boming == false)
                            Bombing(gp);
                        startCountdown = false;
                        boming = true;
                        gp.PieceLabel.text = "0";
                        break;
                    }
                }
            }
        }
    }
    // nothing for ordinary pieces in these methods
    public override bool powerMatched(int posX1, int posY1, int posX2, int posY2, bool execute, PieceDefinition thisPd, PieceDefinition otherPd)
    {
        return false;
    }

    public override bool matchConditions(int xPos, int yPos,
                                         List<Board> linkedCubesX,
                                         List<Board> linkedCubesY)
    {
        return false;
    }
    public override void onPieceDestroyed(GamePiece gp)
    {
        dp.Remove(gp);
        ClearOrCollect();
        if (gp.isCreatEffect && gp.thisPiece != null)
        {
            GameObject e = Instantiate(gm.effectDel[gp.slotNum]) as GameObject;
            // Subtracting Vector3.forward places the effect one unit along -z from the piece.
            e.transform.position = gp.thisPiece.transform.position - Vector3.forward;
        }

        AudioManager.Instance.Play(GameClip.DazzleLight);
    }
    public override void ClearOrCollect()
    {
        // Each destroyed bomb is counted toward the Bomb win requirement through wc.
        wc.ClearOrCollect(WinRequirement.Bomb);
    }
}
