/// <summary>
/// A card's logic: its level and its cell on the board, joined to the TileItem that shows it.
/// </summary>
public class Item
{
    public int Level;
    public int Row { get; private set; }
    public int Column { get; private set; }
    public TileItem Tile { get; private set; }

    public Item(int row, int column, int level, TileItem tile)
    {
        Row = row;
        Column = column;
        Level = level;
        Tile = tile;
    }

    public void SetCell(int row, int column)
    {
        Row = row;
        Column = column;
    }
}
