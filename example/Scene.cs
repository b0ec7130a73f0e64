using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's scene, built from the game's classes with their inspector fields set as the scene
/// file would set them. The engine stand-in then runs it frame by frame.
/// </summary>
public class Scene
{
    public GameManager Game;
    public AudioSource Sound;
    public Text KingHealth;
    public EnemyManager Enemies;
    public TheKing King;
    public MeteorGenerator Meteors;
    public GeriSayimilkWave Countdown;
    public EnemyAi[] EnemyAis;
    public Reklam2 Ad;
    public RewardedReklam Rewarded;
    public TotalScore Score;

    public Scene()
    {
        Engine.Reset();
        Game = Add<GameManager>("GameManager");
        Game.SimdikiLevelismi = "Level1";
        Sound = Add<AudioSource>("SoundManager");
        Sound.gameObject.AddComponent<SoundManager2>().efxSource = Sound;
        KingHealth = Add<Text>("KingHealthT");
        Enemies = Add<EnemyManager>("EnemyManager");

        King = Add<TheKing>("TheKing");
        King.startingHealth = 1000;
        King.healthSlider = Add<Slider>("KingHealthSlider");
        King.sliderhealth = King.healthSlider.gameObject;
        King._coll = King.gameObject.AddComponent<BoxCollider2D>();
        King._renderer = King.gameObject.AddComponent<SpriteRenderer>();
        King._anim = King.gameObject.AddComponent<Animator>();
        King.hitParticles = Add<ParticleSystem>("HitParticles");
        King.CriticalPart = Add<ParticleSystem>("CriticalPart");
        King.DeathParticles = Add<ParticleSystem>("DeathParticles");
        King.OlumParticles = new GameObject("OlumParticles");
        King.OlumParticles.SetActive(false);
        King._damagesound = new AudioClip { name = "KingHurt" };
        King._enemymanager = Enemies;

        Meteors = Add<MeteorGenerator>("MeteorGenerator");
        Meteors._theking = King;
        Meteors.BombardimanTimer = 1.5f;
        Meteors.MeteorPaketi = new[] { Meteor("KingMeteor"), Meteor("KingMeteorBig") };

        Countdown = Add<GeriSayimilkWave>("GeriSayimilkWave");
        Countdown._sayimText = Add<Text>("SayimText");

        EnemyAis = new[]
        {
            Enemy(p => p.Zkantamu = true), Enemy(p => p.Maluda = true), Enemy(p => p.Maluda = true),
            Enemy(p => { p.Kletona = true; p.Octupus = true; }),
        };

        Ad = Add<Reklam2>("Ads");
        Ad.gameObject.AddComponent<ExtraEklemeler>();
        Rewarded = Ad.gameObject.AddComponent<RewardedReklam>();

        Score = WinScreen();
    }

    /// <summary>A level's win screen: TotalScore with its texts and its hidden canvas.</summary>
    public TotalScore WinScreen()
    {
        var score = Add<TotalScore>("TotalScore");
        score.GameWinnerCanvas = new GameObject("GameWinnerCanvas");
        score.GameWinnerCanvas.SetActive(false);
        foreach (var field in typeof(TotalScore).GetFields())
        {
            if (field.FieldType == typeof(Text)) field.SetValue(score, Add<Text>(field.Name));
        }
        return score;
    }

    /// <summary>The meteors that the generator has spawned, not its prefabs.</summary>
    public static KingMeteor[] SpawnedMeteors() =>
        UnityEngine.Object.FindObjectsOfType<KingMeteor>().Where(m => m.gameObject.name.EndsWith("(Clone)")).ToArray();

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>A meteor prefab: body, collider, particles and a child renderer object.</summary>
    static GameObject Meteor(string name)
    {
        var meteor = Add<Rigidbody2D>(name).gameObject;
        var script = meteor.AddComponent<KingMeteor>();
        meteor.AddComponent<CircleCollider2D>();
        script._parti = meteor.AddComponent<ParticleSystem>();
        script._renderer = new GameObject("Renderer");
        script._renderer.transform.parent = meteor.transform;
        return meteor;
    }

    static EnemyAi Enemy(Action<EnemyPuans> tick)
    {
        var enemy = Add<EnemyAi>("Enemy");
        tick(enemy.gameObject.AddComponent<EnemyPuans>());
        return enemy;
    }

    /// <summary>Delivers a hit on the King from an object with the given tag, as the physics
    /// would: a trigger message, or a collision message for solid weapons.</summary>
    public void Hit(string tag, bool trigger)
    {
        var weapon = new GameObject(tag) { tag = tag };
        var collider = weapon.AddComponent<CircleCollider2D>();
        King.gameObject.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)collider : new Collision2D(weapon));
        UnityEngine.Object.Destroy(weapon);
    }
}
