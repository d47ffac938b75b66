/*
 * Shows data's icon and name on a button whose click passes data to eh to equip; both fields must
 * be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WearablesSlot : MonoBehaviour 
{
    [SerializeField]
    private Image iconImg;
    [SerializeField]
    private Button button;

    public WearablesData data;
    public EquipHandle eh;

    void Start()
    {
        name = data.name;
        iconImg.sprite = data.icon;
        iconImg.SetNativeSize();

        button.onClick.AddListener(Equip);
        
    }

    void Equip()
    {
        eh.EquipThis(data);
    }
}
