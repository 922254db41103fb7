/*
 * Pressing J tweens Door over one second to its negated height, so y 2 moves to y -2.
 */
using DG.Tweening;
using UnityEngine;

public class DoorController : MonoBehaviour
{
    [SerializeField]
    private Transform Door;

    public void OpenDoor()
    {
        float currentPosition = Door.position.y;
        Door.DOMoveY(-currentPosition, 1.0f);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            OpenDoor();
            
        }

    }
}
