using UnityEngine;

public class FontAnimation : MonoBehaviour
{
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
    /// Animation event that lights both eye animations.
    /// </summary>
    public void FontAnim()
    {
        Redeye1.SetTrigger("ClickRedOn");
        Redeye2.SetTrigger("ClickRedOn");
    }
}
