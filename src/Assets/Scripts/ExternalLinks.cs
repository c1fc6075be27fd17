/*
 * Opens a fixed store developer page through Application.OpenURL when MoreGames is called.
 */
using UnityEngine;

public class ExternalLinks : MonoBehaviour
{

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }
}
