/// <summary>
/// Sample serializable value for EditorFunc's custom property drawer.
/// </summary>
[System.Serializable]
public class ExampleProp
{
}
