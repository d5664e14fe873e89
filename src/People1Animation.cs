using UnityEngine;

public class People1Animation : MonoBehaviour
{
    public Animator FontAnim;
    public Animator Redeye1;
    public Animator Redeye2;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Animation event chaining the font and eye animations.
    /// </summary>
    public void People1Anim()
    {
        FontAnim.SetTrigger("ClickOn");
        Redeye1.SetTrigger("ClickRedOn");
        Redeye2.SetTrigger("ClickRedOn");
    }
}
