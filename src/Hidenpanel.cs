/*
 * Toggles Panel on each call: odd-numbered calls show it, even-numbered calls hide it.
 */
using UnityEngine;

public class Hidenpanel : MonoBehaviour
{
    public GameObject Panel;
    private int counter;
    public void ShowHidePanel()
    {
        counter++;

        if (counter % 2 == 1)
        {
            Panel.gameObject.SetActive(true);
        }
        else
        {
            Panel.gameObject.SetActive(false);
        }
    }
}
