using UnityEngine;
using UnityEngine.UI;

public class GeriSayimilkWave : MonoBehaviour
{
    public Text _sayimText;
    public float _sayim=4;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        _sayim -= Time.deltaTime ;
        // Casting truncates: 3.7 shows 3, so the final second shows 0.
        _sayimText.text = ((int)_sayim).ToString();
        
        if( _sayim<=0)
        {
            Destroy(gameObject);
        }
    }
}
