/*
 * Item subclass for grow lights, adding no members of its own.
 */
using UnityEngine;

public class Item_GrowLight : Item
{
}
