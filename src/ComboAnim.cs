using UnityEngine;

public class ComboAnim : MonoBehaviour
{
    public Animator Combo;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called from an animation event when the combo pop finishes.
    /// </summary>
    public void ComboFinished()
    {
        Combo.SetTrigger("ClickFade");
    }
}
