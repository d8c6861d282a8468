/*
 * Turns this object each frame to face a player found by name at start. The target point keeps
 * this object's own height, so it rotates only about the vertical axis.
 */
using UnityEngine;

public class LookAtEye : MonoBehaviour
{
    public Transform target;
    public bool watchAtPlayerOne;

    private void Start()
    {
        if (watchAtPlayerOne)
        {
            target = GameObject.Find("Player (1)").transform;
        }

        if (!watchAtPlayerOne)
        {
            target = GameObject.Find("Player (2)").transform;
        }
    }
    void Update()
    {
        Vector3 targetPos = new Vector3(target.position.x, transform.position.y, target.position.z);
        transform.LookAt(targetPos);
    }
}
