// Stand-ins for three small plug-ins: NativeShare (the device's share sheet, which here only says
// what would be shared), PlayerPrefsX (bools kept in PlayerPrefs) and the DG.Tweening namespace,
// of which src/ names only the namespace.
using UnityEngine;

public class NativeShare
{
    string text;

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share() => Debug.Log("Share sheet: " + text);
}

public static class PlayerPrefsX
{
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name, 0) == 1;
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
}

namespace DG.Tweening
{
}
