/*
 * Holds a briefing's type, alternative text lines and an inspector-assigned event.
 */
using BE;
using UnityEngine;
using UnityEngine.Events;

public class BriefingMessage : MonoBehaviour
{
    public BriefingTypeEnum type;
    public string[] textVariants;
    public UnityEvent triggerEvent;
}
