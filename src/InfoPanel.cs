/*
 * Shows an info panel on start when the "firstRun" preference is 0 or missing, and lets buttons
 * open or close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : MonoBehaviour {

    [SerializeField]
    private GameObject infoPanel;

    private void Start()
    {
        // The flag is only read here. Nothing in this class sets it.
        int firstRun = PlayerPrefs.GetInt("firstRun", 0);
        if (firstRun == 0)
        {
            ShowInfoPanel();
        }
    }

    public void ShowInfoPanel()
    {
        infoPanel.SetActive(true);
    }

    public void CloseInfoPanel()
    {
        infoPanel.SetActive(false);
    }
}
