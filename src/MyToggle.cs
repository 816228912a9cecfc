using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A toggle of the lobby's page bar, with the page it shows.
/// </summary>
public class MyToggle : Toggle
{
    public NewLobbyUIDev.T_LobbyPage m_eLobbyPage;
    public GameObject m_aPage;
}
