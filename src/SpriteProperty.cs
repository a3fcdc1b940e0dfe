/*
 * Serializable pair linking a name string to a Sprite reference.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteProperty
{
    public string name;
    public Sprite value;
}
