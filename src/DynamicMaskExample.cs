/*
 * Turns ScriptM.MaxComboNum into a gauge: Update clamps it to KuangTopNum, sizes the mask by the
 * ratio and enables MaxBtn when the gauge is full. Pressing MaxBtn sets MaxBool for 7 s, empties
 * the gauge and disables the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DynamicMaskExample : MonoBehaviour
{
    public Image mask; // Reference to the mask Image component
    public Image Max;
    public RawImage image; // Reference to the RawImage component
    public Animator MaxAnim;
    public Animator FireAnim;
    public AttackSystem ScriptM;
    public int KuangTopNum = 10;
    public float Num;
    public Button MaxBtn;

    public bool MaxBool = false;

    public Coroutine MaxCoroutine;

    void Start()
    {
        MaxBtn.onClick.AddListener(MaxBtnOnClick);
    }

    void Update()
    {
        if(ScriptM.MaxComboNum > KuangTopNum)
        {
            ScriptM.MaxComboNum = KuangTopNum;
        }
        // The float cast avoids integer division; for example, 4 of 10 gives 0.4 and a mask height
        // of 36.
        Num = (float)ScriptM.MaxComboNum / KuangTopNum;
        // 按比例设置mask的高度
        mask.rectTransform.sizeDelta = new Vector2(92.4f, Num * 90);
        // The interactable checks make each trigger fire once per crossing of the full mark, not
        // on every frame.
        if(Num >= 1 && !MaxBtn.interactable)
        {
            MaxAnim.SetTrigger("ClickMax");
            MaxBtn.interactable = true;
        }else if(Num < 1 && MaxBtn.interactable)
        {
            MaxAnim.SetTrigger("ClickOff");
            Max.color = new Color(1, 1, 0);
            MaxBtn.interactable = false;
        }
    }

    void MaxBtnOnClick()
    {
        MaxCoroutine = StartCoroutine(SetMaxBoolTrue());
    }

    IEnumerator SetMaxBoolTrue()
    {
        MaxBool = true;
        FireAnim.SetTrigger("ClickOn");
        MaxAnim.SetTrigger("ClickOff");
        Max.color = new Color(1, 1, 0);
        MaxBtn.interactable = false;
        ScriptM.MaxComboNum = 0;
        // WaitForSeconds uses scaled time, so pausing with timeScale 0 also pauses the 7 s.
        yield return new WaitForSeconds(7);
        MaxBool = false;
        FireAnim.SetTrigger("ClickOff");
    }
}
