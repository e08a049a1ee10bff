/*
 * Marks a category icon as completed by swapping its Image sprite for spCompleted. CatO exposes
 * the UICategoryObject on the same object so that callers can find the icon for a category.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(UICategoryObject))]
public class CatIconCompleted : MonoBehaviour
{
    [SerializeField]
    private Sprite spCompleted = null;

    private Image img = null;
    private UICategoryObject catO = null;

    public UICategoryObject CatO
    {
        get { return catO; }
    }

    public void Awake()
    {
        img = GetComponent<Image>();
        catO= GetComponent<UICategoryObject>();
    }

    public void complete()
    {
        // img is set only in Awake, so Awake must run before this is called.
        img.sprite = spCompleted;
    }

}
