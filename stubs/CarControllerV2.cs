// Stand-in for the car controller package on the player car: the component switch and the dashboard
// flag that the game sets. It drives nothing; SlotBsedController moves the car.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
    public bool dashBoard = true;
}
