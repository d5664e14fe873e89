using UnityEngine;

public class People2Animation : MonoBehaviour
{
    public Animator People1Anim;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Animation event starting the first person's animation.
    /// </summary>
    public void People2Anim()
    {
        People1Anim.SetTrigger("ClickOn");
    }
}
