using UnityEngine;

public class StartAnim : MonoBehaviour
{
    public GameObject MainStart;
    public GameObject TapToStart;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Animation event that swaps the intro for the tap prompt.
    /// </summary>
    public void IsStartAnim()
    {
        MainStart.SetActive(false);
        TapToStart.SetActive(true);
    }
}
