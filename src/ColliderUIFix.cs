/*
 * At Start, switches the attached Collider2D off and then on again, leaving it enabled.
 */
using UnityEngine;

public class ColliderUIFix : MonoBehaviour
{
    public ColliderUIFix()
    {
            
    }

    private void Start()
    {
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Collider2D>().enabled = true;
    }
}
