/*
 * Holds the shared session state for a Netcode for GameObjects game. UI buttons start a client or
 * a host, and the typed address and port are fed to the Unity transport. Replicated variables
 * track the day and money counters. Any peer asks the server through RPCs to spawn pots, wall
 * blocks or dropped items, or to despawn an object by network id; a dropped item's name and
 * quantity are then pushed to every peer. Each frame the two info panels are rebuilt from the
 * replicated values, and the local player object that InteractBlock instances read is cached here.
 */
using Unity.Collections;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;
using UnityEngine.Rendering;
using TMPro;

public class GameManager : NetworkBehaviour
{

    /// <summary>
    /// Stays null until the NetworkManager's local client has a player object; Update retries each
    /// frame until it is set.
    /// </summary>
    public NetworkObject LocalPlayerObject;
    public GameObject NetworkManagerGameObject;
    /// <summary>
    /// Cached in Start; ClientButton and HostButton do nothing while it is null.
    /// </summary>
    private NetworkManager NManager;
    private NetworkObject NetObject;

    /// <summary>
    /// NetworkVariables replicate server-side values to every peer, and the constructor argument is
    /// the starting value, so illegal money starts at 2000 and legal money at 0.
    /// </summary>
    public NetworkVariable<int> SharedLegalMoney = new NetworkVariable<int>();
    public NetworkVariable<int> SharedIllegalMoney = new NetworkVariable<int>(2000);
    public NetworkVariable<int> DayNumber = new NetworkVariable<int>();
    public NetworkVariable<int> CustomersPerDay = new NetworkVariable<int>(3);
    public NetworkVariable<int> CurrentCustomerOfDay = new NetworkVariable<int>();
    public NetworkVariable<bool> IsPlayingTheDay = new NetworkVariable<bool>();
    public NetworkVariable<int> LaunderedPerCustomer = new NetworkVariable<int>(5);
    public NetworkVariable<int> LaunderedPerDay = new NetworkVariable<int>(100);

    public GameObject AddressInputField;
    /// <summary>
    /// Last text read from the input fields by OnValueChanged.
    /// </summary>
    private string AddressInput = "";
    public GameObject PortInputField;
    private string PortInput = "";

    [HeaderAttribute("Prefabs")]
    [SerializeField] NetworkObject GrowPotPrefab;
    [SerializeField] NetworkObject WallBlockPrefab;
    [SerializeField] NetworkObject WorldDropItem;

    /// <summary>
    /// Toggled by OnShowExtraInfoClicked and applied to ExtraInfoImage on every Update.
    /// </summary>
    bool ShowExtraInfoBool = false;
    [SerializeField] GameObject TheFloorItems;
    [SerializeField] TMP_Text GameInfoText;
    [SerializeField] GameObject ShowExtraInfoButton;
    [SerializeField] GameObject StartTheDayButton;
    [SerializeField] GameObject ExtraInfoImage;
    [SerializeField] TMP_Text ExtraInfoText;


    /// <summary>
    /// Works only on the host and only when no day is running, so a second click during a day
    /// changes nothing; it resets the customer count, advances DayNumber by one and hides the start
    /// button.
    /// </summary>
    public void StartTheDay()
    {
        if (IsHost)
        {

            if (!IsPlayingTheDay.Value)
            {
                CurrentCustomerOfDay.Value = 0;
                DayNumber.Value += 1;
                IsPlayingTheDay.Value = true;
                StartTheDayButton.SetActive(false);
            }
            
        }
    }
    /// <summary>
    /// Moves at most LaunderedPerDay from illegal to legal money. With 2000 illegal and 100 per
    /// day, legal money gains 100 and illegal money drops to 1900; with 60 illegal, legal money
    /// gains 60 and illegal money becomes 0.
    /// </summary>
    public void EndTheDay()
    {
        IsPlayingTheDay.Value = false;
        CurrentCustomerOfDay.Value = 0;
        StartTheDayButton.SetActive(true);
        if (SharedIllegalMoney.Value <= LaunderedPerDay.Value)
        {
            SharedLegalMoney.Value += SharedIllegalMoney.Value;
            SharedIllegalMoney.Value = 0;
        }
        else
        {
            SharedLegalMoney.Value += LaunderedPerDay.Value;
            SharedIllegalMoney.Value -= LaunderedPerDay.Value;
        }
    }

    public void OnShowExtraInfoClicked() { ShowExtraInfoBool = !ShowExtraInfoBool; }

