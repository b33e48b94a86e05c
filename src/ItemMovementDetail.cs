/*
 * Pooled record of one tile change on the board, used for animation. Init fills in the target
 * level, the target cell and the two TileItems to animate. Then one of Move, Merge, Add or Delete
 * stamps the MoveType and any source cells. MoveDetailCompentPool registers itself on each
 * instance it creates, so BackPool can return the object there.
 */
using UnityEngine;

public class ItemMovementDetail:PoolChild
{
    public int NewLevel { get; private set; }
    public TileItem GOToAnimateScale { get; private set; }
    public TileItem GOToAnimatePosition { get; private set; }
    public int NewRow { get; private set; }
    public int NewColumn { get; private set; }
    public MoveType MoveType { get; private set; }
    public Vector2Int MergeOnePos { get; private set; }
    public Vector2Int MergeTwo { get; private set; }
    public int TimeEffectValue;
    private MoveDetailCompentPool _pool;

    /// <summary>
    /// Init leaves MoveType, MergeOnePos and MergeTwo unchanged, so those keep the previous user's
    /// values until a type method runs.
    /// </summary>
    public void Init(int level, int newRow, int newColumn,  TileItem goToAnimatePosition, TileItem goToAnimateScale)
    {
        NewLevel = level;
        NewRow = newRow;
        NewColumn = newColumn;
        GOToAnimatePosition = goToAnimatePosition;
        GOToAnimateScale = goToAnimateScale;
    }

    public void Move(int moveOldRow, int moveOldColumn)
    {
        // For a plain move, the single source cell goes in MergeOnePos, and MergeTwo is left
        // untouched.
        MergeOnePos =  new Vector2Int(moveOldRow, moveOldColumn);
        MoveType = MoveType.Move;
    }
    
    public void Merge( int mergeOneRow, int mergeOneColumn,  int mergeTwoRow, int mergeTwoColumn)
    {
        MergeOnePos =  new Vector2Int(mergeOneRow, mergeOneColumn);
        MergeTwo = new Vector2Int(mergeTwoRow, mergeTwoColumn);
        MoveType = MoveType.Merge;
    }

    public void Add()
    {
        MoveType = MoveType.Add;
    }

    public void Delete()
    {
        MoveType = MoveType.Delete;
    }

    public void Register(MoveDetailCompentPool pool)
    {
        _pool = pool;
    }
    public override void BackPool()
    {
        _pool.BackPool(this);
    }
}
