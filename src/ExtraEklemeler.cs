using UnityEngine;

public class ExtraEklemeler : MonoBehaviour
{
    /// <summary>
    /// The ad was watched: the ad pause ends.
    /// </summary>
    public void Reklamizlendi()
    {
        Singleton<GameManager>.Instance.reklamzamani = false;
        Singleton<GameManager>.Instance.reklamgosterildi = true;
    }
}
