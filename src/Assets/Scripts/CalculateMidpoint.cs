/*
 * Places this object each frame at the midpoint between two player transforms.
 */
using UnityEngine;

public class CalculateMidpoint : MonoBehaviour
{
    public Transform playerOne;
    public Transform playerTwo;
    public float minDistance = 7f;

    void Update()
    {
        Vector3 middlePoint = playerOne.position + (playerTwo.position - playerOne.position) / 2;
        float distance = Vector3.Distance(playerOne.position, playerTwo.position);
        if (distance >= minDistance)
        {
            // This replaces the midpoint's height rather than adding to it: players 10 units apart
            // put it at y = 5.
            middlePoint.y = distance / 2;
        }
        transform.position = middlePoint;
    }
}
