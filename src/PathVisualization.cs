/*
 * Draws an A* path between two points into a LineRenderer and redraws it after every graph scan.
 * The line is blue when the seeker completes the path and red otherwise. Init must run before
 * Start so the endpoints and the hide-until-wave setting are set. A hidden path is shown once the
 * given wave ends.
 */
using UnityEngine;
using Pathfinding;
using BE;

public class PathVisualization : MonoBehaviour {
    public LineRenderer line;
    public Seeker seeker;
    Vector3 startPoint;
    Vector3 endPoint;
    public bool hide;
    public int showOn;
    System.Action<NavGraph> onGraphPostScan;
    
    void Start() {
        DrawPathAstar(startPoint, endPoint);

        // The handler is kept in a field so OnDestroy can remove the same delegate.
        onGraphPostScan = graph => DrawPathAstar(startPoint, endPoint);
        AstarPath.OnGraphPostScan += onGraphPostScan;

        if (hide) {
            SceneGame.instance.OnWaveEnd += (number) => {
                if (number == showOn) {
                    hide = false;
                    line.enabled = true;
                }
            };
        }
    }
    
    void OnDestroy() {
        AstarPath.OnGraphPostScan -= onGraphPostScan;
    }
    
    public void Init(Vector3 startPoint, Vector3 endPoint, BEPath bePath) {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        if (bePath.visibleFromWave > 0) {
            hide = true;
            showOn = bePath.visibleFromWave;
        }
    }
    
    public void DrawPathAstar(Vector3 start, Vector3 end) {
        if (seeker != null) {
            seeker.StartPath(start, end, OnPathComplete);
        }
    }
    
    public void OnPathComplete(Path p) {
        // Enabled first so a failed path shows even while hidden; only a complete path is hidden
        // again.
        line.enabled = true;
        if (p.CompleteState == PathCompleteState.Complete) {
            line.material.color = Color.blue;
            if (hide) {
                line.enabled = false;
            }
        }
        else {
            line.material.color = Color.red;
        }
        // An empty result keeps the previously drawn points.
        if (p.vectorPath.Count > 0) {
            line.positionCount = p.vectorPath.Count;
            for (int i = 0; i < p.vectorPath.Count; i++) {
                line.SetPosition(i, p.vectorPath[i] + Vector3.up * PathVisualizationDefault.Instance.height);
            }
        }
    }
    
    public void Recalculate() {
        StartCoroutine(GetPath());
    }
    
    System.Collections.IEnumerator GetPath() {
        // The path is requested at the end of the frame, not at the moment Recalculate is called.
        yield return new WaitForEndOfFrame();
        DrawPathAstar(startPoint, endPoint);
    }
}
