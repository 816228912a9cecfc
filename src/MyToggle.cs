using UnityEngine.UI;

/// <summary>
/// A toggle of the lobby's page bar.
/// </summary>
public class MyToggle : Toggle
{
}
