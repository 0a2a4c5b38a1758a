/*
 * Editor-creatable asset holding a list of prefab GameObjects, made through the CreateAssetMenu
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PrefabList-", menuName = "PrefabList/Prefab List", order = 1)]
public class ItemsList : ScriptableObject
{
    public List<GameObject> prefabs;
}
