/*
 * Tests InventoryItem and InventoryManager directly, then plays GameManager through GameScene and
 * StandIn frames, checking spawned objects, HUD text, prompts and stacks. xUnit makes a new
 * GameTests instance for each test, so each gets a fresh scene. Parallel runs are turned off
 * because the scene, singleton, destroy queue and held keys are static, and a new scene clears
 * them.
 */
using System.Linq;
using Unity.Netcode;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InventoryTests
{
    [Fact]
    public void ConsumingMoreThanIsHeldFailsAndConsumingAllClearsTheName()
    {
        InventoryItem Item = new InventoryItem("Seed", 3);
        Assert.False(Item.CheckIfCanConsume(4));
        Assert.False(Item.Consume(4));
        // A consume that fails is expected to leave the quantity unchanged.
        Assert.Equal(3, Item.GetQuantity());
        Assert.True(Item.CheckIfCanConsume(3));
        Assert.True(Item.Consume(3));
        Assert.Equal("", Item.GetName());
    }

    [Fact]
    public void PickUpStacksTheSameNameAndMakesANewEntryForAnother()
    {
        GameScene Scene = new GameScene();
        InventoryManager Inventory = Scene.Inventory;
        InventoryItem Seeds = new InventoryItem("Seed", 3);
        Inventory.PickUpItem(Seeds);
        Inventory.PickUpItem(new InventoryItem("Seed", 2));
        Inventory.PickUpItem(new InventoryItem("Clippers", 1));
        Assert.Equal(new[] { "Seed 5", "Clippers 1" }, Scene.Stacks());
        // The stack holds 5 while the first item is still 3, because the inventory stores a new
        // item, not the one picked up.
        Assert.Equal(3, Seeds.GetQuantity());
    }
}

// Each test plays its own scene, as the start builds it
public class GameTests
{
    GameScene Scene = new GameScene();

    NetworkObject[] Spawned => Scene.Network.SpawnManager.SpawnedObjects.Values.ToArray();

    void Host()
    {
        // The frame first lets every script's Start run, and only then is the host button pressed.
        StandIn.RunFrame();
        Scene.Manager.HostButton();
    }

    [Fact]
    public void HostSpawnsThePlayerThatBecomesTheLocalPlayerObject()
    {
        Host();
        StandIn.RunFrame();
        Assert.Same(Spawned.Single(), Scene.Manager.LocalPlayerObject);
    }

    [Fact]
    public void AddressAndPortReachTheTransport()
    {
        Scene.AddressField.text = "localhost";
        Scene.Manager.OnValueChanged();
        Assert.Equal("localhost", Scene.Transport.Address);
        Scene.PortField.text = "7777";
        Scene.Manager.OnValueChanged();
        // Changing only the port is expected to keep the address already set.
        Assert.Equal("localhost", Scene.Transport.Address);
        Assert.Equal(7777, Scene.Transport.Port);
    }

    [Fact]
    public void OnlyTheHostStartsADayAndOnlyOnce()
    {
        StandIn.RunFrame();
        Scene.Manager.StartTheDay();
        // Before hosting, starting a day is expected to do nothing. A second start while hosting
        // keeps the day at 1.
        Assert.Equal(0, Scene.Manager.DayNumber.Value);
        Scene.Manager.HostButton();
        Scene.Manager.StartTheDay();
        Scene.Manager.StartTheDay();
        Assert.Equal(1, Scene.Manager.DayNumber.Value);
        Assert.False(Scene.StartTheDayButton.activeSelf);
    }

    [Fact]
    public void EndingTheDayLaundersADaysWorthOrAllThatIsLeft()
    {
        Host();
        Scene.Manager.StartTheDay();
        Scene.Manager.EndTheDay();
        // From 0 legal and 2000 illegal, one day moves 100: 100 and 1900. With only 60 illegal
        // left, all 60 moves: 160 and 0.
        Assert.Equal(100, Scene.Manager.SharedLegalMoney.Value);
        Assert.Equal(1900, Scene.Manager.SharedIllegalMoney.Value);
        Assert.False(Scene.Manager.IsPlayingTheDay.Value);
        Assert.True(Scene.StartTheDayButton.activeSelf);

        Scene.Manager.SharedIllegalMoney.Value = 60;
        Scene.Manager.EndTheDay();
        Assert.Equal(160, Scene.Manager.SharedLegalMoney.Value);
        Assert.Equal(0, Scene.Manager.SharedIllegalMoney.Value);
    }

