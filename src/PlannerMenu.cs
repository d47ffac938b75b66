using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The planner's own menu: tells the build and camera scripts when the search field is focused,
/// when move mode is on and when the menu or stats panel is open; the menu saves and goes back.
/// </summary>
public class PlannerMenu : MonoBehaviour
{
    [HideInInspector]
    public bool inputFocused, move, menuActive, statsActive;

    [SerializeField] private TMP_InputField searchInput;
    [SerializeField] private Button moveBtn, menuBtn, statsBtn, saveBtn, backBtn;
    [SerializeField] private GameObject menuPanel, statsPanel;

    private XMLManager manager;

    private void Start()
    {
        manager = GameObject.Find("Save Manager").GetComponent<XMLManager>();

        moveBtn.onClick.AddListener(MoveClick);
        menuBtn.onClick.AddListener(MenuClick);
        statsBtn.onClick.AddListener(StatsClick);
        saveBtn.onClick.AddListener(Save);
        backBtn.onClick.AddListener(Back);

        menuPanel.SetActive(false);
        statsPanel.SetActive(false);
    }

    private void Update()
    {
        inputFocused = searchInput.isFocused;
        menuActive = menuPanel.activeSelf;
        statsActive = statsPanel.activeSelf;
    }

    private void MoveClick()
    {
        move = !move;
    }

    private void MenuClick()
    {
        menuPanel.SetActive(!menuPanel.activeSelf);
    }

    private void StatsClick()
    {
        statsPanel.SetActive(!statsPanel.activeSelf);
    }

    private void Save()
    {
        manager.Save();
    }

    // Saves first, so nothing placed since the last save is lost on the way to the main menu.
    private void Back()
    {
        manager.Save();
        SceneManager.LoadScene(0);
    }
}
