/*
 * Item subclass for growing medium, adding no members of its own.
 */
using UnityEngine;

public class Item_GrowingMedium : Item
{
}
