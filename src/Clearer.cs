/*
 * A button opens a confirmation panel, and pressing "n" opens it too while the search field is not
 * focused. Yes destroys everything under placeholder, no closes the panel, and holding the left
 * button outside the prompt and both buttons also closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Clearer : MonoBehaviour
{
    Button btn;
    [SerializeField] Transform placeholder;

    [SerializeField] TMP_InputField searchField;
    [SerializeField] Button yesBtn;
    [SerializeField] Button noBtn;
    [SerializeField] GameObject panel;
    [SerializeField] GameObject prompt;

    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(Prompt);

        yesBtn.onClick.AddListener(Clear);
        noBtn.onClick.AddListener(Close);
    }

    void Clear()
    {
        panel.SetActive(false);
        // The array lists placeholder itself first, then its active descendants. The first entry
        // is skipped so only the contents are destroyed.
        Transform[] transforms = placeholder.GetComponentsInChildren<Transform>();
        // Returns early when placeholder has no active descendants.
        if(transforms.Length <= 1)
        {
            return;
        }
        bool first = false;
        foreach(Transform t in transforms)
        {
            if (!first)
            {
                first = true;
                continue;
            }
            Destroy(t.gameObject);
        }
    }

    void Prompt()
    {
        panel.SetActive(true);
    }

    void Close()
    {
        panel.SetActive(false);
    }

    private void Update()
    {
        if (!searchField.isFocused && Input.GetKeyDown("n"))
        {
            Prompt();
        }

        if(Input.GetMouseButton(0) && panel.gameObject.activeSelf)
        {
            // Each check uses Camera.main to test the mouse against a rect.
            if(!RectTransformUtility.RectangleContainsScreenPoint(prompt.GetComponent<RectTransform>(), Input.mousePosition, Camera.main)
                && !RectTransformUtility.RectangleContainsScreenPoint(yesBtn.GetComponent<RectTransform>(), Input.mousePosition, Camera.main)
                && !RectTransformUtility.RectangleContainsScreenPoint(noBtn.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
            {
                panel.SetActive(false);
            }
        }
    }
}
