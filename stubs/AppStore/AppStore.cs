// Stand-in for the app store's billing (not its code): every purchase answers unpaid. Only a test's
// own call may set it to pay; nothing in the game or the host can.
using UnityEngine;

public static class AppStore
{
    internal static bool s_bPaysForTest;

    /// <summary>Asks the store to buy a product; true when it was paid.</summary>
    public static bool Purchase(string pProductId)
    {
        Debug.Log("STORE: purchase of " + pProductId + (s_bPaysForTest ? " paid" : " not paid"));
        return s_bPaysForTest;
    }
}
