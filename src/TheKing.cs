using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss enemy: hidden and inert until its wave is ready, takes damage by weapon tag, gets an attack
/// window, and dies after a delayed death sequence.
/// </summary>
public class TheKing : MonoBehaviour
{
    public int startingHealth = 100;            // The amount of health the enemy starts the game with.
    public int currentHealth;                   // The current health the enemy has.
    public Slider healthSlider;                 // Reference to the UI's health bar.
    public GameObject sliderhealth;

    public bool isDead;
    public bool Vuruldu;
    Text _CurrentChefHealth;

    public bool BulletGun;
    public bool LavGun;
    public bool Bomb;
    public int SilahGucu;
    public ParticleSystem CriticalPart;
    public AudioClip _damagesound;

    public ParticleSystem hitParticles;
    public ParticleSystem DeathParticles;
    public GameObject DogumParticles;
    public GameObject OlumParticles;
    public Animator _anim;
    public EnemyManager _enemymanager;

    bool isSinking;
    public BoxCollider2D _coll;
    public SpriteRenderer _renderer;
    float attacktimer;
    float regenHealth;                          // Regeneration not yet added to currentHealth.
    public bool saldirabilimi;
    public bool saldir;
    // Use this for initialization
    void Start()
    {
        currentHealth = startingHealth;
        healthSlider.maxValue = currentHealth;
        _CurrentChefHealth = GameObject.Find("KingHealthT").GetComponent<Text>();
        // Collider, sprite and animator stay off so the boss can't be hit or seen before
        // EnemyManager.WaveReady.
        _coll.enabled = false;
        _renderer.enabled = false;
        _anim.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<GameManager>.Instance.GameOver == true) {return;}

        if (isDead == true) {return;}

        if (_enemymanager.WaveReady == true)
        {
            _coll.enabled = true;
            _renderer.enabled = true;
            _anim.enabled = true;
        }


        attacktimer += Time.deltaTime;

        // Every 20 seconds the boss becomes able to attack; the timer only restarts once that flag
        // is set again.
        if (attacktimer > 20f && saldirabilimi == false)
        {
            saldirabilimi = true;

            attacktimer = 0;
        }


        // The attack starts only when a hit lands during the attack window, and SaldirReset ends
        // it 8 seconds later. A new coroutine starts on each frame this holds, so several resets
        // can be pending at once.
        if (saldirabilimi == true && Vuruldu == true)
        {
            saldir = true;
            StartCoroutine(SaldirReset());
        }


        

   
        if (saldir == true)
        {
            _anim.SetBool("attack", true);
        }
        else
        {
            _anim.SetBool("attack", false);
        }

        healthSlider.value = currentHealth;
        _CurrentChefHealth.text = currentHealth.ToString();

        if (Vuruldu == true)
        {
            // A new coroutine starts each frame Vuruldu stays true; the first to finish clears the
            // hit and weapon flags 0.2 seconds later.
            StartCoroutine(VurulduReset());

        }

        // regeneration of health
		if (currentHealth < startingHealth) {regenHealth += Time.deltaTime * 3; currentHealth += (int)regenHealth; regenHealth -= (int)regenHealth;}


