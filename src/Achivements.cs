/*
 * A static counter, KilledBoss, shared by every instance and caller.
 */
using UnityEngine;

public class Achivements : MonoBehaviour
{
    public static int KilledBoss;
}
