/*
 * Item subclass for light stands that inherits all of Item unchanged.
 */
using UnityEngine;

public class Item_GrowLightStand : Item
{
}
