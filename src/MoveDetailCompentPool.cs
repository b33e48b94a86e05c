/*
 * Builds ItemMovementDetail instances bound to this pool for later return.
 */
using UnityEngine;

public class MoveDetailCompentPool: Pool<ItemMovementDetail>
{

    protected override ItemMovementDetail Product()
    {
        var detail = new ItemMovementDetail();
        detail.Register(this);
        return detail;
    }
}
