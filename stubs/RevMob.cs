// Stand-in for the RevMob plug-in: no network and no ad shown. A fullscreen arrives on the next
// frame and showing it is reported; both reach the listener object by message, by its name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
    void AdDidReceive(string revMobAdType);
    void AdDisplayed(string revMobAdType);
}

public class RevMob
{
    string _listenerName;

    public static RevMob Start(Dictionary<string, string> appIds, string listenerName) => new RevMob { _listenerName = listenerName };

    public RevMobFullscreen CreateFullscreen()
    {
        var listener = GameObject.Find(_listenerName);
        listener.GetComponent<MonoBehaviour>().StartCoroutine(Receive(listener));
        return new RevMobFullscreen(listener);
    }

    static IEnumerator Receive(GameObject listener)
    {
        yield return null;
        listener.SendMessage("AdDidReceive", "Fullscreen");
    }
}

public class RevMobFullscreen
{
    readonly GameObject _listener;

    internal RevMobFullscreen(GameObject listener)
    {
        _listener = listener;
    }

    public void Show()
    {
        Debug.Log("RevMob: fullscreen ad shown (no ad here)");
        _listener.SendMessage("AdDisplayed", "Fullscreen");
    }
}
