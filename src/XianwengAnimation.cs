using UnityEngine;

public class XianwengAnimation : MonoBehaviour
{
    public Animator People2Anim;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Animation event that starts the second person's animation.
    /// </summary>
    public void XianWengAnim()
    {
        People2Anim.SetTrigger("ClickOn");
    }
}
