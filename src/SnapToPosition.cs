/*
 * At Start, raises this object by newheightpos. Each further SnapToPos call adds the offset again,
 * so two calls with 0.5 raise y by 1.
 */
using UnityEngine;

public class SnapToPosition : MonoBehaviour
{
   public float newheightpos;
    void Start()
    {
        SnapToPos();
    }

    public void SnapToPos()
    {
        Vector3 temppos = transform.position;
        temppos = new Vector3(temppos.x, temppos.y + newheightpos, temppos.z);
        transform.position = temppos;
        
    }

    

    
}
