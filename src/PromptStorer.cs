/*
 * Holds scene references for the remove confirmation prompt and its yes and no buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptStorer : MonoBehaviour
{
    [Header("Remove")]
    public GameObject removePrompt;
    public Button removeYes, removeNo;
}
