/// <summary>
/// Inventory item attributes that add nothing to what ObjAttribute defines.
/// </summary>
public class InventoryItemAttribute : ObjAttribute
{
    
}
