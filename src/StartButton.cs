using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    public Button StartToBtn;
    // Start is called before the first frame update
    void Start()
    {
        StartToBtn.onClick.AddListener(StartBtnOnClick);
        Debug.Log("倒计时结束!");
    }

    // Update is called once per frame
    void Update()
    {

    }
    void StartBtnOnClick()
    {
        // Loads the fight scene by name; the name must match the build settings.
        SceneManager.LoadScene("SampleScene");
        Debug.Log("倒计时结束!");
    }
}