    [Fact]
    public void TheHudShowsTheMoneyAndTheDayAndTheExtraInfoToggles()
    {
        StandIn.RunFrame();
        Assert.Equal("Shared Legal Money(0)\nShared Illegal Money(2000)\nDay 0\n", Scene.GameInfoText.text);
        Assert.False(Scene.ExtraInfoImage.activeSelf);
        Scene.Manager.OnShowExtraInfoClicked();
        StandIn.RunFrame();
        Assert.True(Scene.ExtraInfoImage.activeSelf);
        Assert.Contains("Laundered Per Day(100)", Scene.ExtraInfoText.text);
    }

    [Fact]
    public void TheHostSpawnsAPotAndAWallWhereAskedAndThePotsStartMakesItItsPrefab()
    {
        Host();
        Scene.Manager.InvokeSpawnItem("Basic Plant Pot", new Vector3(5, 0, 0));
        Scene.Manager.InvokeSpawnItem("WallBlock", new Vector3(0, 0, 4));
        // The scene has no "Table" prefab, so nothing is expected to spawn for it.
        Scene.Manager.InvokeSpawnItem("Table", new Vector3(1, 0, 0));
        Assert.Equal(new[] { "Player", "Basic Plant Pot", "WallBlock" }, Spawned.Select(Object => Object.gameObject.name));
        Assert.Equal(new Vector3(5, 0, 0), Spawned[1].transform.position);
        Assert.Equal(new Vector3(0, 0, 4), Spawned[2].transform.position);
        StandIn.RunFrame();
        // After a frame, the pot's itemPrefab is expected to be the spawned pot's own GameObject.
        Assert.Same(Spawned[1].gameObject, Spawned[1].GetComponent<Item_GrowingPot>().itemPrefab);
    }

    [Fact]
    public void NothingIsSpawnedWhenNotListeningOrAsAClient()
    {
        StandIn.RunFrame();
        Scene.Manager.InvokeSpawnItem("WallBlock", new Vector3(0, 0, 4));
        Scene.Manager.ClientButton();
        Scene.Manager.InvokeSpawnItem("WallBlock", new Vector3(0, 0, 4));
        // In this scene, StartClient sets listening but not host, so neither call is expected to
        // spawn anything.
        Assert.Empty(Spawned);
    }

    [Fact]
    public void FPicksUpTheNearDropsAndRemovesThoseNotKeptOnPickup()
    {
        Host();
        // The player is at the origin, so the drops are 1, 2 and 10 away. Only the first two are
        // expected to show prompts.
        Scene.Manager.SpawnWorldDropItemRpc("WorldDropItem", 3, "Seed", new Vector3(1, 0, 0));
        Scene.Manager.SpawnWorldDropItemRpc("WorldDropItem", 2, "Clippers", new Vector3(0, 0, 2));
        Scene.Manager.SpawnWorldDropItemRpc("WorldDropItem", 1, "Product", new Vector3(10, 0, 0));
        // Index 2 is the Clippers drop, after the player and Seed.
        GameScene.Set(Spawned[2].GetComponent<InteractBlock>(), "DontDeleteOnPickup", true);
        StandIn.RunFrame();
        StandIn.RunFrame();
        Assert.Equal(new[] { "Seed[3X]", "Clippers[2X]" }, Scene.Prompts());
        StandIn.Press(KeyCode.F);
        StandIn.RunFrame();
        Assert.Equal(new[] { "Seed 3", "Clippers 2" }, Scene.Stacks());
        // After F, the Seed drop is expected to be destroyed at the end of the frame. Clippers
        // stays because it is kept on pickup, and Product is too far to pick up.
        Assert.Equal(new[] { "Clippers", "Product" }, Spawned.Skip(1).Select(Object => Object.GetComponent<InteractBlock>().TheStoredItem.GetName()));
    }
}
