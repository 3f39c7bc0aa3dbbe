// Stand-ins for two small plug-ins: NativeShare (the device's share sheet, which here only says
// what would be shared) and PlayerPrefsX (bools kept in PlayerPrefs).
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
