/*
 * Item subclass for seeds that inherits every field and Start unchanged.
 */
using UnityEngine;

public class Item_Seed : Item
{
}
