/*
 * Gender choice panel: either button hides this panel and activates the eh object. The female
 * button first sets female on its EquipHandle and calls ChangeGender, so the switch happens before
 * activation.
 */
using UnityEngine;
using UnityEngine.UI;

public class WearablesStart : MonoBehaviour
{
    [SerializeField]
    private GameObject eh;

    [SerializeField]
    private Button male;
    [SerializeField]
    private Button female;

    void Start()
    {
        male.onClick.AddListener(maleclick);
        female.onClick.AddListener(femaleclick);
    }

    void maleclick()
    {
        gameObject.SetActive(false);
        eh.SetActive(true);
    }
    void femaleclick()
    {
        eh.GetComponent<EquipHandle>().female = true;
        eh.GetComponent<EquipHandle>().ChangeGender();
        gameObject.SetActive(false);
        eh.SetActive(true);
    }
}
