/*
 * Holds the height that lifts drawn path points; the first instance to wake becomes Instance.
 */
using UnityEngine;

public class PathVisualizationDefault : MonoBehaviour {
    
    public static PathVisualizationDefault Instance {get; private set;}

    public float height;
    public GameObject go;

    void Awake() {
        if(Instance == null) {
            Instance = this;
        }
    }
}
