/*
 * Applies the saved quality level (0 if none is stored) on start, then loads the "Start" scene
 * once the summed frame time passes 0.5 seconds.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
    float accum = 0;

    void Start()
    {
		int quality = PlayerPrefs.GetInt ("Quality", 0);
		QualitySettings.SetQualityLevel (quality, true);
    }
 
    void Update()
    {
		accum += Time.deltaTime;
		if(accum > 0.5f) {
			accum = 0;
			Application.LoadLevel("Start");
		}
    }

}
