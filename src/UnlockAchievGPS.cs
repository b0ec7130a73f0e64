using UnityEngine;

/// <summary>
/// Unlocks Google Play Games achievements through Unity's Social API.
/// </summary>
public class UnlockAchievGPS : Singleton<UnlockAchievGPS>
{
    public void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100, success => Debug.Log((success ? "Achievement unlocked: " : "Achievement failed: ") + id));
    }
}
