using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    public Button PauseBtn;
    public GameObject PausePan;

    // Start is called before the first frame update
    void Start()
    {
        PauseBtn.onClick.AddListener(PauseBtnOnClickd);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Freezing timeScale stops the timers; FailSceneSystem restores it.
    /// </summary>
    private void PauseBtnOnClickd()
    {
        PausePan.SetActive(true);
        Time.timeScale = 0f;
    }
}
