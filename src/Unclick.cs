/*
 * Enables the scrollbar only while the pointer is over an object the EventSystem hits, and
 * disables it otherwise, checking every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Unclick : MonoBehaviour
{
    private Scrollbar scrollbar;

    private void Start()
    {
        scrollbar = GetComponent<Scrollbar>();
    }

    private void Update()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            scrollbar.enabled = false;
            return;
        }
        else
        {
            scrollbar.enabled = true;
        }
    }
}
