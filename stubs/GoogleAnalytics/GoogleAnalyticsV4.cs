// Stand-in for the analytics plugin (not its code): each screen or event prints one line.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public enum EVENT
    {
        EVENT_BUTTON,
        EVENT_SEND_MAIL,
        EVENT_2,
        EVENT_10,
        UI_action,
        Screen_Menu,
        Screen_HeroesShop,
        SKILL,
        WinLevel,
        Ads,
        HEROES_UPGRADE
    }

    public static GoogleAnalyticsV4 instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogScreen(string title) { Debug.Log("ANALYTICS: screen " + title); }

    public void _SentScreen(string title) { Debug.Log("ANALYTICS: screen " + title); }

    public void _SentEvent(EVENT eEvent, string action, string label = "", long value = 0)
    {
        Debug.Log("ANALYTICS: event " + eEvent + " " + action + (label == string.Empty ? "" : " " + label) + (value == 0 ? "" : " " + value));
    }
}
