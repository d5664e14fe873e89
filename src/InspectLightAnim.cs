/*
 * Plays the inspect light when the button is pressed. InspectFlashFinished then plays the accept
 * animation if CurrentLevel equals LevelRandom, and the error animation otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class InspectLightAnim : MonoBehaviour
{
    public Animator InspectingAnim;
    public Animator InspectErrorAnim;
    public Animator InspectAcceptAnim;
    public Button Inspect;
    public AttackSystem AttackSystemScript;
    public GameObject Light;
    public GameObject Accept;
    public GameObject Error;
    void Start()
    {
        Inspect.onClick.AddListener(InspectOnClickd);
    }

    void Update()
    {

    }

    private void InspectOnClickd()
    {
        InspectingAnim.SetTrigger("ClickInspectLight");
    }

    public void InspectFlashFinished()
    {
        // For example, a LevelRandom of 3 is accepted only while CurrentLevel is 3.
        if (AttackSystemScript.CurrentLevel == AttackSystemScript.LevelRandom)
        {
            InspectAcceptAnim.SetTrigger("ClickAccept");
        }
        else
        {
            InspectErrorAnim.SetTrigger("ClickError");
        }
    }
}
