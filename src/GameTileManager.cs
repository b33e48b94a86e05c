/*
 * Keeps the board in Matrix as Item objects, each tied to a pooled TileItem placed by GetCellPos.
 * A swipe comes in through Move. Move walks every line from the edge the swipe goes to and records
 * each slide, merge and added card as an ItemMovementDetail on one stack, then hands that stack to
 * StepMemory and to the save; StepBack walks such a stack to undo it. A merge adds its new level
 * to the score, and undoing the merge takes the same amount off. PlayerData.MaxLevel follows the
 * highest card and picks the random table's row for new cards, so UpdateMaxLevel runs after each
 * change to the board.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using UnityEngine;

/// <summary>
/// 棋盘 the 4 x 4 board of cards: slides and merges on a swipe, adds a card after each swipe that
/// moved one, undoes a step, and ends the game when no move is left.
/// </summary>
public class GameTileManager : MonoSingle<GameTileManager>
{
    [SerializeField, BoxGroup("卡片预制体")] private TileItem _tilePrefab;
    [SerializeField, BoxGroup("棋盘")] private RectTransform _board;
    [SerializeField, BoxGroup("卡片图标")] private Sprite[] _levelIcons;

    /// <summary>
    /// 卡片间距
    /// </summary>
    private const float CellSize = 240;

    /// <summary>
    /// [row, column] of the cards, null where a cell is empty. Row 0 is the top row.
    /// </summary>
    public Item[,] Matrix { get; } = new Item[GameConst.Rows, GameConst.Columns];

    /// <summary>
    /// Keys are the levels found in the character info; _maxCardLevel is the largest key, and cards
    /// at that level no longer merge.
    /// </summary>
    public Dictionary<int, Sprite> LevelIconDict { get; private set; }
    public Dictionary<int, Color> LevelColorDict { get; private set; }

    /// <summary>
    /// Holds inactive tiles pushed by BackDictPool; CreateTile pops from here before it
    /// instantiates a new tile.
    /// </summary>
    private readonly Stack<TileItem> _tilePool = new Stack<TileItem>();
    private readonly MoveDetailCompentPool _detailPool = new MoveDetailCompentPool();
    /// <summary>
    /// One WaitForSeconds instance serves every MoveEnd coroutine.
    /// </summary>
    private WaitForSeconds _waitMove = new WaitForSeconds(GameConst.AnimationDuration);

    private PlayerDataTK _playerData => TKDataManager.Instance.PlayerData;
    /// <summary>
    /// Recomputed on each read with LINQ Max, which throws if no level was loaded.
    /// </summary>
    private int _maxCardLevel => LevelIconDict.Keys.Max();

    private void Awake()
    {
        LevelIconDict = new Dictionary<int, Sprite>();
        LevelColorDict = new Dictionary<int, Color>();
        foreach (var info in MonoSingle<LoadAllData>.I.CharacterInfoDict.CharacterInfos.Values)
        {
            // The modulo maps any IconId onto the icon array. A later info with the same Level
            // overwrites an earlier one.
            LevelIconDict[info.Level] = _levelIcons[info.IconId % _levelIcons.Length];
            LevelColorDict[info.Level] = ColorTool.HexToRgba(info.Color);
        }
    }

    private void Start()
    {
        MonoSingle<StepController>.I.DeleteMode += SwitchToDelete;
    }

    private void SwitchToDelete(bool isDeleteMode)
    {
        foreach (var item in Matrix)
        {
            // Iterating a 2D array visits every cell; the null check skips empty ones.
            item?.Tile.SwitchToDelete(isDeleteMode);
        }
    }

    #region Game -----
    public void StartNewGame()
    {
        // Clears the old cards, steps and destroy mode before the two starting cards are placed.
        RecycleTileWhenClose();
        GameState.IsGameOver = false;
        _playerData.Score = 0;
        _playerData.PlayTime = 0;
        _playerData.MaxLevel = 1;
        if (GameState.GameMode == GameMode.Normal)
            _playerData.NormalPlayCount += 1;
        else
            _playerData.RankPlayCount += 1;

        // No stack is passed, so these two cards are not recorded as an undoable step. On an empty
        // board MaxLevel is 1, so they come from the table's row 1.
        AddRandomTile();
        AddRandomTile();
        FrameWorkEvent.StartNewGame();
        Gaming.UpdateCurrScore(_playerData.Score);
        TKDataManager.Instance.UpdateSaveMap(false);
    }

    /// <summary>
    /// Map keys are row * 4 + column.
    /// </summary>
    public void LoadMapFromSave()
    {
        RecycleTileWhenClose();
        GameState.IsGameOver = false;
        foreach (var cell in _playerData.Map.Where(e => e.Value > 0))
        {
            // With four columns, key 6 gives row 1 and column 2; values of 0 or less stay empty
            // cells.
            CreateTile(cell.Key / GameConst.Columns, cell.Key % GameConst.Columns, cell.Value);
        }

        UpdateMaxLevel();
        Gaming.UpdateCurrScore(_playerData.Score);
        MonoSingle<StepController>.I.UpdateItemState();
    }

    public void Restart()
    {
        StartNewGame();
    }

    /// <summary>
    /// Every card goes back to the pool, the undo steps are dropped and destroy mode ends.
    /// </summary>
    public void RecycleTileWhenClose()
    {
        for (int i = 0; i < GameConst.Rows; i++)
        {
            for (int j = 0; j < GameConst.Columns; j++)
            {
                // RemoveTile ignores empty cells, so a partly filled board clears the same way.
                RemoveTile(i, j);
            }
        }

        // Dropping the steps keeps step-back from replaying moves of the board that was just
        // cleared.
        MonoSingle<GameInput>.I.StepMemory.ClearOldStep();
        MonoSingle<StepController>.I.SwitchNotDestroy();
    }

    public void DestroyOne(Item item)
    {
        // The card's level and cell are stored in the detail, which the Delete case of StepBack
        // uses to create the card again.
        Matrix[item.Row, item.Column] = null;
        item.Tile.DestroySelf();

        ItemMovementDetail detail = _detailPool.GetChild();
        detail.Init(item.Level, item.Row, item.Column, null, item.Tile);
        detail.Delete();
        MonoSingle<GameInput>.I.StepMemory.AddDestroyAndAdd(detail);

        // Spends one destroy prop, and destroy mode ends after this single card.
        _playerData.DestroyCount -= 1;
        _playerData.UseDestroyCountInNormalMode += 1;
        SingleBase<AchievementCheck>.I.CheckAchievementAfterUseProp();
        MonoSingle<StepController>.I.SwitchNotDestroy();
        UpdateMaxLevel();
        TKDataManager.Instance.UpdateSaveMap(false);
        MonoSingle<StepController>.I.UpdateItemState();
    }
    #endregion

    #region Move -----
    /// <summary>
    /// The cells of one row or column, starting at the edge the swipe goes to.
    /// </summary>
    private static Vector2Int[] GetLine(InputDirection direction, int line)
    {
        var cells = new Vector2Int[GameConst.Rows];
        for (int i = 0; i < cells.Length; i++)
        {
            int last = cells.Length - 1 - i;
            switch (direction)
            {
                case InputDirection.Left:
                    cells[i] = new Vector2Int(line, i);
                    break;
                case InputDirection.Right:
                    cells[i] = new Vector2Int(line, last);
                    break;
                case InputDirection.Top:
                    cells[i] = new Vector2Int(i, line);
                    break;
                default:
                    cells[i] = new Vector2Int(last, line);
                    break;
            }
        }

        return cells;
    }

    public void Move(InputDirection direction)
    {
        var moves = new Stack<ItemMovementDetail>();
        // Each line is a row for Left and Right, and a column for Top and Bottom.
        for (int line = 0; line < GameConst.Rows; line++)
        {
            MoveLine(GetLine(direction, line), moves);
        }

        // Only a swipe that changed the board adds a card, stores a step and saves; a blocked
        // swipe still goes on to the game-over check.
        if (moves.Count > 0)
        {
            GameState.IsMoving = true;
            StartCoroutine(MoveEnd());
            // The added card's detail is pushed last, so StepBack removes it before undoing the
            // slides.
            AddRandomTile(moves);
            MonoSingle<GameInput>.I.StepMemory.AddLastStep(moves);
            TKDataManager.Instance.UpdateSaveMap(false, moves);
            MonoSingle<StepController>.I.UpdateCanBack();
            Gaming.UpdateCurrScore(_playerData.Score);
            // Only the display of the best score changes here; the stored best for the mode is
            // written in GameOver.
            if (_playerData.Score > GetMaxScore())
                Gaming.UpdateMaxScore(_playerData.Score);
        }

        if (IsGameOver())
            GameOver();
    }

    /// <summary>
    /// Slides the line toward its first cell; two cards of one level that meet merge once.
    /// </summary>
    private void MoveLine(Vector2Int[] cells, Stack<ItemMovementDetail> moves)
    {
        // next counts the cards kept so far, so cells[next] is the nearest free slot toward the
        // edge.
        int next = 0;
        Item mergeable = null;
        Vector2Int mergeableFrom = default;
        foreach (var cell in cells)
        {
            Item item = Matrix[cell.x, cell.y];
            if (item == null)
                continue;

            if (mergeable != null && mergeable.Level == item.Level && item.Level < _maxCardLevel)
            {
                Matrix[cell.x, cell.y] = null;
                mergeable.Level += 1;
                // Two level-2 cards merging add 3 to the score.
                _playerData.Score += mergeable.Level;

                ItemMovementDetail detail = _detailPool.GetChild();
                detail.Init(mergeable.Level, mergeable.Row, mergeable.Column, item.Tile, mergeable.Tile);
                detail.Merge(cell.x, cell.y, mergeableFrom.x, mergeableFrom.y);
                // Any slide of mergeable in this line was pushed earlier, so StepBack splits the
                // merge first and then slides the card back.
                moves.Push(detail);

                // The consumed tile is placed on the merged cell before DestroySelf.
                item.Tile.transform.localPosition = GetCellPos(mergeable.Row, mergeable.Column);
                item.Tile.DestroySelf();
                mergeable.Tile.UpdateLevelImage();
                mergeable.Tile.ClockwiseRotate();
                AudioManager.PlayUISfxAudio(UISfxType.TileMerge);
                // Clearing mergeable lets a card merge only once per swipe, so three equal cards
                // make one merge, not two.
                mergeable = null;
                continue;
            }

            Vector2Int to = cells[next];
            next += 1;
            mergeable = item;
            mergeableFrom = cell;
            // A card already in its slot records no move, but it can still take a merge from the
            // next card.
            if (to.x == cell.x && to.y == cell.y)
                continue;

            MoveTile(item, to.x, to.y);
            ItemMovementDetail move = _detailPool.GetChild();
            move.Init(item.Level, to.x, to.y, item.Tile, null);
            move.Move(cell.x, cell.y);
            moves.Push(move);
        }
    }

    private IEnumerator MoveEnd()
    {
        // Input stays blocked until the slide animation's time has passed.
        yield return _waitMove;
        GameState.IsMoving = false;
    }

    /// <summary>
    /// Undoes one step's changes, newest first.
    /// </summary>
    public void StepBack(Stack<ItemMovementDetail> step)
    {
        // A Stack enumerates from the last item pushed, so the newest change is undone first.
        foreach (var detail in step)
        {
            switch (detail.MoveType)
            {
                case MoveType.Add:
                    RemoveTile(detail.NewRow, detail.NewColumn);
                    break;
                case MoveType.Delete:
                    CreateTile(detail.NewRow, detail.NewColumn, detail.NewLevel);
                    break;
                case MoveType.Move:
                    // Moves the card back to the cell recorded in MergeOnePos.
                    MoveTile(Matrix[detail.NewRow, detail.NewColumn], detail.MergeOnePos.x, detail.MergeOnePos.y);
                    break;
                case MoveType.Merge:
                    RemoveTile(detail.NewRow, detail.NewColumn);
                    // Splits a level-3 card back into two level-2 cards and takes 3 off the score;
                    // RemoveTile runs first because CreateTile overwrites the cell.
                    CreateTile(detail.NewRow, detail.NewColumn, detail.NewLevel - 1);
                    CreateTile(detail.MergeOnePos.x, detail.MergeOnePos.y, detail.NewLevel - 1);
                    _playerData.Score -= detail.NewLevel;
                    break;
            }
        }

        UpdateMaxLevel();
        Gaming.UpdateCurrScore(_playerData.Score);
    }
    #endregion

    #region GameOver -----
    /// <summary>
    /// A move is left when any cell is empty or two neighbours below the top level match. Checking
    /// only the right and lower neighbours still covers each adjacent pair once.
    /// </summary>
    private bool IsGameOver()
    {
        for (int i = 0; i < GameConst.Rows; i++)
        {
            for (int j = 0; j < GameConst.Columns; j++)
            {
                Item item = Matrix[i, j];
                if (item == null)
                    return false;
                if (item.Level >= _maxCardLevel)
                    continue;
                // An empty neighbour gives null, which never equals a level; the scan then reaches
                // that cell and returns false.
                if (j + 1 < GameConst.Columns && Matrix[i, j + 1]?.Level == item.Level)
                    return false;
                if (i + 1 < GameConst.Rows && Matrix[i + 1, j]?.Level == item.Level)
                    return false;
            }
        }

        return true;
    }

    private int GetMaxScore()
    {
        return GameState.GameMode == GameMode.Normal
            ? _playerData.NormalGetScoreMaxInOnePlay
            : _playerData.RankGetScoreMaxInOnePlay;
    }

    private void GameOver()
    {
        // Keeps the best single-game score and the running total for the current mode, and adds
        // the game's score to the week's total.
        GameState.IsGameOver = true;
        if (GameState.GameMode == GameMode.Normal)
        {
            _playerData.NormalGetScoreMaxInOnePlay = Mathf.Max(_playerData.NormalGetScoreMaxInOnePlay, _playerData.Score);
            _playerData.NormalGetScoreCount += _playerData.Score;
        }
        else
        {
            _playerData.RankGetScoreMaxInOnePlay = Mathf.Max(_playerData.RankGetScoreMaxInOnePlay, _playerData.Score);
            _playerData.RankGetScoreCount += _playerData.Score;
        }

        _playerData.GetScoreInCurrWeek += _playerData.Score;
        UpdateMaxLevel();
        TKDataManager.Instance.UpdateSaveMap(true);
        FrameWorkEvent.GameOver();
        SingleBase<AchievementCheck>.I.CheckAchievementAfterGameOver();

        if (MonoSingle<UIManager>.I.TryGetUI(out EndPrompt endPrompt))
        {
            endPrompt.OnShow();
        }
    }
    #endregion

    #region Tile -----
    /// <summary>
    /// One new card on a random empty cell, its level drawn from the random table's row for the
    /// board's highest level.
    /// </summary>
    private void AddRandomTile(Stack<ItemMovementDetail> moves = null)
    {
        var empty = new List<Vector2Int>();
        for (int i = 0; i < GameConst.Rows; i++)
        {
            for (int j = 0; j < GameConst.Columns; j++)
            {
                if (Matrix[i, j] == null)
                    empty.Add(new Vector2Int(i, j));
            }
        }

        // On a full board nothing is added and nothing is recorded.
        if (empty.Count == 0)
            return;

        Vector2Int cell = empty[MathfTool.GetRandom(0, empty.Count)];
        // MaxLevel is refreshed before the table lookup so the row matches the current board, and
        // again afterward so the new card counts.
        UpdateMaxLevel();
        // The row is the board's highest level; with a level-5 card on the board, row 5 gives Min
        // and Max, and Max itself can be drawn.
        LevelRandom random = MonoSingle<LoadAllData>.I.RandomTable.Table[_playerData.MaxLevel];
        Item item = CreateTile(cell.x, cell.y, MathfTool.GetRandom(random.Min, random.Max + 1));
        UpdateMaxLevel();

        if (moves == null)
            return;
        ItemMovementDetail detail = _detailPool.GetChild();
        // StepBack's Add case removes the card at this cell.
        detail.Init(item.Level, cell.x, cell.y, item.Tile, item.Tile);
        detail.Add();
        moves.Push(detail);
    }

    private void UpdateMaxLevel()
    {
        // Starting at 1 gives MaxLevel 1 on an empty board.
        int max = 1;
        foreach (var item in Matrix)
        {
            if (item != null)
                max = Mathf.Max(max, item.Level);
        }

        _playerData.MaxLevel = max;
        // MaxUnLockLevel only grows and survives a new game.
        _playerData.MaxUnLockLevel = Mathf.Max(_playerData.MaxUnLockLevel, max);
    }

    private Vector3 GetCellPos(int row, int column)
    {
        // The board is centred on its origin: row 0, column 0 sits at (-360, 360) and row 3,
        // column 3 at (360, -360).
        return new Vector3((column - 1.5f) * CellSize, (1.5f - row) * CellSize, GameConst.ZIndex);
    }

    private Item CreateTile(int row, int column, int level)
    {
        TileItem tile = _tilePool.Count > 0 ? _tilePool.Pop() : Instantiate(_tilePrefab, _board);
        tile.RegisterPool(this);
        tile.transform.SetParent(_board);
        tile.transform.localScale = Vector3.one;
        tile.transform.localPosition = GetCellPos(row, column);
        tile.gameObject.SetActive(true);
        tile.SetLevel(level);
        tile.ResetToDefault();

        var item = new Item(row, column, level, tile);
        tile.SetData(item);
        // Overwrites whatever the cell held, so callers clear the cell first.
        Matrix[row, column] = item;
        return item;
    }

    private void MoveTile(Item item, int row, int column)
    {
        // The old cell is cleared before the new one is set, so a move onto the card's own cell
        // keeps it on the board.
        Matrix[item.Row, item.Column] = null;
        Matrix[row, column] = item;
        item.SetCell(row, column);
        item.Tile.transform.localPosition = GetCellPos(row, column);
    }

    private void RemoveTile(int row, int column)
    {
        Item item = Matrix[row, column];
        if (item == null)
            return;
        Matrix[row, column] = null;
        item.Tile.BackPool();
    }

    /// <summary>
    /// Returns the card to the pool at the end of the frame.
    /// </summary>
    public IEnumerator BackDictPool(TileItem tile)
    {
        // The tile stays active until the end of the frame, then is hidden and becomes free for
        // CreateTile to reuse.
        yield return new WaitForEndOfFrame();
        tile.gameObject.SetActive(false);
        _tilePool.Push(tile);
    }
    #endregion
}
