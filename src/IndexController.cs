using UnityEngine;

/// <summary>
/// The index a button hands to its tap handler.
/// </summary>
public class IndexController : MonoBehaviour
{
    public int index;
}
