/*
 * Item subclass for clippers that inherits every field and Start unchanged.
 */
using UnityEngine;

public class Item_Clippers : Item
{
}
