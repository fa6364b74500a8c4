/*
 * On scene start, reads and advances a persistent rain counter, and turns on one randomly picked
 * rain effect on every fifth start.
 */
using UnityEngine;

public class EffectsHandler : MonoBehaviour {
    
    public GameObject[] rainEffects;

    void Start () 
	{
        PlaceRain();
    }
    
    private void PlaceRain()
    {
        int count = Controller.GetRainCount();
        Controller.SetRainCount();
        
        // The counter is read before it is incremented, so counts 5, 10, 15 and so on trigger
        // rain; count > 1 excludes 0.
        if (count % 5 == 0 && count > 1)
        {
            GameObject obj = rainEffects[Random.Range(0, rainEffects.Length)];
            obj.SetActive(true);
        }
    }
}
