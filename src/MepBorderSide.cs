/*
 * Lays a row of beacon copies along a segment and later swaps the beacons around gate positions
 * for enter or exit props. CreateLine must run first: it fills sections, stretches this object
 * over the segment and hides each beacon whose downward raycast hits something. AddGate then
 * records gates and disables the beacons within range of any recorded gate. It also spawns pooled
 * props on the neighbours of those disabled beacons, after returning the props from earlier calls.
 */
using System;
using System.Collections.Generic;
using BE;
using Pathfinding;
using UnityEngine;


public class MepBorderSide : MonoBehaviour {
    
    /// <summary>
    /// Beacons in order from start to end; index neighbours are physical neighbours, which AddGate
    /// relies on.
    /// </summary>
    public List<GameObject> sections = new List<GameObject>();
    /// <summary>
    /// Gates accumulate over all AddGate calls and are re-applied in full each time.
    /// </summary>
    private List<Gate> gates = new List<Gate>();
    /// <summary>
    /// Beacons hidden by the raycast in CreateLine; Replace never puts a prop on these.
    /// </summary>
    List<GameObject> hided = new List<GameObject>();
    /// <summary>
    /// Pooled props from the last AddGate, released before the next one places new props.
    /// </summary>
    List<GameObject> edges = new List<GameObject>();
    
    public void CreateLine(Vector3 start, Vector3 end, GameObject beacon, int interval) {
        var distance = Vector3.Distance(start, end);
        var sectionLength = interval;
        // With distance 23 and interval 5, the remainder is 3 and four beacons are made.
        var sectionModule = distance % sectionLength;
        var sectionsCount = (int) Math.Floor(distance / sectionLength);
        gameObject.isStatic = true;

        for (int id = 0; id < sectionsCount; id++) {
            var section = Instantiate(beacon, transform, true);
            section.SwitchActive(true);
            sections.Add(section);
            section.transform.localRotation = Quaternion.identity;
            section.isStatic = true;
        }
        
        // The parent is centred on the segment, stretched to its length on z and turned along it.
        transform.position = (start + end) / 2;
        transform.localScale = new Vector3(1.2f, 3f, distance);
        transform.rotation = Quaternion.LookRotation(start - end);

        var dir = (end - start).normalized;

        for (int i = 0; i < sections.Count; i++) {
            var trans = sections[i].transform;
            // The remainder is spread over the spacing: 5 + 3 / 4 * 0.5 = 5.375, so the beacons
            // sit at 5.375, 10.75, 16.125 and 21.5 from start.
            var v = start + dir * (i + 1) * (sectionLength + sectionModule / sectionsCount * 0.5f);
            // Inverse parent scale cancels the stretch, so each beacon keeps its prefab size.
            trans.localScale = new Vector3(1f / transform.localScale.x, 1f / transform.localScale.y, 1f / transform.localScale.z);
            
            trans.position = v;
            // Casts from 30 units above the beacon down 29.9 units; any hit means something covers
            // the spot, so the beacon is hidden.
            if (Physics.Raycast(v + Vector3.up * 30, Vector3.down, 29.9f)) {
                trans.gameObject.SwitchActive(false);
                hided.Add(trans.gameObject);
            }
        }
    }

    public void AddGate (Vector3 posStart, Vector3 posEnd, int range, GameObject enterGate, GameObject exitGate) {
        var updated = false;
        
        foreach (var section in sections) {
            // At most one gate is added per end, and only if some beacon lies within range of that
            // end.
            if (Vector3.Distance(section.transform.position, posStart) < range) {
                gates.Add(new Gate { isEnter = true, pos = posStart});
                updated = true;
                break;
            }
        }
        
        foreach (var section in sections) {
            if (Vector3.Distance(section.transform.position, posEnd) < range) {
                gates.Add(new Gate { isEnter = false, pos = posEnd});
                updated = true;
                break;
            }
        }
        
        // If neither end is near this line, nothing changes and old props stay.
        if (!updated) {
            return;
        }
        
        List<GameObject> enterGates = new List<GameObject>();
        List<GameObject> exitGates = new List<GameObject>();
        
        // A beacon within range of any gate is disabled and sorted by that gate's kind.
        foreach (var gate in gates) {
            for (int i = 0; i < sections.Count; i++) {
                var section = sections[i];
                if (Vector3.Distance(section.transform.position, gate.pos) < range) {
                    section.SwitchActive(false);
                    if (gate.isEnter) {
                        enterGates.Add(section);
                    }
                    else {
                        exitGates.Add(section);
                    }
                }
            }
        }
        edges.ForEach(BEObjectPool.Unspawn);
        edges.Clear();
        
        for (int i = 0; i < sections.Count; i++) {
            var section = sections[i];
            if (enterGates.Contains(section) || exitGates.Contains(section)) {
                continue;
            }
            // Only beacons flanking a disabled group get a prop; enter is checked first, so a
            // beacon next to both kinds gets the enter prop.
            if (i < sections.Count - 1 && enterGates.Contains(sections[i + 1])) {
                Replace(section, enterGate);
            }
            else if (i > 0 && enterGates.Contains(sections[i - 1])) {
                Replace(section, enterGate);
            }
            else if (i < sections.Count - 1 && exitGates.Contains(sections[i + 1])) {
                Replace(section, exitGate);
            }
            else if (i > 0 && exitGates.Contains(sections[i - 1])) {
                Replace(section, exitGate);
            }
        }
    }

    private void Replace(GameObject section, GameObject go) {
        if (hided.Contains(section)) {
            return;
        }
        section.SwitchActive(false);
        // The prop copies the beacon's local position, scale and rotation, so it fills the
        // beacon's spot.
        var prop = BEObjectPool.Spawn(go, transform, section.transform.localPosition);
        prop.transform.localScale = section.transform.localScale;
        prop.transform.localRotation = section.transform.localRotation;
        edges.Add(prop);
    }
    
    private class Gate {
        public bool isEnter;
        public Vector3 pos;
    }
}
