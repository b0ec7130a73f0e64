/*
 * Carries only a public isDead flag, which the example and tests set.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour
{
    public bool isDead;
}
