// The start: does Unity's part for the level. It builds the scene, runs frames on the engine
// stand-in, delivers hits as the physics would, and prints what each job changed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Building the scene first calls Engine.Reset, so the clock starts at zero and PlayerPrefs is
// empty before anything runs.
var s = new Scene();
var king = s.King;

Console.WriteLine("1. First-wave countdown");
var shown = "";
// Object's == treats a destroyed object as null, so the loop ends in the frame whose closing sweep
// removes the countdown.
while (s.Countdown != null)
{
    Engine.Frame(0.1f);
    // The assignment inside the call updates shown, so each new text is printed once rather than
    // every frame.
    if (s.Countdown._sayimText.text != shown) Console.WriteLine("   shows " + (shown = s.Countdown._sayimText.text));
}
Console.WriteLine($"   countdown object gone at {Time.time:0.0} s");

Console.WriteLine("2. The King appears");
Console.WriteLine($"   hidden: collider {king._coll.enabled}, sprite {king._renderer.enabled}, animator {king._anim.enabled}, slider max {king.healthSlider.maxValue}");
s.Enemies.WaveReady = true; // EnemyManager's wave logic would set this
// One frame is enough for the King to turn its parts on, as KingTests also checks.
Engine.Frame(0.1f);
Console.WriteLine($"   wave ready: collider {king._coll.enabled}, sprite {king._renderer.enabled}, animator {king._anim.enabled}, health text {s.KingHealth.text}, slider {king.healthSlider.value}");

Console.WriteLine("3. Weapons hit the King");
PlayerPrefs.SetInt("exBulletPower", 5); // the shop would save this bullet upgrade
// The bool chooses the message in Scene.Hit: true sends OnTriggerEnter2D with a collider, false
// sends OnCollisionEnter2D with a Collision2D.
var weapons = new[] { ("Bullet", false), ("LavGun", true), ("SisAtar", true), ("ElektrikBullet", true), ("MonsterTowerUcu", true),
    ("BulletGudumlu", true), ("Bomb", false), ("LightMini", false), ("Rock", true) };
foreach (var (tag, trigger) in weapons)
{
    s.Hit(tag, trigger);
    Engine.Frame(0.1f);
    Console.WriteLine($"   {tag}: health {s.KingHealth.text}{(king.CriticalPart.emission.enabled ? " (critical)" : "")}");
}
// The engine's AudioSource never clears isPlaying, so this shows whether any hurt sound played at
// all.
Console.WriteLine($"   hurt sound played {s.Sound.isPlaying}; 0.2 s later hit flag {king.Vuruldu}");

Console.WriteLine("4. Attack window and meteor shower");
while (!king.saldirabilimi) Engine.Frame(0.1f);
Console.WriteLine($"   window open at {Time.time:0.0} s");
// Only a hit while the window is open starts the attack; NoAttackWithoutAHitInTheWindow shows a
// hit before it does nothing.
s.Hit("Bullet", false);
Engine.Frame(0.1f);
var start = Time.time;
Console.WriteLine($"   hit in the window: saldir {king.saldir}, animator attack {king._anim.GetBool("attack")}");
var meteors = new List<KingMeteor>();
while (king.saldir)
{
    Engine.Frame(0.1f);
    // SpawnedMeteors keeps names ending in (Clone), which skips the two prefabs; Except leaves out
    // meteors already printed, so each is printed once.
    foreach (var m in Scene.SpawnedMeteors().Except(meteors).ToList())
    {
        meteors.Add(m);
        Console.WriteLine($"   {Time.time:0.0} s: {m.gameObject.name} at {m.transform.position}");
    }
}
Console.WriteLine($"   attack over {Time.time - start:0.0} s later: saldir {king.saldir}");

