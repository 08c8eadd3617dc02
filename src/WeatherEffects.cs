/*
 * Repeatedly shows one random weather effect. After a wait of 10 to 29 seconds, it activates a
 * random weathertype entry for another 10 to 29 seconds, hides it and starts over. The coroutine
 * field holds whichever stage is running, so InitWeather starts no second cycle and OnDisable can
 * stop the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeatherEffects : MonoBehaviour
{
	private int weatherdelay;
    public GameObject[] weathertype;
	private int weatherindex;
	private int weatherlife;

	private IEnumerator coroutine;

    private void OnEnable() {
        InitWeather();
    }


    public void InitWeather() {
        weatherdelay = Random.Range(10, 30);
        if (coroutine == null) {
            coroutine = weatherinitialization(weatherdelay);
            StartCoroutine(coroutine);
        }
    }

    
    IEnumerator weatherinitialization(int delay) {
		yield return new WaitForSeconds(delay);
		weatherindex = Random.Range( 0,weathertype.Length );
		coroutine = startweather();
		StartCoroutine(coroutine);
	}

	IEnumerator startweather(){
        weathertype[weatherindex].SetActive(true);
		weatherlife = Random.Range( 10,30 );
		yield return new WaitForSeconds(weatherlife);
        weathertype[weatherindex].SetActive(false);
        // Cleared before InitWeather so that its null check lets the next cycle start.
        coroutine = null;
        InitWeather();
    }

    private void OnDisable() {

        if (coroutine != null) {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        // An effect left showing by the stopped cycle is hidden.
        weathertype[weatherindex].SetActive(false);

	}
}
