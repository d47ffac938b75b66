/*
 * Closes the prompt panel when the left mouse button is held anywhere outside this prompt and both
 * of its buttons. It also removes all button listeners so the next caller, such as
 * PlannerSlot.DeleteWorld, can wire them again from scratch.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PromptCheck : MonoBehaviour
{
    //Button
    [SerializeField]
    private Button yesBtn;

    [SerializeField]
    private Button noBtn;

    //Panel
    [SerializeField]
    private GameObject panel;

    // Update is called once per frame
    void Update()
    {
        //Check if button is pushed and mouse is not hovering and the prompt ui is active
        if (Input.GetMouseButton(0) && gameObject.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.mousePosition) && !RectTransformUtility.RectangleContainsScreenPoint(yesBtn.GetComponent<RectTransform>(), Input.mousePosition) && !RectTransformUtility.RectangleContainsScreenPoint(noBtn.GetComponent<RectTransform>(), Input.mousePosition))
        {
            panel.SetActive(false);

            yesBtn.onClick.RemoveAllListeners();
            noBtn.onClick.RemoveAllListeners();
        }
    }
}
