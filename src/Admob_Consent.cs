/*
 * Keeps the first instance alive across scene loads and destroys any later copy in Awake;
 * startupAdShown starts false.
 */
using UnityEngine;

public class Admob_Consent : MonoBehaviour {
    public static Admob_Consent _Instance;
    public bool startupAdShown;

    private void Awake() 
    {
        startupAdShown = false;
        if (_Instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            _Instance = this;
        }
    }
}
