/*
 * The static constructor loads every ShipComponent asset from the Resources folder ShipComponents
 * once, on first access to the class, and exposes them through a read-only wrapper over the same
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public static class ShipComponentInventory
{
    public static ReadOnlyCollection<ShipComponent> allShipComponents;
    static List<ShipComponent> allShipComponentsInternal;

    static ShipComponentInventory() {
        allShipComponentsInternal = new List<ShipComponent>(Resources.LoadAll<ShipComponent>("ShipComponents"));
        allShipComponents = new ReadOnlyCollection<ShipComponent>(allShipComponentsInternal);
    }
}
