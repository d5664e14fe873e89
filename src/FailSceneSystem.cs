/*
 * Handles the fail and pause panel buttons: restart the game scene, resume, or return to the Start
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FailSceneSystem : MonoBehaviour
{
    public Button Restart;
    public Button ClosePause;
    public Button ComeBackMain;
    public GameObject PausePan;
    // Start is called before the first frame update
    void Start()
    {
        Restart.onClick.AddListener(RestartClicked);
        ClosePause.onClick.AddListener(ClosePauseClicked);
        ComeBackMain.onClick.AddListener(ComeBackMainClicked);
    }


    void RestartClicked()
    {

        // timeScale is global and survives LoadScene, so each button resets it to 1; otherwise the
        // loaded scene would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene("SampleScene");

    }
    void ClosePauseClicked()
    {
        Time.timeScale = 1;
        PausePan.SetActive(false);
    }

    void ComeBackMainClicked()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Start");
    }
}
