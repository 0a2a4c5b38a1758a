/*
 * Item subclass for products, adding no members to the Item base.
 */
using UnityEngine;

public class Item_Product : Item
{
}
