using UnityEngine;

/// <summary>
/// The class name differs from the file name; Unity needs them to match before this can be added as
/// a component in the editor.
/// </summary>
public class StackType : MonoBehaviour
{
    public int stackType = 1;
}
