/*
 * Runs the main tap-combat loop: a coroutine keeps showing a random attack prompt on the left or
 * right tip image and clears the combo half a second later, the two attack buttons score or miss
 * against that prompt, and Update turns the accumulated CurrentNum into the health bar fill and
 * the level 1 to 4 images. Scoring only happens while ScriptD.MaxBool is set; otherwise each press
 * plays a miss and zeroes the combo. The Level1Bool to Level4Bool flags are the shared state:
 * Update advances them when CurrentNum reaches the level's target, and the heal button steps them
 * back one level. A random portrait chosen at start sets LevelRandom, which can be compared with
 * CurrentLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttackSystem112 : MonoBehaviour
{
    [Header("-- 数值 --")]
    public int randomNumber1;
    public int randomNumber2;
    /// <summary>
    /// Progress within the current level, raised in whole steps. Update compares it with
    /// LevelPassNum by exact equality, so a level clears only when the count lands exactly on the
    /// target.
    /// </summary>
    public float CurrentNum;
    public int Combo;
    /// <summary>
    /// Target for the active level, copied from Level1Num to Level4Num by Update each frame. It is
    /// a float so the fill calculation is not integer division.
    /// </summary>
    private float LevelPassNum;
    public int LevelRandom;
    public int CurrentLevel;
    /// <summary>
    /// DynamicMaskExample reads and clamps this value, fills the Max gauge from it, and zeroes it
    /// when Max mode starts.
    /// </summary>
    public int MaxComboNum;
    //提前判断
    public bool Level2Bool;
    public bool Level3Bool;
    public bool Level4Bool;
    [Header("-- 判断 --")]
    public bool Level1Bool = true;

    /// <summary>
    /// Scoring steps needed to clear each level; for example, level 2 needs 10, so each hit takes a
    /// tenth off the bar.
    /// </summary>
    public int Level1Num = 5;
    public int Level2Num = 10;
    public int Level3Num = 15;
    public int Level4Num = 20;

    [Header("-- UI --")]
    public Button LeftAttack;
    public Button RightAttack;
    public Button AddHealth;
    public Button InspectOpen;
    public Button InspectCancel;
    public Image HealthBar;
    public Text CombNum;

    [Header("-- 素材 --")]
    public Image Level1;
    public Image Level2;
    public Image Level3;
    public Image Level4;
    public Image hitImage;
    public Image Flash;
    public Image LeftAttackTips;
    public Image RightAttackTips;
    public Sprite Left;
    public Sprite Right;
    public Image Restore;
    public Image InspectImg;
    public Sprite Inspect1;
    public Sprite Inspect2;
    public Sprite Inspect3;

    [Header("-- 协程 --")]
    public Coroutine AttackTipsCoroutine;
    /// <summary>
    /// Handles for the hit and full-screen flash coroutines. Each is stopped before a restart and
    /// set to null by its coroutine when it ends.
    /// </summary>
    Coroutine FlashCoroutine;
    Coroutine AllFlashCoroutine;

    [Header("-- 动画 --")]
    public Animator LeftAttackAnim;
    public Animator RightAttackAnim;
    public Animator LeftMissAnim;
    public Animator RightMissAnim;
    public Animator LeftTipsAnim;
    public Animator RightTipsAnim;
    public Animator AddHealthAnim;
    public Animator InspectAnim;
    public Animator XianwengAnim;
    public Animator ComboAnim;


    [Header("-- 实例 --")]
    public GameObject HealthBarGO;
    public GameObject LeftHandGO;
    public GameObject RightHandGO;
    public GameObject LeftTipsGO;
    public GameObject RightTipsGO;
    public GameObject RestoreGO;
    public GameObject Popo;
    public GameObject Set;
    public GameObject Gun;
    public GameObject MaxGo;

    public DynamicMaskExample ScriptD;
    public CountdownTimer ScriptC;

    public AudioSource AttackSound;
    public AudioSource MissSound;

    // Start is called before the first frame update
    void Start()
    {
        //调用按钮
        LeftAttack.onClick.AddListener(LeftAttackOnClickd);
        RightAttack.onClick.AddListener(RightAttackOnClickd);
        AddHealth.onClick.AddListener(AddHealthOnClickd);
        InspectOpen.onClick.AddListener(InspectOpenOnClickd);
        InspectCancel.onClick.AddListener(InspectCancelOnClickd);

        // Both tips start hidden. The prompt coroutine started next runs up to its first wait
        // immediately, so a tip is already showing on the first frame.
        SetLeftAttackTipsOpacity(0f);
        SetRightAttackTipsOpacity(0f);
        AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());

        hitImage.enabled = false;
        Level1.enabled = true;
        Level2.enabled = false;
        Level3.enabled = false;
        Level4.enabled = false;
        Flash.enabled = false;

        // Update overwrites this every frame from the active level; setting it here gives the
        // handlers a target before the first Update.
        LevelPassNum = Level1Num;

        // The portrait is chosen once per scene, so LevelRandom stays fixed for the rest of play.
        InspectPortrait();


    }
    /// <summary>
    /// The four blocks are separate ifs, not else-ifs, so clearing a level flips the next flag and
    /// that block runs in the same frame, showing its image with a full bar. Example at level 1:
    /// CurrentNum 3 of 5 gives a fill of (5-3)/5 = 0.4. At 5 the flag moves to level 2, CurrentNum
    /// goes to 0, and the level 2 block sets the fill to (10-0)/10 = 1.
    /// </summary>
    void Update()
    {
        //检测
        if (Level1Bool == true)
        {
            CurrentLevel = 1;
            LevelPassNum = Level1Num;
            HealthBar.fillAmount = (LevelPassNum - CurrentNum) / LevelPassNum;
            Level1.enabled = true;
            Level2.enabled = false;
            Level3.enabled = false;
            Level4.enabled = false;
            if (LevelPassNum == CurrentNum)
            {
                Level1Bool = false;
                Level2Bool = true;
                Level3Bool = false;
                Level4Bool = false;
                CurrentNum = 0;
            }
        }
        if (Level2Bool == true)
        {
            CurrentLevel = 2;
            LevelPassNum = Level2Num;
            HealthBar.fillAmount = (LevelPassNum - CurrentNum) / LevelPassNum;
            Level1.enabled = false;
            Level2.enabled = true;
            Level3.enabled = false;
            Level4.enabled = false;
            if (CurrentNum == LevelPassNum)
            {
                Level1Bool = false;
                Level2Bool = false;
                Level3Bool = true;
                Level4Bool = false;
                CurrentNum = 0;
            }
        }
        if (Level3Bool == true)
        {
            CurrentLevel = 3;
            LevelPassNum = Level3Num;
            HealthBar.fillAmount = (LevelPassNum - CurrentNum) / LevelPassNum;
            Level1.enabled = false;
            Level2.enabled = false;
            Level3.enabled = true;
            Level4.enabled = false;
            if (CurrentNum == LevelPassNum)
            {
                Level1Bool = false;
                Level2Bool = false;
                Level3Bool = false;
                Level4Bool = true;
                CurrentNum = 0;
            }
        }
        if (Level4Bool == true)
        {
            CurrentLevel = 4;
            LevelPassNum = Level4Num;
            HealthBar.fillAmount = (LevelPassNum - CurrentNum) / LevelPassNum;
            Level1.enabled = false;
            Level2.enabled = false;
            Level3.enabled = false;
            Level4.enabled = true;
            // Clearing level 4 turns every flag off, after which Update changes nothing and
            // CurrentLevel stays 4.
            if (CurrentNum == LevelPassNum)
            {
                Level1Bool = false;
                Level2Bool = false;
                Level3Bool = false;
                Level4Bool = false;
                CurrentNum = 0;
            }
        }

    }
    //随机
    public IEnumerator DisplayrandomNumber1()
    {
        // Each pass draws a prompt, waits 0.5 s, then zeroes the combo. A scoring hit restarts
        // this coroutine, which pushes the reset back, so the combo only survives while hits land
        // less than 0.5 s apart.
        while (true)
        {

            // Random.Range with ints excludes the upper bound, so this yields 1 or 2.
            randomNumber1 = Random.Range(1, 3);
            if (randomNumber1 == 1)
            {
                randomNumber2 = Random.Range(1, 3);
                if (randomNumber2 == 1)
                {
                    // A nonzero alpha shows this tip and 0 hides the other one, so only one tip is
                    // visible per prompt.
                    SetLeftAttackTipsOpacity(255f);
                    LeftAttackTips.sprite = Left;
                    Debug.Log("左边");
                    LeftTipsAnim.SetTrigger("ClickFade");
                    SetRightAttackTipsOpacity(0f);
                }
                else
                {
                    SetLeftAttackTipsOpacity(0f);
                    // The sprite follows randomNumber1 (Left here) while the image used follows
                    // randomNumber2, so a Left sprite can appear on the right-hand tip.
                    RightAttackTips.sprite = Left;
                    Debug.Log("左边");
                    RightTipsAnim.SetTrigger("ClickFade");
                    SetRightAttackTipsOpacity(255f);
                }
            }
            else
            {
                randomNumber2 = Random.Range(1, 3);
                if (randomNumber2 == 1)
                {
                    SetLeftAttackTipsOpacity(255f);
                    LeftAttackTips.sprite = Right;
                    Debug.Log("右边");
                    LeftTipsAnim.SetTrigger("ClickFade");
                    SetRightAttackTipsOpacity(0f);
                }
                else
                {
                    SetLeftAttackTipsOpacity(0f);
                    RightAttackTips.sprite = Right;
                    Debug.Log("右边");
                    RightTipsAnim.SetTrigger("ClickFade");
                    SetRightAttackTipsOpacity(255f);
                }
            }
            yield return new WaitForSeconds(0.5f);
            Combo = 0;
            CombNum.text = Combo.ToString();

        }

    }
    /// <summary>
    /// The method copies the color, changes only its alpha and writes it back, because Image.color
    /// returns a struct copy whose fields can't be assigned in place.
    /// </summary>
    public void SetLeftAttackTipsOpacity(float alpha)
    {
        Color tempColor = LeftAttackTips.color; // 获取Image组件的颜色
        tempColor.a = alpha; // 设置透明度
        LeftAttackTips.color = tempColor; // 更新Image组件的颜色
    }
    public void SetRightAttackTipsOpacity(float alpha)
    {
        Color tempColor = RightAttackTips.color; // 获取Image组件的颜色
        tempColor.a = alpha; // 设置透明度
        RightAttackTips.color = tempColor; // 更新Image组件的颜色
    }

    IEnumerator FlashHitImage()
    {
        // Starting from hidden, three toggles give on, off, on over 0.3 s. A restart after
        // StopCoroutine may begin from shown, so the final assignment guarantees the image ends
        // hidden.
        for (int i = 0; i < 3; i++) // 切换3次
        {
            // 切换hitImage的成员变量enabled状态
            hitImage.enabled = !hitImage.enabled;

            yield return new WaitForSeconds(0.1f); // 等待0.1秒
        }

        // 最后确保hitImage的enabled为false
        hitImage.enabled = false;

        // 完成了协程，清除引用
        FlashCoroutine = null;
    }
    /// <summary>
    /// Uses the same pattern as FlashHitImage with 0.3 s steps, about 0.9 s in all; it is started
    /// when a hit brings CurrentNum to the level target.
    /// </summary>
    IEnumerator AllFlashImage()
    {
        for (int i = 0; i < 3; i++) // 切换3次
        {
            // 切换Flash的成员变量enabled状态
            Flash.enabled = !Flash.enabled;

            yield return new WaitForSeconds(0.3f); // 等待0.3秒
        }

        // 最后确保Flash的enabled为false
        Flash.enabled = false;

        // 完成了协程，清除引用
        AllFlashCoroutine = null;
    }
    private void InspectPortrait()
    {
        // The integer range covers 2 to 4 inclusive, so LevelRandom is never 1 and can never equal
        // level 1.
        LevelRandom = Random.Range(2, 5);

        if (LevelRandom == 2)
        {
            InspectImg.sprite = Inspect1;
        }
        if (LevelRandom == 3)
        {
            InspectImg.sprite = Inspect2;
        }
        if (LevelRandom == 4)
        {
            InspectImg.sprite = Inspect3;
        }
    }
    //左按钮
    private void LeftAttackOnClickd()
    {
        LeftAttackAnim.SetTrigger("ClickLeft");

        // Without Max mode, a press counts as a miss whichever prompt is showing. Both branches
        // play the miss animation on the side randomNumber2 chose, zero the combo and play
        // MissSound.
        if (randomNumber1 == 1 && !ScriptD.MaxBool)
        {
            if (randomNumber2 == 1)
            {
                LeftMissAnim.SetTrigger("ClickMiss");
            }
            else
            {
                RightMissAnim.SetTrigger("ClickMiss");
            }
            Debug.Log("左防御");
            Combo = 0;
            CombNum.text = Combo.ToString();
            MissSound.Play();
        }
        else if (randomNumber1 == 2 && !ScriptD.MaxBool)
        {
            if (randomNumber2 == 1)
            {
                LeftMissAnim.SetTrigger("ClickMiss");
            }
            else
            {
                RightMissAnim.SetTrigger("ClickMiss");
            }
            Debug.Log("左防御");
            Combo = 0;
            CombNum.text = Combo.ToString();
            MissSound.Play();
        }
        // In Max mode every press scores regardless of the prompt. Progress and combo rise by 1,
        // the prompt loop restarts (a new prompt and a fresh 0.5 s combo window), and the hit
        // flash replays.
        if (ScriptD.MaxBool)
        {
            CurrentNum++;
            Combo++;
            CombNum.text = Combo.ToString();
            Debug.Log("左：" + CurrentNum);
            ComboAnim.SetTrigger("ClickCombo");
            if (AttackTipsCoroutine != null)
            {
                StopCoroutine(AttackTipsCoroutine);
            }
            AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());
            if (FlashCoroutine != null)
            {
                StopCoroutine(FlashCoroutine);
            }
            FlashCoroutine = StartCoroutine(FlashHitImage());

            // This runs before Update resets CurrentNum on the next frame, so the full-screen
            // flash marks the hit that clears the level.
            if (CurrentNum == LevelPassNum)
            {
                if (AllFlashCoroutine != null)
                {
                    StopCoroutine(AllFlashCoroutine);
                }
                AllFlashCoroutine = StartCoroutine(AllFlashImage());
            }
        }





    }

    //右按钮
    private void RightAttackOnClickd()
    {
        RightAttackAnim.SetTrigger("ClickRight");

        // Mirrors the left handler with the ClickRight animation; without Max mode, both branches
        // again count the press as a miss.
        if (randomNumber1 == 2 && !ScriptD.MaxBool)
        {
            if (randomNumber2 == 1)
            {
                LeftMissAnim.SetTrigger("ClickMiss");
            }
            else
            {
                RightMissAnim.SetTrigger("ClickMiss");
            }
            Debug.Log("右防御");
            Combo = 0;
            CombNum.text = Combo.ToString();
            MissSound.Play();
        }
        else if (randomNumber1 == 1 && !ScriptD.MaxBool)
        {
            if (randomNumber2 == 1)
            {
                LeftMissAnim.SetTrigger("ClickMiss");
            }
            else
            {
                RightMissAnim.SetTrigger("ClickMiss");
            }
            Debug.Log("右防御");
            Combo = 0;
            CombNum.text = Combo.ToString();
            MissSound.Play();
        }
        if (ScriptD.MaxBool)
        {
            CurrentNum++;
            Combo++;
            CombNum.text = Combo.ToString();
            Debug.Log("右：" + CurrentNum);
            ComboAnim.SetTrigger("ClickCombo");
            if (AttackTipsCoroutine != null)
            {
                StopCoroutine(AttackTipsCoroutine);
            }
            AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());
            if (FlashCoroutine != null)
            {
                StopCoroutine(FlashCoroutine);
            }
            FlashCoroutine = StartCoroutine(FlashHitImage());

            if (CurrentNum == LevelPassNum)
            {
                if (AllFlashCoroutine != null)
                {
                    StopCoroutine(AllFlashCoroutine);
                }
                AllFlashCoroutine = StartCoroutine(AllFlashImage());
            }
        }

    }

    //加血按钮
    private void AddHealthOnClickd()
    {
        Debug.Log("加血");
        AddHealthAnim.SetTrigger("ClickAdd");
        // Progress in the current level is discarded, then the level steps back by one.
        CurrentNum = 0;
        // Flags are checked from level 2 upward, so each change moves down to a flag that has
        // already been tested. In the reverse order one click would cascade, for example from
        // level 4 through 3 and 2 to 1. On level 1 only the progress reset applies.
        if (Level2Bool == true)
        {

            Level2Bool = false;
            Level1Bool = true;
        }
        if (Level3Bool == true)
        {
            Level3Bool = false;
            Level2Bool = true;
        }
        if (Level4Bool == true)
        {
            Level4Bool = false;
            Level3Bool = true;
        }
        // The heal button is disabled after use; InspectCancelOnClickd re-enables other buttons
        // but not this one.
        AddHealth.interactable = false;
        // Plays ClickOff on the CountdownTimer's Weapon2Anim, the animator that the timer sets to
        // ClickOn in its Start.
        ScriptC.Weapon2Anim.SetTrigger("ClickOff");
    }
    //查看按钮
    private void InspectOpenOnClickd()
    {
        Debug.Log("查看");
        // Hides the combat HUD and locks both attack buttons while the inspect view plays.
        // InspectCancelOnClickd reverses each of these steps and hides Popo again.
        HealthBarGO.SetActive(false);
        LeftHandGO.SetActive(false);
        RightHandGO.SetActive(false);
        LeftTipsGO.SetActive(false);
        RightTipsGO.SetActive(false);
        RestoreGO.SetActive(false);
        InspectOpen.interactable = false;
        Set.SetActive(false);
        Gun.SetActive(false);
        MaxGo.SetActive(false);
        LeftAttack.interactable = false;
        RightAttack.interactable = false;
        InspectAnim.SetTrigger("ClickInspect");
        XianwengAnim.SetTrigger("ClickXianwengMove");
        Popo.SetActive(true);
    }
    //关闭查看按钮
    private void InspectCancelOnClickd()
    {
        Debug.Log("关闭查看");
        InspectAnim.SetTrigger("ClickInspectBack");
        XianwengAnim.SetTrigger("ClickXianwengBack");
        HealthBarGO.SetActive(true);
        LeftHandGO.SetActive(true);
        RightHandGO.SetActive(true);
        LeftTipsGO.SetActive(true);
        RightTipsGO.SetActive(true);
        RestoreGO.SetActive(true);
        InspectOpen.interactable = true;
        Set.SetActive(true);
        Gun.SetActive(true);
        MaxGo.SetActive(true);
        LeftAttack.interactable = true;
        RightAttack.interactable = true;
        Popo.SetActive(false);
    }
}
