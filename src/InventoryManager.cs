/*
 * Keeps one stack per item name: a pickup adds to the stack of the same name, or else stores a new
 * item, never the one passed in.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    public List<InventoryItem> Items = new List<InventoryItem>();

    public void PickUpItem(InventoryItem NewItem)
    {
        InventoryItem Stack = Items.Find(Item => Item.GetName() == NewItem.GetName());
        if (Stack != null)
        {
            Stack.AddToQuantity(NewItem.GetQuantity());
        }
        else
        {
            Items.Add(new InventoryItem(NewItem.GetName(), NewItem.GetQuantity()));
        }
    }
}