Console.WriteLine("5. A meteor hits the Ground");
var meteor = meteors[0];
var ground = new GameObject("Ground") { tag = "Ground" };
meteor.gameObject.SendMessage("OnTriggerEnter2D", ground.AddComponent<BoxCollider2D>());
Console.WriteLine($"   renderer shown {meteor._renderer.activeInHierarchy}, particles playing {meteor._parti.isPlaying}, radius {meteor.coll.radius}");
// Three frames; MeteorTests finds the radius at 0.01 and the collider off within 0.2 s of the hit.
Engine.Run(0.3f);
Console.WriteLine($"   0.3 s later: radius {meteor.coll.radius}, collider on {meteor.coll.enabled}");
// By 2.2 s after the hit the meteor is destroyed, and Object's == makes it equal null; MeteorTests
// still finds it at 2.1 s.
Engine.Run(1.9f);
Console.WriteLine($"   2.2 s later: meteor gone {meteor == null}");

Console.WriteLine("6. Enemies die");
// ScoreTests shows each dead enemy adding to its first ticked tally only, so the last enemy counts
// as Kletona, not Octupus.
foreach (var ai in s.EnemyAis) ai.isDead = true; // each enemy's own health logic would set this
Engine.Run(0.3f);
Console.WriteLine($"   tally: Zkantamu {TotalScore.Zkantamu}, Maluda {TotalScore.Maluda}, Kletona {TotalScore.Kletona}, Octupus {TotalScore.Octupus}");

Console.WriteLine("7. Ad break");
s.Rewarded.unityadsbasladi = true; // the rewarded-ad script would set this
s.Game.reklamzamani = s.Ad.reklambasla = true; // the game's ad timer would set these
// Thirty frames; AdTests shows two interstitials in this time and the pause ending after the
// second.
Engine.Run(3f);
Console.WriteLine($"   after: ad pause {s.Game.reklamzamani}, ad shown {s.Game.reklamgosterildi}, unityadsbasladi {s.Rewarded.unityadsbasladi}, reklambasla {s.Ad.reklambasla}");

Console.WriteLine("8. The King is killed");
while (king.currentHealth > 0)
{
    s.Hit("LightBomber", false);
    Engine.Frame(0.1f);
}
Console.WriteLine($"   health {s.KingHealth.text}: death trigger {king._anim.GetBool("dead")}, slider shown {king.sliderhealth.activeInHierarchy}, OlumParticles shown {king.OlumParticles.activeInHierarchy}");
// KingTests finds isDead still false 5.1 s after the fatal hit and true by 5.3 s.
Engine.Run(5.2f);
Console.WriteLine($"   5.2 s later: dead {king.isDead}, wave {s.Enemies.WaveNumber}, EkKingDeath {PlayerPrefs.GetInt("EkKingDeath")}, death particles {king.DeathParticles.isPlaying}, DarkChef {TotalScore.DarkChef}");
Console.WriteLine($"   coins: TotalParamiz {PlayerPrefs.GetInt("TotalParamiz")}, EkTotalParamiz {PlayerPrefs.GetInt("EkTotalParamiz")}");

Console.WriteLine("9. Win screen");
s.Game.GameWin = true; // the level's win logic would set this,
s.Game.currentHealth = 3; // the player's health this,
s.Score.GameWinnerCanvas.SetActive(true); // and show the win screen
// ScoreTests finds the coins unpaid at 0.3 s and paid by 0.5 s, once.
Engine.Run(0.3f);
Console.WriteLine($"   0.3 s: TotalParamiz {PlayerPrefs.GetInt("TotalParamiz")}, total text '{s.Score._totalscoreText.text}'");
Engine.Run(2f);
Console.WriteLine($"   2.3 s: TotalParamiz {PlayerPrefs.GetInt("TotalParamiz")}, Statics.Paramiz {Statics.Paramiz}, EkTotalParamiz {PlayerPrefs.GetInt("EkTotalParamiz")}");
Console.WriteLine("   texts: " + string.Join(", ", typeof(TotalScore).GetFields().Where(f => f.FieldType == typeof(Text))
    .Select(f => f.Name + " " + ((Text)f.GetValue(s.Score)).text)));
