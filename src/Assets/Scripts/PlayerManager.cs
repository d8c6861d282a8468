/*
 * Holds one flag saying whether this player carries a pellet.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public bool isHoldingPellet;
}
