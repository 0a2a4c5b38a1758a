/*
 * Base component for a pickable item, holding display text, stack counts and an ItemType category;
 * on Start it records its own GameObject as itemPrefab.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public string itemName;
    public string itemDescription;
    public GameObject itemPrefab;
    public bool isStackable;
    public int currentStackedAmount = 1;
    public int maxStackableAmount;
    public enum ItemType { GrowingPot, GrowingMedium, Seed, WateringCan, LightStand, GrowLight, Clippers, Product };
    public ItemType itemType;

    // Start is called before the first frame update
    void Start()
    {
        itemPrefab = this.gameObject;
    }
}
