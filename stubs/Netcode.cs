// Stand-in for Unity's Netcode for GameObjects and its Unity Transport, written from what the scripts in src/ call:
// there is no network; the host, what it spawns and its RPCs live in this one process.
using System;
using System.Collections.Generic;
using UnityEngine;

// The scripts only name this namespace
namespace Unity.Collections { class Marker { } }

namespace Unity.Netcode
{
    public enum SendTo { Server, Everyone }

    // A call of an RPC method runs it here, as it would run on the host
    public class RpcAttribute : Attribute
    {
        public RpcAttribute(SendTo target) { }
    }

    public class NetworkVariable<T>
    {
        public T Value;

        public NetworkVariable(T value = default) => Value = value;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkManager NetworkManager => NetworkManager.Singleton;
        public bool IsHost => NetworkManager != null && NetworkManager.IsHost;
        public ulong NetworkObjectId => GetComponent<NetworkObject>().NetworkObjectId;
    }

    public class NetworkObject : MonoBehaviour
    {
        public ulong NetworkObjectId { get; private set; }

        public void Spawn(bool destroyWithScene = false)
        {
            NetworkObjectId = ++NetworkManager.Singleton.LastId;
            NetworkManager.Singleton.SpawnManager.SpawnedObjects[NetworkObjectId] = this;
        }

        internal override void OnDestroyed() => NetworkManager.Singleton?.SpawnManager.SpawnedObjects.Remove(NetworkObjectId);
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton { get; private set; }
        public bool IsHost { get; private set; }
        public bool IsListening { get; private set; }
        public NetworkClient LocalClient { get; } = new NetworkClient();
        public NetworkSpawnManager SpawnManager { get; } = new NetworkSpawnManager();
        // The stand-in's own: what StartHost spawns as the local player
        public GameObject StandInPlayerPrefab;
        internal ulong LastId;

        public NetworkManager() => Singleton = this;

        public void StartHost()
        {
            if (IsListening) { return; }
            IsHost = IsListening = true;
            LocalClient.PlayerObject = Instantiate(StandInPlayerPrefab).GetComponent<NetworkObject>();
            LocalClient.PlayerObject.Spawn();
        }

        // With no network the client connects to nothing
        public void StartClient() => IsListening = true;
    }

    public class NetworkClient
    {
        public NetworkObject PlayerObject;
    }

    public class NetworkSpawnManager
    {
        public Dictionary<ulong, NetworkObject> SpawnedObjects = new Dictionary<ulong, NetworkObject>();
    }
}

namespace Unity.Netcode.Transports.UTP
{
    // Keeps what it was given
    public class UnityTransport : MonoBehaviour
    {
        public string Address;
        public ushort Port;

        public void SetConnectionData(string ipv4Address, ushort port, string listenAddress = null)
        {
            Address = ipv4Address;
            Port = port;
        }
    }
}
