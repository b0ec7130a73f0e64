/*
 * Carries one public flag, unityadsbasladi, set by the example and cleared after ads.
 */
using UnityEngine;

public class RewardedReklam : MonoBehaviour
{
    public bool unityadsbasladi;
}
