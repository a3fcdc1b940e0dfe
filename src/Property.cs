/*
 * Serializable pair of a name and a string value for Unity serialization.
 */
using System;

[Serializable]
public class Property
{
    public string name;
    public string value;
}
