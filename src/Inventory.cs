/*
 * Exposes a list of item stacks that only the class itself can assign.
 */
using System.Collections.Generic;

public class Inventory
{
    public List<InventoryItemStack> Items { get; private set; }
}
