/*
 * Shows an end-of-level score tally once the winner canvas is active. While Sayiyor is true,
 * Update recomputes a weighted total from the static counters and the GameManager's current
 * health, derives a currency reward from it, and starts one coroutine for each displayed number.
 * Sayiyor stays true until the first SayiyorNumerator finishes after 0.4 s, so Update starts a new
 * set of coroutines on every frame until then. SayiyorNumerator then adds the reward to
 * PlayerPrefs, and the kazanildi flag limits that to one time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TotalScore : MonoBehaviour
{
	static int _totalscore;
	static int RedKacver;
	static int LightPointo;
	/// <summary>
	/// Static, so every instance shares one value. Each counter has its own weight in the total
	/// computed in Update.
	/// </summary>
	static public int Zkantamu;
	static public int Maluda;
	static public int Kletona;
	static public int Octupus;
	static public int Opranus;
	static public int Clonaryus;
	static public int Egzamur;
	static public int DarkHand;
	static public int DarkChef;

	/// <summary>
	/// Gates Update. It is set true in Start and cleared by the first SayiyorNumerator to finish.
	/// </summary>
	public bool Sayiyor;

	public GameObject GameWinnerCanvas;

	public Text _totalscoreText;
	public Text RedKacText;
	public Text LightPointText;
	public Text ZkantamuText;
	public Text MaludaText;
	public Text KletonaText;
	public Text OctupusText;
	public Text OpranusText;
	public Text ClonaryusText;
	public Text EgzamurText;
	public Text DarkHandText;
	public Text DarkChefText;

	/// <summary>
	/// Makes sure the reward is added only once, although several SayiyorNumerator coroutines can
	/// be running.
	/// </summary>
	bool kazanildi;

	void Start()
	{
		Sayiyor = true;
	}


	void Update()
	{
		if(GameWinnerCanvas.gameObject.activeInHierarchy && Sayiyor)
		{
			LightPointo = GameManager.Instance.currentHealth;
			// Example: with Zkantamu=5, DarkChef=1 and LightPointo=3, the total is 10+500+300=810.
			_totalscore=(Zkantamu*2)+(Maluda*10)+(Kletona*7)+(Octupus*4)+(Opranus*3)+(Clonaryus*12)+(Egzamur*6)+(DarkHand*7)+(DarkChef*500)+(LightPointo*100);
			// Uses integer division. The divisor is 200 when this level's ParaDone key is 1 and
			// 100 when it is 0, so 810 gives 4 or 8. Any other value leaves RedKacver unchanged.
			if(PlayerPrefs.GetInt(GameManager.Instance.SimdikiLevelismi+"ParaDone")==1){RedKacver=_totalscore/200;}
			if(PlayerPrefs.GetInt(GameManager.Instance.SimdikiLevelismi+"ParaDone")==0){RedKacver=_totalscore/100;}
			StartCoroutine (SayiyorNumerator());
			StartCoroutine(totalnum());
			StartCoroutine(LightPoint());
			StartCoroutine(KazanilanRed());
			StartCoroutine(Zkantamunum());
			StartCoroutine(Maludanum());
			StartCoroutine(Kletonanum());
			StartCoroutine(Octupusnum());
			StartCoroutine(Opranusnum());
			StartCoroutine(Clonaryusnum());
			StartCoroutine(Egzamurnum());
			StartCoroutine(DarkHandnum());
			StartCoroutine(DarkChefnum());
		}
	}



	IEnumerator SayiyorNumerator()
	{
		yield return new WaitForSeconds(0.4f);
		Sayiyor =false;
		if(kazanildi==false)
		{
			// Adds the reward to the stored total and copies the result into Statics.Paramiz.
			Statics.Paramiz =  PlayerPrefs.GetInt("TotalParamiz") + RedKacver;
			PlayerPrefs.SetInt("TotalParamiz",Statics.Paramiz) ;
			kazanildi=true;

			// EkTotalParamiz keeps a running sum of all rewards. The EkTotalParamizBool key makes
			// the achievement unlock only the first time that sum goes above 500.
			PlayerPrefs.SetInt("EkTotalParamiz",RedKacver + PlayerPrefs.GetInt("EkTotalParamiz"));
			if(PlayerPrefs.GetInt("EkTotalParamiz")>500 && PlayerPrefs.GetInt("EkTotalParamizBool")==0)
			{
				PlayerPrefs.SetInt("EkTotalParamizBool",1);
				UnlockAchievGPS.Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
			}
		}
	}

	IEnumerator totalnum()
	{
		yield return new WaitForSeconds(0.5f);
		// Runs at 0.5 s, after Sayiyor has been cleared at 0.4 s.
		_totalscoreText.text =_totalscore.ToString() ;
	}
	IEnumerator KazanilanRed()
	{
		// Counts up from 1 in steps of 0.02 s, so a count of 50 takes about 1 s. A value of zero
		// or less leaves the text as it was.
		for ( int i = 1; i <= RedKacver; i++ ) {
			RedKacText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}
	IEnumerator LightPoint()
	{
		for ( int i = 1; i <= LightPointo; i++ ) {
			LightPointText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}

	IEnumerator Zkantamunum()
	{
		for ( int i = 1; i <= Zkantamu; i++ ) {
			ZkantamuText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}
	IEnumerator Maludanum()
	{
		for ( int i = 1; i <= Maluda; i++ ) {
			MaludaText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}
	IEnumerator Kletonanum()
	{
		for ( int i = 1; i <= Kletona; i++ ) {
			KletonaText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}
	IEnumerator Octupusnum()
	{
		for ( int i = 1; i <= Octupus; i++ ) {
			OctupusText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}

	IEnumerator Opranusnum()
	{
		for ( int i = 1; i <= Opranus; i++ ) {
			OpranusText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}

	IEnumerator Clonaryusnum()
	{
		for ( int i = 1; i <= Clonaryus; i++ ) {
			ClonaryusText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}

	IEnumerator Egzamurnum()
	{
		for ( int i = 1; i <= Egzamur; i++ ) {
			EgzamurText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}
	IEnumerator DarkHandnum()
	{
		for ( int i = 1; i <= DarkHand; i++ ) {
			DarkHandText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}
	IEnumerator DarkChefnum()
	{
		for ( int i = 1; i <= DarkChef; i++ ) {
			DarkChefText.text=""+i;
			yield return new WaitForSeconds(0.02f);
		}
	}


}
