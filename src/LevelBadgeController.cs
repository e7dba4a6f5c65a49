/*
 * Clicking this object hides the assigned badge before its timed hide.
 */
using UnityEngine;

public class LevelBadgeController : MonoBehaviour {
    public GameObject badge;
    void OnMouseDown()
    {
        Debug.Log("Cliecked");
        badge.SetActive(false);
    }
}
