/*
 * Turns a networked object into something the local player can pick up. Each frame it finds the
 * GameManager and main canvas by name and borrows the local player from GameManager. When that
 * player is within DistanceToInteract, it shows a label with the stored item's name and quantity.
 * Pressing F in range hands the stored InventoryItem to the canvas's InventoryManager and, unless
 * DontDeleteOnPickup is set, asks the server to despawn this object.
 */
using Unity.Netcode;
using UnityEngine;
using UnityEngine.Rendering;
using TMPro;
using UnityEngine.UIElements;

public class InteractBlock : NetworkBehaviour
{
    NetworkObject LocalPlayerObject;
    [SerializeField] GameObject GameManager;
    [SerializeField] float DistanceToInteract = 3.0f;
    GameObject MainCanvas;
    [SerializeField] GameObject InteractText;
    /// <summary>
    /// May also be written by GameManager.UpdateInteractBlockRpc, which sets its name and quantity
    /// on every peer.
    /// </summary>
    public InventoryItem TheStoredItem = new();
    [SerializeField] string StoredItemName = "";
    [SerializeField] bool DontDeleteOnPickup = false;
    [SerializeField] int StoredItemQuantity = 0;

    // Start is called before the first frame update
    void Start()
    {
        // The inspector name is used only when no name is set yet, so a name already assigned is
        // kept; the quantity is applied only when the inspector value is non-zero.
        if (TheStoredItem.GetName() == "" || TheStoredItem.GetName() == null)
        {
            TheStoredItem.SetName(StoredItemName);
        }
        if (StoredItemQuantity != 0)
        {
            TheStoredItem.SetQuantity(StoredItemQuantity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager == null)
        {
            GameManager = GameObject.Find("GameManager");
        }
        if (MainCanvas == null)
        {
            MainCanvas = GameObject.Find("MainCanvas");
        }
        if (LocalPlayerObject == null)
        {
            LocalPlayerObject = GameManager.GetComponent<GameManager>().LocalPlayerObject;
        }
        else
        {
            // Uses straight-line distance, so with the default 3.0 a player 2.5 units away sees
            // the label.
            if ((LocalPlayerObject.transform.position - this.transform.position).magnitude <= DistanceToInteract)
            {
                InteractText.GetComponent<TMP_Text>().text = TheStoredItem.GetName() + "[" + TheStoredItem.GetQuantity().ToString() + "X]";
                InteractText.transform.LookAt(LocalPlayerObject.GetComponent<PlayerScript>().Camera.transform.position);
                // LookAt aims the label's forward axis at the camera, and the half turn about up
                // makes its readable side face the player.
                InteractText.transform.Rotate(Vector3.up, 180);
                InteractText.SetActive(true);
                if (Input.GetKeyDown(KeyCode.F))
                {
                    if (MainCanvas != null)
                    {
                        MainCanvas.GetComponent<InventoryManager>().PickUpItem(TheStoredItem);
                        if (!DontDeleteOnPickup)
                        {
                            GameManager.GetComponent<GameManager>().DeleteNetworkObjectRpc(NetworkObjectId);
                        }
                    }
                }
            }
            else
            {
                InteractText.SetActive(false);
            }
        }


    }
}
