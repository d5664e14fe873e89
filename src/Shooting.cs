using UnityEngine;
using UnityEngine.UI;

public class Shooting : MonoBehaviour
{
    public GameObject ShootGo;
    public RectTransform ShootRt;
    public Image ShootImg;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Animation event that puts the shot image back to its start state and hides it.
    /// </summary>
    public void ShootOff()
    {
        ShootRt.anchoredPosition = new Vector3(0, 0, -200);
        ShootImg.color = new Color(1, 1, 1);
        ShootGo.SetActive(false);
    }

}
