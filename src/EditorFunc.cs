/*
 * Defines ExampleAttribute, a PropertyAttribute carrying one info string. EditorFunc is a
 * component whose serialized fields use that attribute, a custom ExampleProp field and an int
 * array in the inspector.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
public class ExampleAttribute : PropertyAttribute
{
    public string info;
    public ExampleAttribute(string input)
    {
        info = input;
    }
}


public class EditorFunc : MonoBehaviour
{
    public ExampleProp propCustom;

    public int[] rList;

    [Example("TryUse[ExampleAttribute1]")]
    public int exampleValue = 2;

    [Example("TryUse[ExampleAttribute2]")]
    public int exampleValue2 = 2;
}
