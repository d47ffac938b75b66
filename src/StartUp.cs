/*
 * Activates the assigned start panel once, when the scene starts.
 */
using UnityEngine;

public class StartUp : MonoBehaviour
{
    public GameObject startPanel;
    void Start()
    {
        startPanel.SetActive(true);
    }
}
