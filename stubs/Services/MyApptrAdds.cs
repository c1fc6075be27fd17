// Stand-in for the game's wrapper of the AppTr/AATKit ad service: no ad is ever available here.
using UnityEngine;

public class MyApptrAdds : CustomUnitySingleton<MyApptrAdds>
{
    public bool CanShowRVA()
    {
        return false;
    }

    public void ShowInstertitial(string placement)
    {
        Debug.Log("Ad placement " + placement + ": no ad available");
    }
}
