/*
 * Reads commands from standard input until it ends. The first word picks an action on the
 * GameManager, the scene's fields or StandIn. After each command a frame runs, then the HUD, the
 * shown prompts and the stacks are printed. The frame before the loop lets every script's Start
 * run first. A bad command's exception is printed, and the loop goes on.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: builds the scene, then plays it from typed commands, one a line, running a frame after each
GameScene Scene = new GameScene();
StandIn.RunFrame();
string Line;
while ((Line = Console.ReadLine()) != null)
{
    string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Uses the last three words as x y z: "walk 1 0 2" gives (1, 0, 2).
    Vector3 Position() => new Vector3(float.Parse(Words[^3]), float.Parse(Words[^2]), float.Parse(Words[^1]));
    string Name(int Skip) => string.Join(" ", Words[1..^Skip]);
    try
    {
        switch (Words.FirstOrDefault())
        {
            case "host": Scene.Manager.HostButton(); break;
            case "client": Scene.Manager.ClientButton(); break;
            case "address": Scene.AddressField.text = Name(0); Scene.Manager.OnValueChanged(); break;
            case "port": Scene.PortField.text = Name(0); Scene.Manager.OnValueChanged(); break;
            case "start": Scene.Manager.StartTheDay(); break;
            case "end": Scene.Manager.EndTheDay(); break;
            case "info": Scene.Manager.OnShowExtraInfoClicked(); break;
            case "spawn": Scene.Manager.InvokeSpawnItem(Name(3), Position()); break;
            // Format is name, quantity, position: "drop Seed 3 1 0 0" reads 3 from Words[^4] and
            // "Seed" from Name(4).
            case "drop": Scene.Manager.SpawnWorldDropItemRpc("WorldDropItem", int.Parse(Words[^4]), Name(4), Position()); break;
            case "walk": Scene.Network.LocalClient.PlayerObject.transform.position = Position(); break;
            case "f": StandIn.Press(KeyCode.F); break;
            default: Console.WriteLine("Unknown command: " + Line); break;
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine(ex.Message);
    }
    StandIn.RunFrame();
    Console.Write(Scene.GameInfoText.text + (Scene.ExtraInfoImage.activeSelf ? Scene.ExtraInfoText.text : ""));
    Console.Write(string.Concat(Scene.Prompts().Select(Prompt => Prompt + "\n")));
    Console.Write(string.Concat(Scene.Stacks().Select(Stack => Stack + "\n")));
}