		// If the enemy has zero or less health...
		if(currentHealth <= 0)
        {
			// ... it should play the death animation...
			_anim.SetTrigger ("dead");
            // Runs every frame while health stays at or below zero until Death sets isDead, so
            // Olum is started repeatedly during the 5.2 second wait; only the first Death acts.
            sliderhealth.SetActive(false);
            OlumParticles.SetActive(true);
            // Stores at least 1 before Death reads and increments it, so the first kill stores 2
            // and later kills add to the saved count.
            PlayerPrefs.SetInt("EkKingDeath", Mathf.Max(1, PlayerPrefs.GetInt("EkKingDeath")));
			StartCoroutine (Olum ());

        }
    }

    IEnumerator VurulduReset()
    {
        yield return new WaitForSeconds(0.2f);
        Vuruldu = false;

        LavGun = false;
        BulletGun = false;
        Bomb = false;
    }

	IEnumerator Olum()
	{
		yield return new WaitForSeconds (5.2f);

		Death ();
	}

    IEnumerator SaldirReset()
    {
        yield return new WaitForSeconds(8f);
        saldir = false;
        saldirabilimi = false;

    }

    public void TakeDamage()
    {
        hitParticles.Play();


        // If the enemy is dead...
        if (isDead)
            // ... no need to take damage so exit the function.
            return;

        // Play the hurt sound effect.
        SoundManager2.instance2.RandomizeSfx(_damagesound);


        // Random.Range(1, 25) gives 1 to 24, so 4 comes up 1 time in 24 and deals double damage,
        // e.g. 25 becomes 50.
        int rndm = Random.Range(1, 25);

        if (rndm != 4)
        {
            currentHealth -= SilahGucu;

            var emission = CriticalPart.emission;
            emission.enabled = false;
        }

        if (rndm == 4)
        {
            CriticalPart.Play();

            currentHealth -= (SilahGucu * 2);

            var emission = CriticalPart.emission;
            emission.enabled = true;

        }

        

        
    }


    void Death()
    {
        // If the enemy is already dead...
        if (isDead)
            // ... its death has been handled already, so exit the function.
            return;

        // The enemy is dead.
        isDead = true;

        // Achivement FOR KING KILLED

        Achivements.KilledBoss = PlayerPrefs.GetInt("EkKingDeath");
        Achivements.KilledBoss++;

        PlayerPrefs.SetInt("EkKingDeath", Achivements.KilledBoss);

        // Tell the animator that the enemy is dead.
        DeathParticles.Play();
		_anim.SetTrigger ("Dead");

        // Sets the enemy manager's wave to 11 after the boss is killed.
        _enemymanager.WaveNumber = 11;


        TotalScore.DarkChef = 1;


        // EkKingDeathBool makes the achievement unlock and the 100 coin bonus to both totals
        // happen once per saved profile.
        if (PlayerPrefs.GetInt("EkKingDeath") > 0 && PlayerPrefs.GetInt("EkKingDeathBool") == 0)
        {
            PlayerPrefs.SetInt("EkKingDeathBool", 1);

            Singleton<UnlockAchievGPS>.Instance.UnlockAchievement("ACHIEVEMENT_ID_KING_KILLED");

            PlayerPrefs.SetInt("TotalParamiz", 100 + PlayerPrefs.GetInt("TotalParamiz"));

            PlayerPrefs.SetInt("EkTotalParamiz", 100 + PlayerPrefs.GetInt("EkTotalParamiz"));

        }

      
      
    }
    /// <summary>
    /// Each weapon tag sets its damage in SilahGucu before TakeDamage reads it; a tag not listed
    /// does no damage.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.gameObject.tag == "LavGun")
        {
           
            LavGun = true;
            SilahGucu = 5;
            Vuruldu = true;
            TakeDamage();
        }

        if (other.gameObject.tag == "SisAtar")
        {

            LavGun = true;
            SilahGucu = 50;
            Vuruldu = true;
            TakeDamage();
        }


        if (other.gameObject.tag == "BulletGudumlu")
        {
            SilahGucu = 100;
            Vuruldu = true;
            TakeDamage();
        }

        if (other.gameObject.tag == "ElektrikBullet")
        {
            SilahGucu = 12;
            Vuruldu = true;
            TakeDamage();
        }

        if (other.gameObject.tag == "MonsterTowerUcu")
        {
            SilahGucu = 15;
            Vuruldu = true;
            TakeDamage();
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "AnaTower")
        {
            // Touching the main tower marks the boss dead without running Death, so no kill is
            // counted and no reward is paid.
            isDead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.tag == "Bullet")
        {
            BulletGun = true;
            // The bullet's base damage of 25 plus the saved exBulletPower upgrade.
            SilahGucu = 25 + PlayerPrefs.GetInt("exBulletPower");
            Vuruldu = true;
            TakeDamage();
        }
        if (other.gameObject.tag == "Bomb")
        {
            Bomb = true;
            SilahGucu = 100;
            Vuruldu = true;
            TakeDamage();

        }
        if (other.gameObject.tag == "AnaTower")
        {
            isDead = true;
        }



        if (other.gameObject.tag == "BulletGudumlu")
        {
            SilahGucu = 100;
            Vuruldu = true;
            TakeDamage();
        }

        if (other.gameObject.tag == "LightBomber")
        {
            SilahGucu = 200;
            Vuruldu = true;
            TakeDamage();
        }

        if (other.gameObject.tag == "LightMini")
        {
            SilahGucu = 45;
            Vuruldu = true;
            TakeDamage();
        }

    }

    /// <summary>
    /// Stops the hit state early when a bullet leaves, before VurulduReset's 0.2 second delay.
    /// </summary>
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {

            Vuruldu = false;

        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            Vuruldu = false;

        }
    }

}
