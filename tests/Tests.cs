/*
 * Plays the game's scripts on a fresh Scene for each test and asserts on the fields, PlayerPrefs
 * and log lines they change. SceneTest builds the scene, sends console output to a StringWriter so
 * Logged can count messages, and zeroes TotalScore's static tallies, which Engine.Reset does not
 * touch. Parallel runs are off because the engine's scene and clock, PlayerPrefs, Console and
 * those statics are shared by the whole process. Time moves only through Engine.Frame and
 * Engine.Run in 0.1 s steps, so every asserted time is a count of frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a new scene; the log is kept to count what was shown.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// Both values depend on System.Random's sequence for the seed and on the hit making the first
    /// draw after InitState; an extra draw before the hit would change what they give.
    /// </summary>
    protected const int NoCritical = 2, Critical = 8; // seeds whose hit draw is not 4, and is 4
    /// <summary>
    /// Field initializers run before the constructor body, so the scene is built and PlayerPrefs
    /// cleared before output is captured.
    /// </summary>
    protected readonly Scene s = new Scene();
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        TotalScore.Zkantamu = TotalScore.Maluda = TotalScore.Kletona = TotalScore.Octupus = TotalScore.DarkChef = 0;
    }

    /// <summary>
    /// Splitting on the text gives one more piece than it has matches: a log holding it twice
    /// splits into three pieces, giving 2.
    /// </summary>
    protected int Logged(string text) => log.ToString().Split(text).Length - 1;
    protected static int Saved(string key) => PlayerPrefs.GetInt(key);
}

public class CountdownTests : SceneTest
{
    [Fact]
    public void ShowsWholeSecondsLeftThenDestroysItself()
    {
        // 5 frames show 3; 35 frames show 0; the countdown is gone by 4.1 s.
        Engine.Run(0.5f);
        Assert.Equal("3", s.Countdown._sayimText.text);
        Engine.Run(3f);
        Assert.Equal("0", s.Countdown._sayimText.text);
        Engine.Run(0.6f);
        Assert.True(s.Countdown == null);
    }
}

public class KingTests : SceneTest
{
    [Fact]
    public void AppearsWhenTheWaveIsReady_AndShowsItsHealth()
    {
        // The first frame runs Start, which must have hidden the King before the checks.
        Engine.Frame(0.1f);
        Assert.False(s.King._coll.enabled || s.King._renderer.enabled || s.King._anim.enabled);
        Assert.Equal(1000, s.King.healthSlider.maxValue);
        s.Enemies.WaveReady = true;
        // Set after the first frame, so the value under test is the one present when the wave
        // turns ready.
        s.King.currentHealth = 640;
        Engine.Frame(0.1f);
        Assert.True(s.King._coll.enabled && s.King._renderer.enabled && s.King._anim.enabled);
        Assert.Equal(640, s.King.healthSlider.value);
        Assert.Equal("640", s.KingHealth.text);
        // Ten frames of regeneration take 640 to 643.
        Engine.Run(1f); // regenerates 3 a second
        Assert.Equal("643", s.KingHealth.text);
    }

    [Theory]
    [InlineData("LavGun", true, 5)]
    [InlineData("SisAtar", true, 50)]
    [InlineData("BulletGudumlu", true, 100)]
    [InlineData("ElektrikBullet", true, 12)]
    [InlineData("MonsterTowerUcu", true, 15)]
    [InlineData("Bullet", false, 30)]
    [InlineData("Bomb", false, 100)]
    [InlineData("BulletGudumlu", false, 100)]
    [InlineData("LightBomber", false, 200)]
    [InlineData("LightMini", false, 45)]
    [InlineData("Rock", true, 0)]
    [InlineData("Rock", false, 0)]
    public void TakesDamageByWeaponTag_WithTheHurtSound(string tag, bool trigger, int damage)
    {
        PlayerPrefs.SetInt("exBulletPower", 5);
        Engine.Frame(0.1f);
        // Seeded after the frame and just before the hit, so the hit's draw is the first from the
        // seeded sequence.
        UnityEngine.Random.InitState(NoCritical);
        s.Hit(tag, trigger);
        Assert.Equal(1000 - damage, s.King.currentHealth);
        Assert.Equal(damage > 0, s.Sound.isPlaying);
        Assert.Equal(damage > 0, s.King.Vuruldu);
        // Within three frames the hit flag has cleared again.
        Engine.Run(0.3f);
        Assert.False(s.King.Vuruldu);
    }

    [Fact]
    public void CriticalHitDealsDouble()
    {
        Engine.Frame(0.1f);
        UnityEngine.Random.InitState(Critical);
        s.Hit("ElektrikBullet", true);
        // 24 is twice ElektrikBullet's 12 from the damage table above.
        Assert.Equal(1000 - 24, s.King.currentHealth);
        Assert.True(s.King.CriticalPart.isPlaying && s.King.CriticalPart.emission.enabled);
    }

    [Fact]
    public void HitFlagClearsWhenTheBulletLeaves()
    {
        s.Hit("Bullet", false);
        // The exit message clears the flag at once, with no frame run in between.
        s.King.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(new GameObject { tag = "Bullet" }));
        Assert.False(s.King.Vuruldu);
    }

    [Fact]
    public void DoesNothingWhileGameOver()
    {
        Engine.Frame(0.1f);
        s.Game.GameOver = s.Enemies.WaveReady = true;
        s.King.currentHealth = 0;
        // 250 frames cover the 20 s before the attack window and any death delay, so none of them
        // may have happened while GameOver is set.
        Engine.Run(25f);
        Assert.False(s.King._coll.enabled || s.King.saldirabilimi || s.King._anim.GetBool("dead"));
    }

    [Fact]
    public void AttacksForEightSecondsAfterAHitInTheWindow_WhileMeteorsRain()
    {
        // 201 frames reach the attack window.
        Engine.Run(20.1f);
        Assert.True(s.King.saldirabilimi);
        Assert.False(s.King.saldir);
        s.Hit("Bullet", false);
        Engine.Frame(0.1f);
        Assert.True(s.King.saldir && s.King._anim.GetBool("attack"));
        // 0.1 + 7.8 s after the hit the attack still runs; 0.2 s more ends it, about eight seconds
        // in all.
        Engine.Run(7.8f);
        Assert.True(s.King.saldir);
        Engine.Run(0.2f);
        Assert.False(s.King.saldir);
        var meteors = Scene.SpawnedMeteors();
        // Scene sets BombardimanTimer to 1.5 s; six clones fall in the eight seconds, each at a
        // whole x from -5 to 17 and at y 23.
        Assert.Equal(6, meteors.Length);
        Assert.All(meteors, m => Assert.True(m.transform.position.x is >= -5 and <= 17 && m.transform.position.x % 1 == 0 && m.transform.position.y == 23));
    }

    [Fact]
    public void NoAttackWithoutAHitInTheWindow()
    {
        // This hit lands at 5 s, before the window, so no attack follows.
        Engine.Run(5f);
        s.Hit("Bullet", false);
        Engine.Run(20f);
        Assert.True(s.King.saldirabilimi);
        Assert.False(s.King.saldir);
        Assert.Empty(Scene.SpawnedMeteors());
    }

    [Fact]
    public void DiesAfterTheDelay_AndPaysTheReward()
    {
        Engine.Frame(0.1f);
        s.King.currentHealth = 10;
        // 10 minus LightMini's 45 leaves the health below zero.
        s.Hit("LightMini", false);
        Engine.Frame(0.1f);
        Assert.True(s.King._anim.GetBool("dead") && s.King.OlumParticles.activeInHierarchy);
        Assert.False(s.King.sliderhealth.activeInHierarchy);
        // Not dead 5.1 s after the hit, dead by 5.3 s.
        Engine.Run(5f);
        Assert.False(s.King.isDead);
        Engine.Run(0.2f);
        Assert.True(s.King.isDead && s.King.DeathParticles.isPlaying);
        // The death wave moves WaveNumber to 11, adds 100 coins to both totals and unlocks the
        // achievement once.
        Engine.Run(6f); // the Olum routines started during the wait end too
        Assert.Equal((2, 11, 1), (Saved("EkKingDeath"), s.Enemies.WaveNumber, TotalScore.DarkChef));
        Assert.Equal((100, 100), (Saved("TotalParamiz"), Saved("EkTotalParamiz")));
        Assert.Equal(1, Logged("Achievement unlocked: ACHIEVEMENT_ID_KING_KILLED"));
    }

    [Fact]
    public void RewardComesOncePerSavedProfile()
    {
        Engine.Frame(0.1f);
        s.King.currentHealth = 0;
        Engine.Run(11f);
        // Clearing isDead stands for a second King on the same PlayerPrefs, whose reward keys are
        // already set.
        s.King.isDead = false; // the King of a later level, on the same saved profile
        s.King.currentHealth = -5;
        Engine.Run(5.5f);
        Assert.True(s.King.isDead);
        // Totals stay at 100 and the achievement is logged once, so the second death pays nothing.
        Assert.Equal((100, 100), (Saved("TotalParamiz"), Saved("EkTotalParamiz")));
        Assert.Equal(1, Logged("Achievement unlocked: ACHIEVEMENT_ID_KING_KILLED"));
    }

    [Fact]
    public void TouchingTheMainTowerKillsWithoutReward()
    {
        Engine.Frame(0.1f);
        // Touching AnaTower before the health reaches zero gives a death that pays nothing and
        // leaves the wave number at 0.
        s.King.gameObject.SendMessage("OnTriggerStay2D", new GameObject { tag = "AnaTower" }.AddComponent<BoxCollider2D>());
        s.King.currentHealth = 0;
        Engine.Run(6f);
        Assert.True(s.King.isDead);
        Assert.Equal((0, 0, 0), (s.Enemies.WaveNumber, Saved("EkKingDeath"), Saved("TotalParamiz")));
    }
}

public class MeteorTests : SceneTest
{
    [Theory]
    [InlineData("GameOver")]
    [InlineData("GameWin")]
    [InlineData("reklamzamani")]
    public void WaitWhileBlocked_AndFallOnTheFirstAllowedFrame(string pause)
    {
        Engine.Frame(0.1f);
        s.King.saldir = true;
        // Reflection takes the flag by name, so one test covers all three pauses.
        var flag = typeof(GameManager).GetField(pause);
        flag.SetValue(s.Game, true);
        Engine.Run(3f);
        Assert.Empty(Scene.SpawnedMeteors());
        flag.SetValue(s.Game, false);
        Engine.Frame(0.1f);
        // Exactly one meteor appears on the first frame after the pause ends.
        Assert.Single(Scene.SpawnedMeteors());
    }

    [Theory]
    [InlineData("Ground")]
    [InlineData("Player")]
    public void ExplodesOnGroundOrPlayer_ThenIsDestroyed(string tag)
    {
        // Instantiate runs Awake on the copy, so it is ready without a Start frame.
        var meteor = UnityEngine.Object.Instantiate(s.Meteors.MeteorPaketi[0], new Vector3(3, 23, 0), Quaternion.identity).GetComponent<KingMeteor>();
        Engine.Frame(0.1f);
        // An Enemy collider leaves the meteor whole; only the tag in the test row makes it
        // explode.
        meteor.gameObject.SendMessage("OnTriggerEnter2D", new GameObject { tag = "Enemy" }.AddComponent<BoxCollider2D>());
        Assert.True(meteor._renderer.activeInHierarchy);
        meteor.gameObject.SendMessage("OnTriggerEnter2D", new GameObject { tag = tag }.AddComponent<BoxCollider2D>());
        Assert.False(meteor._renderer.activeInHierarchy);
        Assert.True(meteor._parti.isPlaying);
        Assert.Equal(6, meteor.coll.radius);
        // Two frames shrink the radius from 6 to 0.01 and turn the collider off.
        Engine.Run(0.2f);
        Assert.Equal(0.01f, meteor.coll.radius);
        Assert.False(meteor.coll.enabled);
        Engine.Run(1.9f);
        // Still present 2.1 s after the hit, destroyed by 2.2 s.
        Assert.False(meteor == null);
        Engine.Run(0.1f);
        Assert.True(meteor == null);
    }
}

public class ScoreTests : SceneTest
{
    [Fact]
    public void EachDeadEnemyCountsOnce_ForItsFirstTickedType()
    {
        Engine.Frame(0.1f);
        foreach (var enemy in s.EnemyAis) enemy.isDead = true;
        Engine.Run(0.5f);
        // One Zkantamu, two Maluda, and the enemy with Kletona and Octupus both ticked counts only
        // as Kletona.
        Assert.Equal((1, 2, 1, 0), (TotalScore.Zkantamu, TotalScore.Maluda, TotalScore.Kletona, TotalScore.Octupus));
    }

    [Fact]
    public void WinScreenTalliesAndPaysTheCoinsOnce()
    {
        TotalScore.Zkantamu = 5;
        TotalScore.DarkChef = 1;
        s.Game.currentHealth = 3; // 10 + 500 + 300 points
        s.Score.GameWinnerCanvas.SetActive(true);
        Engine.Run(0.3f);
        // Nothing is paid three frames after the screen shows; by five frames the coins are paid.
        Assert.Equal(0, Saved("TotalParamiz"));
        Engine.Run(0.2f);
        Assert.Equal((8, 8, 8), (Saved("TotalParamiz"), Statics.Paramiz, Saved("EkTotalParamiz")));
        Engine.Run(1f);
        // Another second changes nothing, so the pay comes once per win screen.
        Assert.Equal(8, Saved("TotalParamiz"));
        // 810 points pay 8 coins; in the next test 1000 points on a level already paid give 5,
        // half of 10.
        Assert.Equal(("810", "8", "5", "3"), (s.Score._totalscoreText.text, s.Score.RedKacText.text, s.Score.ZkantamuText.text, s.Score.LightPointText.text));
    }

    [Fact]
    public void PaidLevelPaysHalf_And500AchievementUnlocksOnce()
    {
        PlayerPrefs.SetInt("Level1ParaDone", 1);
        // 498 plus this win's 5 passes 500, so the achievement unlocks on the first win only, not
        // on the second.
        PlayerPrefs.SetInt("EkTotalParamiz", 498);
        TotalScore.DarkChef = 2; // 1000 points
        s.Score.GameWinnerCanvas.SetActive(true);
        Engine.Run(1f);
        Assert.Equal(5, Saved("TotalParamiz"));
        // A second TotalScore on the same PlayerPrefs stands for a later win on the same profile.
        s.WinScreen().GameWinnerCanvas.SetActive(true); // a later win on the same profile
        Engine.Run(1f);
        Assert.Equal(10, Saved("TotalParamiz"));
        Assert.Equal(1, Logged("Achievement unlocked: ACHIEVEMENT_ID_PLACEHOLDER"));
    }
}

public class AdTests : SceneTest
{
    public AdTests()
    {
        // Runs after SceneTest's constructor, so these flags land on the fresh scene.
        s.Rewarded.unityadsbasladi = true;
        s.Game.reklamzamani = s.Ad.reklambasla = true;
    }

    [Fact]
    public void ShowsTwoInterstitials_ThenRewardsOnce()
    {
        // One ad in 15 frames and another by 30, and only then do the pause and flags clear.
        Engine.Run(1.5f);
        Assert.Equal(1, Logged("SHOW AD XXX"));
        Assert.True(s.Game.reklamzamani && s.Rewarded.unityadsbasladi);
        Engine.Run(1.5f);
        Assert.Equal(2, Logged("SHOW AD XXX"));
        Assert.False(s.Game.reklamzamani || s.Rewarded.unityadsbasladi || s.Ad.reklambasla);
        Assert.True(s.Game.reklamgosterildi);
        // With the flags cleared, 30 more frames show no ad.
        Engine.Run(3f);
        Assert.Equal(2, Logged("SHOW AD XXX"));
        // A new break again shows two ads within 3 s and clears both flags.
        s.Game.reklamzamani = s.Ad.reklambasla = true; // the next ad break
        Engine.Run(3f);
        Assert.Equal(4, Logged("SHOW AD XXX"));
        Assert.False(s.Game.reklamzamani || s.Ad.reklambasla);
    }

    [Fact]
    public void OnAdClosedCountsAsAClose()
    {
        // A second close has no further effect here; both flags clear after one frame.
        s.Ad.onAdClosed();
        s.Ad.onAdClosed();
        Engine.Frame(0.1f);
        Assert.False(s.Game.reklamzamani || s.Rewarded.unityadsbasladi);
    }

    [Fact]
    public void WithNoNetwork_ReleasesThePauseWithoutReward_AndRetries()
    {
        // With no network the ads never load and none is shown.
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.Run(1.2f);
        Assert.False(s.Game.reklamzamani);
        Assert.True(s.Game.reklamgosterildi && s.Rewarded.unityadsbasladi);
        s.Game.reklamzamani = true;
        // With the pause set again, it is released within 1.1 s, still without an ad.
        Engine.Run(1.1f);
        Assert.False(s.Game.reklamzamani);
        Assert.Equal(0, Logged("SHOW AD XXX"));
    }
}
