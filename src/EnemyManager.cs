/*
 * Two public fields, WaveReady and WaveNumber, that other scripts read and set.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public bool WaveReady;
    public int WaveNumber;
}
