using UnityEngine;

public class BgAnimation : MonoBehaviour
{
    public Animator XianwengAnim;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Animation event that starts the next character's animation.
    /// </summary>
    public void BgAnim()
    {
        XianwengAnim.SetTrigger("ClickOn");
    }
}
