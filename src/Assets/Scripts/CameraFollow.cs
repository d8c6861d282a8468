/*
 * Keeps this object at the player's position plus its own starting position, applied after Update
 * each frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public GameObject player;
    Vector3 offset;
    Quaternion playerRot;

    void Start()
    {
        offset = transform.position;
    }

    void LateUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
