using UnityEngine;
using UnityEngine.UI;

public class playerhealth : MonoBehaviour
{
    public static int playerhlth;
    public static int i;
    public GAMEStates states;
    public Transform helthtxt;
    float ph;
    // Start is called before the first frame update
    void Start()
    {
        playerhlth = 100;
    }

    // Update is called once per frame
    void Update()
    {
        ph = playerhlth;
        if(playerhlth<=0)
        {
            states.isfailed();
        }
        // ph is a float, so the division keeps fractions: health 50 gives a half-width bar.
        helthtxt.localScale = new Vector3(ph/100, 1, 1);
    }
    public static void sethealth()
    {
        if(playerhlth > 0)
            playerhlth--;
    }
}
