/*
 * Builds the scene the scripts expect out of bare GameObjects: a NetworkManager with its transport
 * and an inactive player prefab, a GameManager wired to canvas inputs and texts, and inactive pot,
 * wall block and world drop prefabs. Public fields are assigned directly, and private serialized
 * ones go through Set by reflection. The same objects stay in public fields so Program and the
 * tests can fill inputs and read the HUD. Prompts and Stacks turn the shown drop prompts and the
 * inventory stacks into lines of text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;

// The scene the scripts look for, built from blank objects as the engine would load it from the scene file
public class GameScene
{
    public NetworkManager Network;
    public UnityTransport Transport;
    public GameManager Manager;
    public InventoryManager Inventory;
    public TMP_InputField AddressField;
    public TMP_InputField PortField;
    public TMP_Text GameInfoText;
    public TMP_Text ExtraInfoText;
    public GameObject ExtraInfoImage;
    public GameObject StartTheDayButton;

    public GameScene()
    {
        // Clears the static scene list, destroy queue, started set and held keys, so each new
        // GameScene (one per test) runs none of an earlier scene's objects.
        StandIn.NewScene();
        Network = Make<NetworkManager>("NetworkManager");
        Transport = Network.gameObject.AddComponent<UnityTransport>();
        Network.StandInPlayerPrefab = Prefab("Player");
        // The camera is a child of the prefab, so a copy of the prefab gets its own camera, and
        // the copy's PlayerScript points at that camera.
        Network.StandInPlayerPrefab.AddComponent<PlayerScript>().Camera = Child("Camera", Network.StandInPlayerPrefab);

        Manager = Make<NetworkObject>("GameManager").gameObject.AddComponent<GameManager>();
        Manager.NetworkManagerGameObject = Network.gameObject;
        GameObject Canvas = new GameObject("MainCanvas");
        Inventory = Canvas.AddComponent<InventoryManager>();
        Manager.AddressInputField = (AddressField = Make<TMP_InputField>("AddressInputField", Canvas)).gameObject;
        Manager.PortInputField = (PortField = Make<TMP_InputField>("PortInputField", Canvas)).gameObject;
        Set(Manager, "GameInfoText", GameInfoText = Make<TMP_Text>("GameInfoText", Canvas));
        Set(Manager, "StartTheDayButton", StartTheDayButton = Child("StartTheDayButton", Canvas));
        Set(Manager, "ExtraInfoImage", ExtraInfoImage = Child("ExtraInfoImage", Canvas));
        // Put under ExtraInfoImage, so hiding the image also takes the text out of the active
        // hierarchy.
        Set(Manager, "ExtraInfoText", ExtraInfoText = Make<TMP_Text>("ExtraInfoText", ExtraInfoImage));

        GameObject GrowPot = Prefab("Basic Plant Pot");
        GrowPot.AddComponent<Item_GrowingPot>();
        Set(Manager, "GrowPotPrefab", GrowPot.GetComponent<NetworkObject>());
        Set(Manager, "WallBlockPrefab", Prefab("WallBlock").GetComponent<NetworkObject>());
        GameObject WorldDropItem = Prefab("WorldDropItem");
        GameObject InteractText = Make<TMP_Text>("InteractText", WorldDropItem).gameObject;
        InteractText.SetActive(false);
        Set(WorldDropItem.AddComponent<InteractBlock>(), "InteractText", InteractText);
        Set(Manager, "WorldDropItem", WorldDropItem.GetComponent<NetworkObject>());
    }

    // The texts of the interact prompts that are shown
    public IEnumerable<string> Prompts()
    {
        // Reads the private InteractText of every spawned object that has an InteractBlock and
        // keeps only the active ones. The query is lazy, so it shows the state at the moment it is
        // enumerated.
        return Network.SpawnManager.SpawnedObjects.Values.Select(Spawned => Spawned.GetComponent<InteractBlock>()).Where(Block => Block != null)
            .Select(Block => (GameObject)typeof(InteractBlock).GetField("InteractText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Block))
            .Where(Text => Text.activeSelf).Select(Text => Text.GetComponent<TMP_Text>().text);
    }

    // The inventory's stacks, a name and a quantity each
    public IEnumerable<string> Stacks()
    {
        // A stack named Seed with quantity 5 gives "Seed 5".
        return Inventory.Items.Select(Item => Item.GetName() + " " + Item.GetQuantity());
    }

    // Sets a private serialized field, as the scene file would
    public static void Set(object Target, string Field, object Value)
    {
        // Finds only non-public instance fields, and a private one only when it is declared on the
        // target's runtime type. Any other name makes GetField return null, and SetValue then
        // throws a NullReferenceException.
        Target.GetType().GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Target, Value);
    }

    static GameObject Child(string Name, GameObject Parent = null)
    {
        GameObject Made = new GameObject(Name);
        Made.transform.parent = Parent?.transform;
        return Made;
    }

    static T Make<T>(string Name, GameObject Parent = null) where T : Component, new()
    {
        return Child(Name, Parent).AddComponent<T>();
    }

    static GameObject Prefab(string Name)
    {
        // Prefabs stay inactive, so frames run none of their scripts and Find skips them;
        // Instantiate makes active copies.
        GameObject Made = Make<NetworkObject>(Name).gameObject;
        Made.SetActive(false);
        return Made;
    }
}
