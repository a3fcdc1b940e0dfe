/*
 * Scene-wide default tuning and prefabs for overdrive; the first instance to wake becomes
 * Instance.
 */
using UnityEngine;

public class OverdriveDefault : MonoBehaviour {
    
    public static OverdriveDefault Instance {get; private set;}

    public GameObject prefUI, activeParticles, flash;
    public AudioClip activateSound;
    
    public float flashSpeed = 1f;
    public float flashHeight = 4f;
    
    /// <summary>
    /// Full charge 5 at 1 per second means 5 seconds to fill.
    /// </summary>
    public float fullCharge = 5f;
    public float chargePerSecond = 1f;
    public float effectTime = 3f;
    public float semiEffectTime = 2f;
    
    public int maxJumps = 2;
    
    void Awake() {
        if(Instance == null) {
            Instance = this;
        }
    }
}
