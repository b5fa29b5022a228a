/*
 * Runs one level's board as a state machine stepped once per frame. Awake reads the level and
 * sorts its piece limits into colours and specials. Start builds the cells, places preset and
 * spawned pieces, and recolours away any starting lines. Each Update then calls Settle, which
 * waits on swaps and delayed hits, shifts pieces one step rightward with Flow, clears matches,
 * collects treasures and finally reports a stable board. Swipes come in through draggedFromHere
 * and Swap, and the priceMove flag refuses input until the board settles again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The board of a level: built from the level's layout with no ready-made match, swaps from swipes,
/// clears lines of 3 or more (4, L/T and 5 leave specials), lets the fish flow toward the right-hand
/// column and refills from the left edge until nothing matches, then tells the pieces and CheckWin.
/// board[x, y]: x the column, y the row.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Points that each cleared cell of a match gives.
    /// </summary>
    const int matchScore = 20;

    public static GameManager Instance;

    public LevelData levelData;
    public Board[,] board;
    public int boardWidth;
    public int boardHeight;
    public int NumOfActiveType;
    public int[] normalPieceNum = new int[6];
    /// <summary>
    /// pieceTypes[0] is the plain fish; Spawn and Clear ask the other definitions in array order.
    /// </summary>
    public PieceDefinition[] pieceTypes;
    /// <summary>
    /// panelTypes[0] is the plain panel that broken ice turns into.
    /// </summary>
    public PanelDefinition[] panelTypes;
    public GameObject pieceManager;
    public GameObject UIROOT;
    public GameObject[] effectDel;
    public EffectScript EffectScript;
    /// <summary>
    /// A cell's size in screen pixels; a drag of 40% of it is a swipe.
    /// </summary>
    public float realSize = 80;
    public int score;
    public int moves;
    public bool gameStart;
    public bool gamePause;
    public bool isGameOver;
    public bool canMove;
    /// <summary>
    /// True while anything moves, waits to be destroyed or may still match.
    /// </summary>
    public bool priceMove = true;
    /// <summary>
    /// True once the board is stable and a move exists.
    /// </summary>
    public bool checkedPossibleMove;
    /// <summary>
    /// Holds the flow (a bomb fish's blast) until the level goes on.
    /// </summary>
    public bool stopFall;

    [SerializeField]
    GameObject piecePrefab;
    [SerializeField]
    GameObject crosshair;

    /// <summary>
    /// colors holds the level's plain colour types and specials the limited types that have a
    /// definition; Spawn and ranType draw from these.
    /// </summary>
    List<PieceType> colors = new List<PieceType>();
    List<PieceType> specials = new List<PieceType>();
    /// <summary>
    /// Delayed hits still waiting in destroyInTime; while this is above zero, Settle neither flows
    /// nor clears.
    /// </summary>
    int pending;
    float clock;
    /// <summary>
    /// swapping holds Settle during a Swap; moved marks a player move since the last stable board;
    /// dirty is set by notifyBoardHasChanged so that Stabilized starts again.
    /// </summary>
    bool swapping, moved, dirty;
    /// <summary>
    /// The cells of the last accepted swap, which Clear uses to place a special and then resets.
    /// </summary>
    Board swapA, swapB;

    void Awake()
    {
        Instance = Auxfun.gm = this;
        RandomType.Instance = new RandomType();
        levelData = LevelData.GetData(CheckpointManger.curryPoint + 1);
        boardWidth = levelData.Layout.Width;
        boardHeight = levelData.Layout.Height;
        foreach (PieceLimit pl in levelData.Layout.PieceLimit)
        {
            // Types up to Yellow are colours; a later type is kept as a special only if Def finds
            // its definition, and any other listed type is dropped.
            if (pl.Type <= PieceType.Yellow)
                colors.Add(pl.Type);
            else if (Def(pl.Type) != null)
                specials.Add(pl.Type);
        }
        NumOfActiveType = colors.Count;
    }

    void Start()
    {
        WinData.Instance.Init(levelData);
        CheckWin.Instance.Init();
        Auxfun.wc.InitCondition();
        board = new Board[boardWidth, boardHeight];
        for (int x = 0; x < boardWidth; x++)
        {
            for (int y = 0; y < boardHeight; y++)
            {
                GameObject cell = new GameObject("Block");
                cell.transform.parent = transform;
                // Cells are spaced realSize apart and centred on the manager: with width 8 and
                // realSize 80, column 0 sits at (0.5 - 4) * 80 = -280.
                cell.transform.localPosition = new Vector3((x + 0.5f - boardWidth / 2f) * realSize, (y + 0.5f - boardHeight / 2f) * realSize);
                cell.AddComponent<Block>().boardPosition = new int[] { x, y };
                board[x, y] = new Board(x, y, cell.transform.position);
            }
        }
        SetupGameData setup = new SetupGameData();
        setup.setupGamePanels();
        foreach (Board b in board)
            NewPiece(b, pieceTypes[0]);
        setup.setupGamePieces();
        CountPieces();
        foreach (Board b in board)
        {
            LayoutGrid g = levelData.Layout.Grids[b.arrayRef[0], b.arrayRef[1]];
            // Only cells with neither a preset piece nor a preset colour in the layout may become
            // a spawned special; a plain result leaves the fish as it is.
            PieceDefinition pd = g.PieceIndex == 0 && g.ColorIndex == 0 ? Spawn(b) : pieceTypes[0];
            if (pd != pieceTypes[0])
                b.setSpecialPiece(pd);
        }
        // Lines left by random colours are broken up, but cells with a preset colour keep it.
        Unmatch(true);
        foreach (Board b in board)
            b.piece.pd.onGameStart(b);
        foreach (PieceDefinition pd in pieceTypes)
            pd.BoardChanceToSpawnThis();
        InGameUI.Instance.InitUI();
        gameStart = canMove = true;
    }

    void Update()
    {
        if (!gameStart)
            return;
        // The time mode's clock: one tick a second while the game runs.
        if (WinData.Instance.isTimeLimitGame && !gamePause && !CheckWin.Instance.isGameOver && (clock += Time.deltaTime) >= 0.999f)
        {
            // Subtracting one keeps the overshoot, so 1.02 s accumulated gives one tick and leaves
            // 0.02; because of short-circuiting, the clock only accumulates while the earlier
            // conditions hold, so paused time does not count.
            clock -= 1;
            CheckWin.Instance.TimeKeeperIncreace();
            InGameUI.Instance.Tick();
            if (CheckWin.Instance.TimesRemain <= 0)
                CheckWin.Instance.GameOver();
        }
        Settle();
    }

    /// <summary>
    /// One step of the board: flow, then matches, then treasures; a board that became stable is
    /// reported once.
    /// </summary>
    void Settle()
    {
        // isFalling is rebuilt every frame, and only cells that Flow fills during this call are
        // marked.
        foreach (Board b in board)
            b.isFalling = false;
        // Flow is tried only when no swap or delayed hit is pending, and never while stopFall
        // holds; any piece moved marks the board busy and ends this frame's step.
        if (pending > 0 || swapping || !stopFall && Flow())
        {
            Moving();
            return;
        }
        // With the flow held, the board is reported stable without clearing or looking for moves.
        if (stopFall)
        {
            priceMove = false;
            checkedPossibleMove = true;
            return;
        }
        // A board already reported stable is not checked again until Moving sets priceMove; a
        // clear ends the step so that the gaps flow next frame.
        if (!priceMove || Clear())
            return;
        foreach (List<GamePiece> list in Auxfun.wc.treasureList)
        {
            foreach (GamePiece gp in list)
            {
                // A treasure that has reached the rightmost column and still sits in its cell is
                // collected before the board counts as stable, one collection per step.
                if (gp.master.arrayRef[0] == boardWidth - 1 && gp.master.piece == gp)
                {
                    Auxfun.wc.collectTreasuredealy();
                    return;
                }
            }
        }
        Stabilized();
    }

    void Stabilized()
    {
        CountPieces();
        if (!CheckWin.Instance.isGameOver)
        {
            dirty = false;
            // The stabilize callbacks may call notifyBoardHasChanged; dirty then cuts this pass
            // short, and the board settles again.
            foreach (Board b in board)
            {
                if (b.isFilled)
                    b.piece.pd.onBoardStabilize(b);
            }
            foreach (Board b in board)
            {
                if (b.isFilled)
                {
                    b.piece.pd.BoardHasChanged(b.piece);
                    b.piece.PlayerHadMove = false;
                }
            }
            // Spawn chances are recomputed only on a stable board that follows a player move.
            if (moved)
            {
                foreach (PieceDefinition pd in pieceTypes)
                    pd.BoardChanceToSpawnThis();
            }
            moved = false;
            if (dirty || stopFall)
                return;
        }
        // This check also runs after game over; when no move exists the board is shuffled and
        // priceMove stays set, so the following frames settle it again.
        if (!HasMove())
        {
            Shuffle();
            return;
        }
        priceMove = false;
        checkedPossibleMove = true;
        // The game ends when every goal is met or, in a move-limited level, no moves remain; this
        // is checked only on a stable board that has a move available.
        if (!CheckWin.Instance.isGameOver && (CheckWin.Instance.IsCompleteAllRequirement() || WinData.Instance.isMoveLimitGame && CheckWin.Instance.MovesRemain <= 0))
            CheckWin.Instance.GameOver();
    }

    void Moving()
    {
        // Marks the board busy: swipes are refused, and Settle examines the board again.
        priceMove = true;
        checkedPossibleMove = false;
    }

    /// <summary>
    /// Each empty cell takes the nearest piece on its left (ice holds its fish in place) or a new
    /// one entering at the left edge: one cell a step.
    /// </summary>
    bool Flow()
    {
        bool any = false;
        // Counts are refreshed first so that Spawn's special limits see the current board.
        CountPieces();
        for (int y = 0; y < boardHeight; y++)
        {
            // Each row is scanned from the right, so a cell emptied by a move is refilled later in
            // the same pass from further left: with no ice, the row [A][_][B] becomes [new][A][B]
            // in one call.
            for (int x = boardWidth - 1; x >= 0; x--)
            {
                if (board[x, y].isFilled)
                    continue;
                int s = x - 1;
                // Cells whose panel is not switchable are passed over, so their piece stays put
                // while pieces flow across them.
                while (s >= 0 && !board[s, y].panel.pnd.isSwitchable(board[s, y].panel))
                    s--;
                // With nothing switchable to the left, a new piece enters; if the nearest source
                // cell is itself empty, this cell waits for a later step.
                if (s < 0)
                    NewPiece(board[x, y], Spawn(board[x, y]));
                else if (board[s, y].isFilled)
                    Move(board[s, y], board[x, y]);
                else
                    continue;
                board[x, y].isFalling = any = true;
            }
        }
        return any;
    }

    PieceDefinition Spawn(Board b)
    {
        RandomType.Instance.pieceType = PieceType.Blue;
        // Only specials still below the level's MaxCount for their type are offered to RandomType.
        RandomType.Instance.RandomSpecialPiece(b.arrayRef[1], specials.FindAll(t => Def(t).count < levelData[t].MaxCount));
        // Definitions after the plain one are asked in array order and the first to accept the
        // cell wins, so the order of pieceTypes sets priority; if none accepts, the cell gets a
        // plain fish.
        for (int i = 1; i < pieceTypes.Length; i++)
        {
            PieceDefinition pd = pieceTypes[i].chanceToSpawnThis(b.arrayRef[0], b.arrayRef[1]);
            if (pd != null)
                return pd;
        }
        return pieceTypes[0];
    }

    PieceDefinition Def(PieceType t)
    {
        foreach (PieceDefinition pd in pieceTypes)
        {
            // Only Treasure, Bomb and Bubble map to a definition; any other type gives null.
            if (t == PieceType.Treasure && pd is TreasurePiece || t == PieceType.Bomb && pd is DangerousPiece || t == PieceType.Bubble && pd is AutoChangeColorPiece)
                return pd;
        }
        return null;
    }

    internal void NewPiece(Board b, PieceDefinition pd)
    {
        GamePiece gp = new GamePiece();
        gp.pd = pd;
        gp.master = b;
        gp.slotNum = pd.skinToUseDuringSpawn(b.arrayRef[0], b.arrayRef[1]);
        gp.thisPiece = (GameObject)Instantiate(piecePrefab);
        gp.thisPiece.transform.parent = transform;
        Place(b, gp);
        pd.count++;
        pd.onPieceCreated(gp);
    }

    void Place(Board b, GamePiece gp)
    {
        b.piece = gp;
        gp.master = b;
        // Snaps the object onto the cell and points the piece back at its new cell.
        gp.position = gp.thisPiece.transform.position = b.position;
    }

    void Move(Board from, Board to)
    {
        GamePiece gp = from.piece;
        from.piece = null;
        Place(to, gp);
    }

    void Exchange(Board a, Board b)
    {
        // Exchanging the same two cells twice restores them, and HasMove relies on this.
        GamePiece gp = a.piece;
        Place(a, b.piece);
        Place(b, gp);
    }

    void CountPieces()
    {
        // Plain fish are tallied per colour by slotNum, which must be 0 to 5 here.
        normalPieceNum = new int[6];
        foreach (PieceDefinition pd in pieceTypes)
            pd.count = 0;
        foreach (Board b in board)
        {
            if (b.isFilled)
            {
                b.piece.pd.count++;
                if (b.piece.pd == pieceTypes[0])
                    normalPieceNum[b.piece.slotNum]++;
            }
        }
        foreach (PieceDefinition pd in pieceTypes)
            pd.CalculatePieceCount();
    }

    /// <summary>
    /// The colour a piece matches with; -1 for none.
    /// </summary>
    int Hue(Board b)
    {
        // Colour pieces and treasures never join a line; every other kind, specials included,
        // matches by its slotNum.
        return !b.isFilled || b.piece.pd is ColorPiece || b.piece.pd is TreasurePiece ? -1 : b.piece.slotNum;
    }

    /// <summary>
    /// A plain fish that may be moved: the kind that becomes a special.
    /// </summary>
    bool Plain(Board b)
    {
        return b.isFilled && b.piece.pd == pieceTypes[0] && b.panel.pnd.isSwitchable(b.panel);
    }

    bool Swappable(Board b)
    {
        return b.isFilled && b.panel.pnd.isSwitchable(b.panel);
    }

    /// <summary>
    /// The lines of 3 or more of one colour: in rows (h) and in columns (v).
    /// </summary>
    void Runs(List<List<Board>> h, List<List<Board>> v)
    {
        for (int d = 0; d < 2; d++)
        {
            // When d is 0 the loop walks each row along x; when d is 1 it walks each column along
            // y.
            int lines = d == 0 ? boardHeight : boardWidth, len = d == 0 ? boardWidth : boardHeight;
            for (int a = 0; a < lines; a++)
            {
                List<Board> run = new List<Board>();
                for (int i = 0; i <= len; i++)
                {
                    // The extra step at i == len yields a null that flushes the last run: in a row
                    // 1,1,1,2 the 2 closes a run of three, and a row ending 2,2,2 is closed by the
                    // null.
                    Board b = i == len ? null : d == 0 ? board[i, a] : board[a, i];
                    // A cell with no colour never extends a run; it only starts a run of one,
                    // which is dropped.
                    if (b != null && run.Count > 0 && Hue(b) >= 0 && Hue(b) == Hue(run[0]))
                    {
                        run.Add(b);
                        continue;
                    }
                    if (run.Count >= 3)
                        (d == 0 ? h : v).Add(run);
                    run = new List<Board>();
                    if (b != null)
                        run.Add(b);
                }
            }
        }
    }

    bool AnyRun()
    {
        List<List<Board>> h = new List<List<Board>>();
        Runs(h, h);
        return h.Count > 0;
    }

    /// <summary>
    /// Clears every match; a group whose lines meet a special's conditions leaves it on the swapped
    /// cell, the crossing or another plain fish of the group.
    /// </summary>
    bool Clear()
    {
        List<List<Board>> h = new List<List<Board>>(), v = new List<List<Board>>();
        Runs(h, v);
        if (h.Count + v.Count == 0)
            return false;
        List<List<List<Board>>> groups = new List<List<List<Board>>>();
        // Row runs never share cells, so each starts its own group; each column run then absorbs
        // every group it touches, which joins an L, T or cross into one group.
        foreach (List<Board> run in h)
            groups.Add(new List<List<Board>> { run });
        foreach (List<Board> run in v)
        {
            List<List<Board>> g = new List<List<Board>> { run };
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                if (groups[i].Exists(o => o.Exists(run.Contains)))
                {
                    g.AddRange(groups[i]);
                    groups.RemoveAt(i);
                }
            }
            groups.Add(g);
        }
        foreach (List<List<Board>> g in groups)
        {
            // lx and ly become the group's longest row and column runs, which the specials'
            // conditions read; cells is the group with no duplicates.
            List<Board> lx = new List<Board>(), ly = new List<Board>(), cells = new List<Board>();
            foreach (List<Board> run in g)
            {
                bool row = h.Contains(run);
                if (row && run.Count > lx.Count)
                    lx = run;
                if (!row && run.Count > ly.Count)
                    ly = run;
                foreach (Board b in run)
                {
                    if (!cells.Contains(b))
                        cells.Add(b);
                }
            }
            // The special goes on a plain fish the player swapped, otherwise where the longest row
            // and column cross, otherwise on the first plain fish of the group.
            Board p = cells.Find(b => (b == swapA || b == swapB) && Plain(b)) ?? lx.Find(b => ly.Contains(b) && Plain(b)) ?? cells.Find(Plain);
            // The first definition whose matchConditions accepts decides the special: four in a
            // row with no column gives lx 4 and ly 0, which HorizontalPiece accepts.
            PieceDefinition special = p == null ? null : System.Array.Find(pieceTypes, pd => pd.matchConditions(p.arrayRef[0], p.arrayRef[1], lx, ly));
            foreach (Board b in cells)
            {
                if (b != p || special == null)
                    Hit(b, matchScore);
            }
            if (special != null)
                p.convertToSpecialNoDestroy(special, p.piece.slotNum);
        }
        // The swap cells apply only to the first clear after a move; cascades place specials by
        // the other rules.
        swapA = swapB = null;
        Moving();
        return true;
    }

    /// <summary>
    /// A hit on a cell: cracks its ice, or destroys its piece (a special does its power first).
    /// Treasures are only collected.
    /// </summary>
    internal void Hit(Board b, int points)
    {
        // Empty cells and treasures ignore hits, which also covers a delayed hit that lands after
        // its piece is gone.
        if (!b.isFilled || b.piece.pd is TreasurePiece)
            return;
        if (b.panel.pnd is LockedPanel)
        {
            // Ice absorbs the hit and the fish survives: with durability 1, the first hit leaves 0
            // and the second drops it to -1, which turns the panel plain and counts a Locked goal.
            if (--b.panel.durability < 0)
            {
                b.panel.pnd = panelTypes[0];
                Auxfun.wc.ClearOrCollect(WinRequirement.Locked);
            }
            return;
        }
        GamePiece gp = b.piece;
        // The power runs before the piece is removed, so a special can schedule delayed hits on
        // other cells.
        score += points;
        gp.pd.performPower(b.arrayRef);
        gp.pd.onPieceDestroyed(gp);
        gp.removePiece();
        Moving();
    }

    /// <summary>
    /// Gives plain fish in lines a new colour until no line is left (at start the level's preset
    /// colours stay).
    /// </summary>
    void Unmatch(bool keepPresets)
    {
        List<List<Board>> runs = new List<List<Board>>();
        // At most 200 passes; each pass recolours one eligible fish per line and then rescans,
        // since a new colour can form a new line.
        for (int n = 0; n < 200; n++)
        {
            runs.Clear();
            Runs(runs, runs);
            if (runs.Count == 0)
                return;
            foreach (List<Board> run in runs)
            {
                // With keepPresets, only cells with no preset colour in the layout may change; a
                // run with no such fish stays as it is.
                Board b = run.Find(c => Plain(c) && (!keepPresets || levelData.Layout.Grids[c.arrayRef[0], c.arrayRef[1]].ColorIndex == 0));
                if (b != null)
                    b.piece.slotNum = ranType(b.arrayRef[0], b.arrayRef[1]);
            }
        }
    }

    bool HasMove()
    {
        foreach (Board a in board)
        {
            for (int d = 0; d < 2; d++)
            {
                // When d is 0 each cell is paired with its right neighbour, and when d is 1 with
                // the cell above, so every adjacent pair is tried once.
                int x = a.arrayRef[0] + 1 - d, y = a.arrayRef[1] + d;
                if (x >= boardWidth || y >= boardHeight || !Swappable(a) || !Swappable(board[x, y]))
                    continue;
                Board b = board[x, y];
                Exchange(a, b);
                // The trial passes false to powerMatched, and the exchange is undone before the
                // answer is used.
                bool ok = AnyRun() || a.piece.pd.powerMatched(a.arrayRef[0], a.arrayRef[1], x, y, false, a.piece.pd, b.piece.pd) || b.piece.pd.powerMatched(x, y, a.arrayRef[0], a.arrayRef[1], false, b.piece.pd, a.piece.pd);
                Exchange(a, b);
                if (ok)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// No move left: the plain fish change places until a move exists and nothing matches.
    /// </summary>
    void Shuffle()
    {
        List<Board> list = new List<Board>();
        foreach (Board b in board)
        {
            if (Plain(b))
                list.Add(b);
        }
        // Only colours move: up to 50 rounds of a Fisher-Yates shuffle of the plain fish's slotNum
        // values, each followed by Unmatch, until a move exists.
        for (int n = 0; n < 50; n++)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1), s = list[i].piece.slotNum;
                list[i].piece.slotNum = list[j].piece.slotNum;
                list[j].piece.slotNum = s;
            }
            Unmatch(false);
            if (HasMove())
                return;
        }
    }

    public void draggedFromHere(int[] position, Block.SwitchedWith direction)
    {
        int x = position[0], y = position[1];
        switch (direction)
        {
            case Block.SwitchedWith.LEFT: x--; break;
            case Block.SwitchedWith.RIGHT: x++; break;
            case Block.SwitchedWith.UP: y++; break;
            case Block.SwitchedWith.DOWN: y--; break;
        }
        // Swipes are ignored while the board is busy, paused or over, and when they point off the
        // board.
        if (!gameStart || !canMove || gamePause || priceMove || CheckWin.Instance.isGameOver || x < 0 || y < 0 || x >= boardWidth || y >= boardHeight)
            return;
        Board a = board[position[0], position[1]], b = board[x, y];
        if (Swappable(a) && Swappable(b))
            StartCoroutine(Swap(a, b));
    }

    /// <summary>
    /// A swap that makes no match and no special combination swaps back; a good one is a move.
    /// </summary>
    IEnumerator Swap(Board a, Board b)
    {
        // swapping keeps Settle from flowing or clearing during the swap's delays.
        swapping = true;
        Moving();
        Exchange(a, b);
        AudioManager.Instance.Play(GameClip.CommonSwop);
        yield return new WaitForSeconds(0.2f);
        // The non-short-circuit | runs both pieces' powerMatched checks with true, so either piece
        // may act on this swap.
        bool power = a.piece.pd.powerMatched(a.arrayRef[0], a.arrayRef[1], b.arrayRef[0], b.arrayRef[1], true, a.piece.pd, b.piece.pd)
            | b.piece.pd.powerMatched(b.arrayRef[0], b.arrayRef[1], a.arrayRef[0], a.arrayRef[1], true, b.piece.pd, a.piece.pd);
        // A swap that makes no line and triggers no power is undone after another 0.2 s and costs
        // no move.
        if (!power && !AnyRun())
        {
            Exchange(a, b);
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            moves++;
            moved = true;
            // The swapped cells are kept for Clear, which puts any special made by this move on
            // one of them.
            swapA = a;
            swapB = b;
            foreach (Board c in board)
            {
                if (c.isFilled)
                {
                    c.piece.PlayerHadMove = true;
                    c.piece.pd.onPlayerMove(c.piece);
                }
            }
            InGameUI.Instance.OnPlayerMove();
        }
        swapping = false;
    }

    public IEnumerator destroyInTime(int x, int y, float delay, int score)
    {
        // pending keeps Settle in the busy state until every delayed hit has landed.
        pending++;
        yield return new WaitForSeconds(delay);
        pending--;
        Hit(board[x, y], score);
    }

    public void notifyBoardHasChanged()
    {
        // dirty makes Stabilized stop early so that the board settles once more.
        dirty = true;
        Moving();
    }

    public int ranType(int x, int y)
    {
        // RandomNormalPiece returns an index into colors; the colour's type, cast to int, becomes
        // a plain fish's slotNum.
        return (int)colors[RandomType.Instance.RandomNormalPiece(y, colors)];
    }

    public bool HasRemainingSpecials()
    {
        return Special() != null;
    }

    public void PopASpecialPiece()
    {
        Board b = Special();
        // The first special in board order is hit for 50 points.
        if (b != null)
            Hit(b, 50);
    }

    Board Special()
    {
        foreach (Board b in board)
        {
            if (b.isFilled && (b.piece.pd is HorizontalPiece || b.piece.pd is VerticalPiece || b.piece.pd is BombPiece || b.piece.pd is ColorPiece))
                return b;
        }
        return null;
    }

    /// <summary>
    /// The plain fish that the win sequence may turn into specials, in random order.
    /// </summary>
    public List<Board> FindBoardsCanConver2Special()
    {
        List<Board> list = new List<Board>();
        foreach (Board b in board)
        {
            if (Plain(b))
                list.Insert(Random.Range(0, list.Count + 1), b);
        }
        return list;
    }

    public void CreatEffectCrosshair(GamePiece gp)
    {
        gp.effect = (GameObject)Instantiate(crosshair);
        gp.effect.transform.parent = gp.thisPiece.transform;
        gp.effect.transform.localPosition = Vector3.zero;
    }
}
