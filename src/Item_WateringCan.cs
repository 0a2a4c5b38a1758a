/*
 * Item subclass for watering cans, adding no members of its own.
 */
using UnityEngine;

public class Item_WateringCan : Item
{
}
