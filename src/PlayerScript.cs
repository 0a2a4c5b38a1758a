/*
 * Only holds the player's camera object, set on the prefab.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public GameObject Camera;
}