    public void ClientButton()
    {
        if (NManager != null)
        {
            NManager.StartClient();
        }
    }
    public void HostButton()
    {
        if (NManager != null)
        {
            NManager.StartHost();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (IsHost)
        {
            if (IsPlayingTheDay != null)
            {
                StartTheDayButton.SetActive(!IsPlayingTheDay.Value);
            }

        }

        NManager = NetworkManagerGameObject.GetComponent<NetworkManager>();
        NetObject = GetComponent<NetworkObject>();
        
    }

    /// <summary>
    /// Copies both input fields into the UnityTransport connection data, so it must run before
    /// ClientButton or HostButton for the typed values to be used. If the port fails to parse, for
    /// example "abc" or "70000", Port is left at 0.
    /// </summary>
    public void OnValueChanged()
    {
        AddressInput = AddressInputField.GetComponent<TMP_InputField>().text;
        PortInput = PortInputField.GetComponent<TMP_InputField>().text;
        ushort.TryParse(PortInput, out ushort Port);
        NetworkManagerGameObject.GetComponent<UnityTransport>().SetConnectionData(AddressInput , Port, null);
    }

    /// <summary>
    /// Executes on the server whichever peer calls it. Only the two recognised item strings pick a
    /// prefab; any other string spawns nothing, and Spawn(false) keeps the object from being
    /// destroyed with the scene.
    /// </summary>
    [Rpc(SendTo.Server)]
    public void SpawnItemRpc(string Item, Vector3 Position)
    {
        // Skips all work while networking is not running, for example before a host or client has
        // started.
        if (NetworkManager == null || !NetworkManager.IsListening) { return; }
        if (NetworkManager.Singleton.IsHost)
        {
            print("Creating " + Item + " At " + Position.ToString());
            if(Item == "Basic Plant Pot")
            {
                if (GrowPotPrefab != null)
                {
                    NetworkObject TheObject = Instantiate(GrowPotPrefab);
                    TheObject.transform.position = Position;
                    TheObject.Spawn(false);
                }
            }
            if (Item == "WallBlock")
            {
                if (WallBlockPrefab != null)
                {
                    NetworkObject TheObject = Instantiate(WallBlockPrefab);
                    TheObject.transform.position = Position;
                    TheObject.Spawn(false);
                }
            }


        }
        else
        {
            print("Is Not Host");
        }
    }

    /// <summary>
    /// Looks the id up in the server's SpawnedObjects; an id that is not present throws, and the
    /// exception is caught and printed.
    /// </summary>
    [Rpc(SendTo.Server)]
    public void DeleteNetworkObjectRpc(ulong NetObjectID)
    {
        if (NetworkManager == null || !NetworkManager.IsListening) { return; }

        print("Destroying NetObject: " + NetObjectID.ToString());
        try
        {
            Destroy(NetworkManager.SpawnManager.SpawnedObjects[NetObjectID].gameObject);
            Destroy(NetworkManager.SpawnManager.SpawnedObjects[NetObjectID]);
                
        }
        catch (System.Exception ex)
        {
            print(ex);
        }
    }

    /// <summary>
    /// Runs on every peer, the server included, so each copy of the object shows the same stored
    /// item name and quantity; the object must already be spawned on that peer.
    /// </summary>
    [Rpc(SendTo.Everyone)]
    public void UpdateInteractBlockRpc(ulong NetObjectID, string Type, int Quantity)
    {
        if (NetworkManager == null || !NetworkManager.IsListening) { return; }

        
        NetworkManager.SpawnManager.SpawnedObjects[NetObjectID].GetComponent<InteractBlock>().TheStoredItem.SetName(Type);
        NetworkManager.SpawnManager.SpawnedObjects[NetObjectID].GetComponent<InteractBlock>().TheStoredItem.SetQuantity(Quantity);

        
    }

    [Rpc(SendTo.Server)]
    public void SpawnWorldDropItemRpc(string Item, int Quantity, string Type, Vector3 Position)
    {
        if (NetworkManager == null || !NetworkManager.IsListening) { return; }
        if (NetworkManager.Singleton.IsHost)
        {
            print("Creating " + Item + " At " + Position.ToString());
            NetworkObject NewNetObject = null;
            // Only the "WorldDropItem" string spawns anything here.
            if (Item == "WorldDropItem")
            {
                if (WorldDropItem != null)
                {
                    NewNetObject = Instantiate(WorldDropItem);
                    NewNetObject.transform.position = Position;
                    NewNetObject.Spawn(false);

                    // This call must come after Spawn, because NetworkObjectId is assigned when
                    // the object spawns.
                    UpdateInteractBlockRpc(NewNetObject.NetworkObjectId, Type, Quantity);
                }
            }
        }
        else
        {
            print("Is Not Host");
        }
    }

    public void InvokeSpawnItem(string Item, Vector3 Position)
    {
        SpawnItemRpc(Item, Position);
    }

    // Update is called once per frame
    void Update()
    {
        // Both text panels are rebuilt from scratch every frame from the current replicated
        // values.
        string DebugString = "";
        DebugString += "Customers Per Day("+CustomersPerDay.Value.ToString()+")\n";
        DebugString += "Current Customer of Day(" + CurrentCustomerOfDay.Value.ToString() + ")\n";
        DebugString += "Is Playing The Day(" + IsPlayingTheDay.Value.ToString() + ")\n";
        DebugString += "Laundered Per Customer(" + LaunderedPerCustomer.Value.ToString() + ")\n";
        DebugString += "Laundered Per Day(" + LaunderedPerDay.Value.ToString() + ")\n";
        ExtraInfoText.text = DebugString;
        ExtraInfoImage.SetActive(ShowExtraInfoBool);


        DebugString = "";
        if (SharedLegalMoney != null)
        {
            DebugString = "Shared Legal Money(" + SharedLegalMoney.Value.ToString() + ")\n";
        }
        if (SharedIllegalMoney != null)
        {
            DebugString += "Shared Illegal Money(" + SharedIllegalMoney.Value.ToString() + ")\n";
        }
        if (DayNumber != null)
        {
            DebugString += "Day " +DayNumber.Value.ToString() + "\n";
        }
        GameInfoText.text = DebugString;

        if (LocalPlayerObject == null)
        {
            if (NManager != null)
            { 
                LocalPlayerObject = NManager.LocalClient.PlayerObject;
            }
        }
    }
}
