/*
 * Runs a tap-the-correct-side combat loop on a Unity canvas. A coroutine shows a random prompt,
 * the left and right attack buttons score or miss against it, and Update turns the hit count into
 * a health-bar fill and level progression. randomNumber1 and randomNumber2 carry the current
 * prompt from the coroutine to the click handlers. CurrentNum, Combo and the four level flags are
 * shared by the handlers, Update and the heal button. Each correct hit restarts the prompt
 * coroutine, so the 0.7-second combo timeout only expires when the player stops hitting. An
 * inspect mode hides the combat HUD and disables both attack buttons until it is cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AttackSystem : MonoBehaviour
{
    [Header("-- 数值 --")]
    public int randomNumber1;
    /// <summary>
    /// Which tip image shows the prompt and which miss animation plays: 1 is the left tip, 2 the
    /// right. It is independent of randomNumber1, so a "Right" sprite can appear on the left tip.
    /// </summary>
    public int randomNumber2;
    
    [Header("-- UI --")]
    public Button LeftAttack;
    public Button RightAttack;
    public Button AddHealth;
    public Button InspectOpen;
    public Button InspectCancel;
    public Image HealthBar;
    /// <summary>
    /// Hits made toward the current level's target. It is a float so the health-bar division is not
    /// integer division. It returns to 0 on every level change and on a heal.
    /// </summary>
    public float CurrentNum;
    public Text CombNum;
    /// <summary>
    /// Consecutive hits. Misses reset it, and so does the prompt coroutine when 0.7 s pass without
    /// a correct hit.
    /// </summary>
    public int Combo;
    /// <summary>
    /// Target hit count of the active level. Update rewrites it every frame from the LevelNNum
    /// fields, so editing it elsewhere has no lasting effect.
    /// </summary>
    private float LevelPassNum;
    public int LevelRandom;
    public int CurrentLevel;
    /// <summary>
    /// Counts correct hits outside MaxBool mode. Nothing in this class ever resets it.
    /// </summary>
    public int MaxComboNum;
    public bool Level2Bool;
    public bool Level3Bool;
    public bool Level4Bool;
    public int Level1Num = 5;
    public int Level2Num = 10;
    public int Level3Num = 15;
    public int Level4Num = 20;

    [Header("-- 判断 --")]
    public bool Level1Bool = true;
    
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
    private Coroutine FlashCoroutine;
    private Coroutine AllFlashCoroutine;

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
    public GameObject Fail;
    

    public DynamicMaskExample ScriptD;
    public CountdownTimer ScriptC;

    //音效
    public AudioSource AttackSound;
    public AudioSource MissSound;
    public AudioSource LevelNext;

    void Start()
    {
        LeftAttack.onClick.AddListener(LeftAttackOnClickd);
        RightAttack.onClick.AddListener(RightAttackOnClickd);
        AddHealth.onClick.AddListener(AddHealthOnClickd);
        InspectOpen.onClick.AddListener(InspectOpenOnClickd);
        InspectCancel.onClick.AddListener(InspectCancelOnClickd);

        SetLeftAttackTipsOpacity(0f);
        SetRightAttackTipsOpacity(0f);
        
        AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());

        hitImage.enabled = false;
        
        Level1.enabled = true;
        Level2.enabled = false;
        Level3.enabled = false;
        Level4.enabled = false;
        Flash.enabled = false;
        
        // Sets the level-1 target before the first Update, so a click in the first frame compares
        // against a real target rather than 0.
        LevelPassNum = Level1Num;
        InspectPortrait();
    }

    void Update()
    {
        
        // These are independent ifs evaluated in order, so a level that completes this frame hands
        // over to the next block within the same Update. Fill is the remaining share of hits: with
        // Level2Num 10 and CurrentNum 4, fillAmount = (10 - 4) / 10 = 0.6.
        if (Level1Bool)
        {
            CurrentLevel = 1;
            LevelPassNum = Level1Num;
            HealthBar.fillAmount = (LevelPassNum - CurrentNum) / LevelPassNum;
            Level1.enabled = true;
            Level2.enabled = false;
            Level3.enabled = false;
            Level4.enabled = false;
            // The exact equality holds because CurrentNum only grows by whole steps of 1 from 0.
            if (LevelPassNum == CurrentNum)
            {
                Level1Bool = false;
                Level2Bool = true;
                Level3Bool = false;
                Level4Bool = false;
                CurrentNum = 0;
                LevelNext.Play();
            }
        }
        
        if (Level2Bool)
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
                LevelNext.Play();
            }
        }
        
        if (Level3Bool)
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
                LevelNext.Play();
            }
        }
        
        if (Level4Bool)
        {
            // Level 4 is the last level. Reaching its target leaves Level4Bool set, zeroes the
            // counter and activates the Fail object instead of advancing.
            CurrentLevel = 4;
            LevelPassNum = Level4Num;
            HealthBar.fillAmount = (LevelPassNum - CurrentNum) / LevelPassNum;
            Level1.enabled = false;
            Level2.enabled = false;
            Level3.enabled = false;
            Level4.enabled = true;
            if (CurrentNum == LevelPassNum)
            {
                Level1Bool = false;
                Level2Bool = false;
                Level3Bool = false;
                Level4Bool = true;
                CurrentNum = 0;
                LevelNext.Play();
                Fail.SetActive(true);
            }
        }
    }

    //协程(随机)
    public IEnumerator DisplayrandomNumber1() 
    {
        // Endless prompt loop, started in Start and restarted on every scoring click. Stopping it
        // and starting it again is what restarts the timeout.
        while (true)
        {
            // Random.Range with int bounds excludes the upper bound, so both rolls give only 1 or
            // 2.
            randomNumber1 = Random.Range(1, 3);
            if (randomNumber1 == 1)
            {
                randomNumber2 = Random.Range(1, 3);
                if (randomNumber2 == 1)
                {
                    // Only one tip image is visible at a time. Its sprite shows the correct side,
                    // and its ClickFade trigger plays the tip animation.
                    SetLeftAttackTipsOpacity(255f); 
                    LeftAttackTips.sprite = Left;
                    Debug.Log("左边");
                    LeftTipsAnim.SetTrigger("ClickFade");
                    SetRightAttackTipsOpacity(0f);
                }
                else
                {
                    SetLeftAttackTipsOpacity(0f);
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
            // If no scoring click restarts this coroutine within 0.7 s, the wait completes, the
            // combo drops to 0 and the loop picks a new prompt.
            yield return new WaitForSeconds(0.7f);
            
            Combo = 0;
            CombNum.text = Combo.ToString();
        }
    }
    
    /// <summary>
    /// Changes only the alpha of the tip image's current color and keeps its RGB.
    /// </summary>
    public void SetLeftAttackTipsOpacity(float alpha)
    {
        Color color = LeftAttackTips.color;
        color.a = alpha;
        LeftAttackTips.color = color;
    }

    public void SetRightAttackTipsOpacity(float alpha)
    {
        Color color = RightAttackTips.color;
        color.a = alpha;
        RightAttackTips.color = color;
    }

    //协程(闪烁)
    private IEnumerator FlashHitImage() {
        // Three toggles starting from hidden give shown, hidden, shown at 0.1 s steps, about 0.3 s
        // in all. The image is then forced hidden, in case it started visible.
        for (int i = 0; i < 3; i++)
        {
            hitImage.enabled = !hitImage.enabled;
            yield return new WaitForSeconds(0.1f);
        }
        hitImage.enabled = false;
        // Clearing the handle tells the click handlers no blink is running, so they skip
        // StopCoroutine.
        FlashCoroutine = null;
    }
    
    /// <summary>
    /// The same three-toggle pattern as the hit blink, but at 0.3 s steps, so it lasts about 0.9 s.
    /// It marks the hit that reaches a level's target.
    /// </summary>
    private IEnumerator AllFlashImage() {
        for (int i = 0; i < 3; i++)
        {
            Flash.enabled = !Flash.enabled;
            yield return new WaitForSeconds(0.3f);
        }
        Flash.enabled = false;
        AllFlashCoroutine = null;
    }

    private void InspectPortrait()
    {
        // Int bounds 2 to 5 give 2, 3 or 4, each mapping to one of the three portrait sprites. It
        // is called once, from Start.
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

    private void LeftAttackOnClickd()
    {
        LeftAttackAnim.SetTrigger("ClickLeft");
        // A correct left hit needs the prompt to say left and MaxBool mode to be off. The MaxBool
        // block further down handles scoring in that mode, so the two branches never both count
        // one click.
        if (randomNumber1 == 1 && ScriptD.MaxBool == false)
        {
            CurrentNum += 1;
            Combo += 1;
            MaxComboNum += 1;
            CombNum.text = Combo.ToString();
            Debug.Log("左：" + CurrentNum);
            ComboAnim.SetTrigger("ClickCombo");

            if (AttackTipsCoroutine != null) {
                StopCoroutine(AttackTipsCoroutine);
            }

            // Restarting the prompt coroutine both shows a new prompt and resets the 0.7 s combo
            // timeout.
            AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());
            if (FlashCoroutine != null) {
                StopCoroutine(FlashCoroutine);
            }
            FlashCoroutine = StartCoroutine(FlashHitImage());
            
            // Reaching the target here only plays the full flash. The level change itself happens
            // in the next Update.
            if (CurrentNum == LevelPassNum)
            {
                if (AllFlashCoroutine != null) {
                    StopCoroutine(AllFlashCoroutine);
                }
                AllFlashCoroutine = StartCoroutine(AllFlashImage());
            }
            
            AttackSound.Play();
        }
        else if (randomNumber1 == 2 && ScriptD.MaxBool == false)
        {
            // The miss animation plays on the side whose tip image showed the prompt, not on the
            // side that was clicked.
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

        // In MaxBool mode any click scores, whatever the prompt. Unlike a normal hit it does not
        // add to MaxComboNum and plays no AttackSound.
        if (ScriptD.MaxBool == true)
        {
            CurrentNum += 1;
            Combo += 1;
            CombNum.text = Combo.ToString();
            Debug.Log("左：" + CurrentNum);
            ComboAnim.SetTrigger("ClickCombo");

            if (AttackTipsCoroutine != null)
            {
                StopCoroutine(AttackTipsCoroutine);
            }

            AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());
            if (FlashCoroutine != null) {
                StopCoroutine(FlashCoroutine);
            }
            FlashCoroutine = StartCoroutine(FlashHitImage());
            
            if (CurrentNum == LevelPassNum)
            {
                if (AllFlashCoroutine != null) {
                    StopCoroutine(AllFlashCoroutine);
                }
                AllFlashCoroutine = StartCoroutine(AllFlashImage());
            }
        }
    }

    private void RightAttackOnClickd()
    {
        RightAttackAnim.SetTrigger("ClickRight");
        // Mirrors the left handler: a prompt value of 2 scores, and a prompt value of 1 counts as
        // a miss.
        if (randomNumber1 == 2 && ScriptD.MaxBool == false)
        {
            CurrentNum += 1;
            Combo += 1;
            MaxComboNum += 1;
            CombNum.text = Combo.ToString();
            Debug.Log("右：" + CurrentNum);
            ComboAnim.SetTrigger("ClickCombo");
            if (AttackTipsCoroutine != null) {
                StopCoroutine(AttackTipsCoroutine);
            }

            AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());
            if (FlashCoroutine != null) {
                StopCoroutine(FlashCoroutine);
            }
            FlashCoroutine = StartCoroutine(FlashHitImage());

            if (CurrentNum == LevelPassNum)
            {
                if (AllFlashCoroutine != null) {
                    StopCoroutine(AllFlashCoroutine);
                }
                AllFlashCoroutine = StartCoroutine(AllFlashImage());
            }
            AttackSound.Play();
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
        
        // Same MaxBool scoring as the left handler: the prompt is ignored, and there is no
        // MaxComboNum increment and no sound.
        if (ScriptD.MaxBool == true)
        {
            CurrentNum += 1;
            Combo += 1;
            CombNum.text = Combo.ToString();
            Debug.Log("右：" + CurrentNum);
            ComboAnim.SetTrigger("ClickCombo");

            if (AttackTipsCoroutine != null)
            {
                StopCoroutine(AttackTipsCoroutine);
            }

            AttackTipsCoroutine = StartCoroutine(DisplayrandomNumber1());
            if (FlashCoroutine != null) {
                StopCoroutine(FlashCoroutine);
            }
            FlashCoroutine = StartCoroutine(FlashHitImage());
           
            if (CurrentNum == LevelPassNum)
            {
                if (AllFlashCoroutine != null) {
                    StopCoroutine(AllFlashCoroutine);
                }
                AllFlashCoroutine = StartCoroutine(AllFlashImage());
            }
        }
    }
    
    /// <summary>
    /// Heal drops the player back one level and zeroes the hit count. On level 1 it only zeroes the
    /// count. The button then becomes non-interactable, so it works once.
    /// </summary>
    private void AddHealthOnClickd()
    {
        Debug.Log("加血");
        AddHealthAnim.SetTrigger("ClickAdd");
        CurrentNum = 0;
        // The checks run in ascending order, so each flag moves down exactly one step. From level
        // 4, Level3Bool is set only after the level-3 check has already run. Descending checks
        // would cascade the player all the way to level 1.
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
        AddHealth.interactable = false;
        ScriptC.Weapon2Anim.SetTrigger("ClickOff");
    }

    /// <summary>
    /// Hides the combat HUD and blocks both attack buttons while the inspect animations play. The
    /// prompt coroutine keeps running, so Combo can still reset during inspection.
    /// </summary>
    private void InspectOpenOnClickd()
    {
        Debug.Log("查看");
        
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
    /// <summary>
    /// Reverses InspectOpenOnClickd object by object and re-enables the inspect and attack buttons.
    /// The AddHealth button is not touched, so a heal that was already used stays unavailable.
    /// </summary>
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
