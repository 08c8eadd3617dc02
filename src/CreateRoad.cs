/*
 * Scrolls a road segment in a loop: once its x reaches -40 it jumps back to the right near x 40,
 * keeping its overshoot so segments stay evenly spaced.
 */
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;

public class CreateRoad : MonoBehaviour {

    private void Update()
    {
        if (transform.position.x <= -40f)
        {

            float diff = Mathf.Abs(-40f - gameObject.GetComponent<Transform>().position.x);

            // For x = -41.5, diff is 1.5 and the segment lands at x 38.5; y and z are reset to
            // zero.
            Vector3 temp = new Vector3(40f - diff, 0f, 0f);

            gameObject.GetComponent<Transform>().position = temp;

        }
           
        
    }

    System.Collections.IEnumerator createobject()
    {
        float diff = Mathf.Abs(-40f - gameObject.GetComponent<Transform>().position.x);


        Vector3 temp = new Vector3(40f + diff, 0f, 0f);

        gameObject.GetComponent<Transform>().position = temp;

        yield return null;

      
    }
}
