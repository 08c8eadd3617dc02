using UnityEngine;

public class destroycoin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Called from outside, for example by an animation event, to remove the coin.
    /// </summary>
    public void DestroyCoin()
    {
        Destroy(gameObject);
    }
}
