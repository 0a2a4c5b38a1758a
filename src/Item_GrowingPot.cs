/*
 * Item subclass for growing pots that inherits all of Item unchanged.
 */
using UnityEngine;

public class Item_GrowingPot : Item
{
}
