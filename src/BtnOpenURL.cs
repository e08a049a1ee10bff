/*
 * Opens the serialized url with Application.OpenURL after the base press handling runs.
 */
using UnityEngine;

public class BtnOpenURL : UIBaseButton
{
    [SerializeField]
    private string url = null;

    protected override void doPress()
    {
        base.doPress();

        Application.OpenURL(url);
    }
}
