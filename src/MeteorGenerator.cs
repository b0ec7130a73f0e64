/*
 * Spawns one randomly chosen meteor prefab every BombardimanTimer seconds, above the field, while
 * the king attacks and the game is not over, won or paused for an ad.
 */
using UnityEngine;

public class MeteorGenerator : MonoBehaviour
{
    public GameObject[] MeteorPaketi;
    float PrefabSayac;
    public Vector3 GonderGelsinPos;
    public float BombardimanTimer;
    public TheKing _theking;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        PrefabSayac += Time.deltaTime;

        // Integer overload, so x is a whole number from -5 to 17.
        GonderGelsinPos = new Vector3(Random.Range(-5, 18), 23, 0);

        if (_theking.saldir == true && PrefabSayac > BombardimanTimer &&
            Singleton<GameManager>.Instance.GameOver == false 
            && Singleton<GameManager>.Instance.GameWin == false 
            && Singleton<GameManager>.Instance.reklamzamani == false)
        {
            cloneEnemyBall();
            // The timer keeps growing while spawning is blocked, so a meteor drops on the first
            // allowed frame.
            PrefabSayac = 0;
        }

       
    }
    void cloneEnemyBall()
    {
        Instantiate(MeteorPaketi[Random.Range(0, MeteorPaketi.Length)], GonderGelsinPos, Quaternion.identity);
    }
}
