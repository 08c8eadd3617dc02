/*
 * Keeps a single static Stats instance. The first object to run Awake claims it, and any later one
 * destroys its whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    public static Stats instance;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != null)
            Destroy(this.gameObject);


    }
    public void CalcScore()
    {
       
    }
    public void CalcStarsCollected()
    {
        
    }
    public void CalcCoinsCollected()
    {
       
    }

    public void CalcShieldCollected()
    {
        
    }

    public void CalcMagnetCollected()
    {

    }

    public void CalcLifeCollected()
    {

    }

    public void CalcTimerCollected()
    {
        
    }
}
