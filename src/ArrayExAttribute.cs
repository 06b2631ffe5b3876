using UnityEngine;

/// <summary>
/// Marks an array for the editor's array drawer.
/// </summary>
public class ArrayExAttribute : PropertyAttribute
{
}
