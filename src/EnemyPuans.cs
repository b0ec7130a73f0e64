/*
 * Credits a kill to one TotalScore counter when the EnemyAi on the same object is dead. Start
 * caches that EnemyAi, and each Update checks its isDead flag and then walks the seven flags in
 * order. The first flag that is true adds Puani to its matching TotalScore counter and sets
 * izlendi, so nothing more is added afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyPuans : MonoBehaviour
{
    // Start is called before the first frame update

    public bool Zkantamu,Maluda,Kletona,Octupus,Opranus,Clonaryus,Egzamur;
    /// <summary>
    /// Amount added per kill; with 1, each dead enemy adds one to its counter.
    /// </summary>
    int Puani = 1;
    EnemyAi _enemy;
    /// <summary>
    /// Set on the first credit so the score is added once, not on every frame while the enemy stays
    /// dead.
    /// </summary>
    public bool izlendi = false;
    void Start()
    {
        // Update reads this every frame, so an EnemyAi must be on the same GameObject.
        _enemy = gameObject.GetComponent<EnemyAi>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_enemy.isDead)
        {
            if (Zkantamu == true && izlendi == false)
            {
                izlendi = true;
                TotalScore.Zkantamu += Puani;
            }
            // Because of the izlendi check, only the first true flag counts: with both Zkantamu
            // and Maluda true, only Zkantamu gains 1.
            if (Maluda == true && izlendi == false)
            {
               izlendi = true;
                TotalScore.Maluda += Puani;
            }
            if (Kletona == true && izlendi == false)
            {
                izlendi = true;
                TotalScore.Kletona += Puani;
            }
            if (Octupus == true && izlendi == false)
            {
                izlendi = true;
                TotalScore.Octupus += Puani;
            }
            if (Opranus == true && izlendi == false)
            {
               izlendi = true;
                TotalScore.Opranus += Puani;
            }
            if (Clonaryus == true && izlendi == false)
            {
               izlendi = true;
                TotalScore.Clonaryus += Puani;
            }
            if (Egzamur == true && izlendi == false)
            {
               izlendi = true;
                TotalScore.Egzamur += Puani;
            }
        }
    }
}
