/// <summary>
/// A stack entry that holds one InventoryItemAttribute in a public field.
/// </summary>
public class InventoryItemStack
{
    public InventoryItemAttribute _attribute;
}
