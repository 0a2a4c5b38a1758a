/*
 * Plain data holder for one inventory stack: a name, a quantity, a maximum quantity and a
 * stackable flag, each read and written through getter and setter pairs.
 */
using UnityEngine;


public class InventoryItem
{
    [SerializeField] string ItemName;
    [SerializeField] int Quantity;
    [SerializeField] int MaxQuantity;
    [SerializeField] bool CanStack;

    public InventoryItem() { }

    public InventoryItem(string N, int Q)
    {
        ItemName = N;
        Quantity = Q;
    }

    ~InventoryItem()
    {

    }

    public string GetName()
     {
        return ItemName;
     }

     public void SetName(string n)
     {
         ItemName = n;
     }
     
     public int GetQuantity() 
    {
        return Quantity;
    }
     
     public void SetQuantity(int Q)
    {
        Quantity = Q;
    }
     
     public int GetMaxQuantity()
    {
       return MaxQuantity;
    }
     
     public void SetMaxQuantity(int newMaxQuantity)
     {
         MaxQuantity = newMaxQuantity;
     }
     
     public bool GetCanStack()
    {
        return CanStack;
    }
     
     public void SetCanStack(bool newCanStack)
     {
        CanStack = newCanStack;
     }

     /// <summary>
     /// Adds without checking MaxQuantity, and negative values lower the quantity.
     /// </summary>
     public void AddToQuantity(int addingQuantity)
    {
        Quantity += addingQuantity;
    }

    /// <summary>
    /// Applies the same test as Consume without changing any state.
    /// </summary>
    public bool CheckIfCanConsume(int ConsumeAmount)
     {
         if (Quantity >= ConsumeAmount)
         {
             return true;
         }
         return false;
    }



     /// <summary>
     /// Subtracts only when enough remains: quantity 5 consuming 3 leaves 2 and returns true, while
     /// consuming 6 changes nothing and returns false. Reaching zero also clears the name.
     /// </summary>
     public bool Consume(int ConsumeAmount)
    {
        if (Quantity >= ConsumeAmount)
        {
            Quantity -= ConsumeAmount;

            if (Quantity <= 0)
            { 
                ItemName = "";
            }

            return true;
        }

        return false;
     }
}
