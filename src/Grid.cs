/*
 * Stores map cells both as a flat serializable list and as a width-by-height array indexed by X
 * and Y. AddCell only appends to AllCellList, so Init must run afterwards to place each cell into
 * the array that the indexer and neighbour queries read. Neighbour queries look only at the four
 * orthogonal slots, clipped at the edges by Width and Height, and then filter by walkability or
 * type.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public abstract class Grid<T> where T : MapCell
{
    public int Width;
    public int Height;

    public List<T> AllCellList = new();

    /// <summary>
    /// Created by the sized constructor or rebuilt by Init from AllCellList; the parameterless
    /// constructor leaves it null.
    /// </summary>
    private T[,] _grid;

    private static readonly Random _random = new Random();

    /// <summary>
    /// 创建具体节点
    /// </summary>
    public abstract T CreateMapCell(int PosX, int PosY, CellType cellType, int propId);
    
    public Grid()
    {
        
    }

    public Grid(int width, int height)
    {
        Width = width;
        Height = height;
        _grid = new T[width, height];
    }

    public T this[int i, int j] => _grid[i, j];

    /// <summary>
    /// 初始化二维数组
    /// </summary>
    public void Init(int  width, int height)
    {
        // The Width and Height fields are not changed here, so they must already match the sizes
        // passed in for the edge checks to line up.
        _grid = new T[width, height];

        foreach (var cell in AllCellList)
        {
            // A cell outside the given size throws IndexOutOfRangeException. When two cells share
            // X and Y, the later one keeps the slot.
            _grid[cell.X, cell.Y] = cell;
        }
        
    }
    

    /// <summary>
    /// 创建节点
    /// </summary>
    public void AddCell(int posX, int posY, CellType cellType, int propId)
    {
        var mapCell = CreateMapCell(posX, posY, cellType, propId);
        AllCellList.Add(mapCell);
    }


    /// <summary>
    /// 得到一个随机道路节点
    /// </summary>
    public T GetRandomRoadPoint()
    {
        // Picks from every cell regardless of type. An empty list throws, because Next(0, 0)
        // returns 0.
        int randomIndex = _random.Next(0, AllCellList.Count);
        return AllCellList[randomIndex];
    }
    
    /// <summary>
    /// 得到一个随机特殊结构节点
    /// </summary>
    public T GetRandomSpecialStructurePoint()
    {
        // The same uniform pick over all cells as GetRandomRoadPoint, with no type filter.
        int randomIndex = _random.Next(0, AllCellList.Count);
        return AllCellList[randomIndex];
    }
    

    /// <summary>
    /// 得到临近区块
    /// </summary>
    public List<T> GetAdjacentCells(T cell, bool isAgent)
    {
        return GetWakableCells(cell.X, cell.Y, isAgent);
    }


    /// <summary>
    /// 进入指定位置花费的位移（预留接口
    /// </summary>
    /// <param name="cell"></param>
    /// <returns></returns>
    public float GetCostOfEnteringCell(T cell)
    {
        float extraCost = 0;
        // Every cell currently costs 1 to enter.
        return 1 + extraCost;
    }

    /// <summary>
    /// 获取某个元素周围的所有元素（需要判空）
    /// </summary>
    public List<T> GetAllAdjacentCells(int x, int y)
    {
        List<T> adjacent = new List<T>();
        // Neighbours are added in the order x-1, x+1, y-1, y+1. For example, (0,0) in a 3x3 grid
        // yields only (1,0) and (0,1). Slots that Init never filled come back as null.
        if (x > 0)
            adjacent.Add(_grid[x - 1, y]);
        if (x < Width - 1)
            adjacent.Add(_grid[x + 1, y]);
        if (y > 0)
            adjacent.Add(_grid[x, y - 1]);
        if (y < Height - 1)
            adjacent.Add(_grid[x, y + 1]);
        return adjacent;
    }


    /// <summary>
    /// 得到某个元素周围的可行列表
    /// </summary>
    public List<T> GetWakableCells(int x, int y, bool isAgent)
    {
        List<T> adjacent = GetAllAdjacentCells(x, y);

        for (int i = adjacent.Count - 1; i >= 0; i--)
        {
            // Walks backwards so that RemoveAt does not shift entries not yet checked. Each
            // neighbour must be non-null, since its X and Y are read.
            if (!_grid[adjacent[i].X, adjacent[i].Y].Walkable)
                adjacent.RemoveAt(i);
        }

        return adjacent;
    }


    /// <summary>
    /// 得到某个元素周围X类型所有元素
    /// </summary>
    public List<T> GetAdjacentCellsOfType(int x, int y, CellType cellType)
    {
        var adjacent = GetAllAdjacentCells(x, y);

        for (var i = adjacent.Count - 1; i >= 0; i--)
        {
            if (_grid[adjacent[i].X, adjacent[i].Y].CellType != cellType) adjacent.RemoveAt(i);
        }

        return adjacent;
    }


    /// <summary>
    /// 得到周围所有种类信息 用以文字提示
    /// </summary>
    public CellType[] GetAllAdjacentCellTypes(int x, int y)
    {
        // Slots are fixed: 0 is x-1, 1 is y+1, 2 is x+1 and 3 is y-1. Edge slots keep
        // default(CellType); at (0,0), slots 0 and 3 stay default.
        var cellTypes = new CellType[4];
        if (x > 0)
            cellTypes[0] = _grid[x - 1, y].CellType;
        if (x < Width - 1)
            cellTypes[2] = _grid[x + 1, y].CellType;
        if (y > 0)
            cellTypes[3] = _grid[x, y - 1].CellType;
        if (y < Height - 1)
            cellTypes[1] = _grid[x, y + 1].CellType;
        return cellTypes;
    }
}
