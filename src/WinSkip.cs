using UnityEngine;

public class WinSkip : MonoBehaviour
{
    public GameObject Win;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Animation event; timeScale stays 0 until a menu restores it.
    /// </summary>
    public void InspectAcceptFinished()
    {
        Time.timeScale = 0f;
        Win.SetActive(true);
    }
}
