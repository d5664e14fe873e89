/*
 * Drives two countdowns and the shooting mini-mode. The 30 s round timer freezes the game and
 * shows Fail at zero, while a separate 3 s timer gates the Weapon button. Pressing it opens
 * shooting, stops the attack prompt loop and restarts the 3 s wait. Each shot adds to ScriptM's
 * progress and combo and uses a bullet. When bullets reach 0 or the close button is pressed,
 * shooting closes, bullets refill to 3 and a new prompt loop is stored in
 * ScriptM.AttackTipsCoroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CountdownTimer : MonoBehaviour
{
    public Text countdownText;
    public GameObject Fail;

    public Text WeaponcountdownText;
    public Animator WeaponAnim;
    public Animator Weapon2Anim;
    public Animator ShootingAnim;
    public Button Weapon;
    public Button ShootingBtn;
    public Button ShootCloseBtn;

    public Text CurrentBulletTxt;

    public AttackSystem ScriptM;

    public GameObject ShootingGo;

    public float timeRemaining = 30f;
    private bool isCountingDown = true;

    public float WeapontimeRemaining = 3f;
    private bool isWeaponCountingDown = true;

    public int CurrentBellet = 3;

    // Start is called before the first frame update
    void Start()
    {
        Weapon.onClick.AddListener(WeaponClicked);
        ShootingBtn.onClick.AddListener(ShootingBtnOnClick);
        ShootCloseBtn.onClick.AddListener(ShootCloseBtnOnClick);
        Weapon2Anim.SetTrigger("ClickOn");
    }
    void Update()
    {

        if (isCountingDown)
        {
            timeRemaining -= Time.deltaTime;
            timeRemaining = Mathf.Max(timeRemaining, 0);
            // The value is clamped at 0 and rounded up for display, so 29.2 s shows as 30s and the
            // text reads 0s only at the end.
            countdownText.text = Mathf.Ceil(timeRemaining).ToString() + "s";

            if (timeRemaining <= 0)
            {
                isCountingDown = false;
                Debug.Log("倒计时结束!");
                // Setting timeScale to 0 also makes Time.deltaTime 0, which halts both timers; the
                // flag stops this block from repeating.
                Time.timeScale = 0f;
                Fail.SetActive(true);
            }
        }

        if (isWeaponCountingDown)
        {
            WeapontimeRemaining -= Time.deltaTime;
            WeapontimeRemaining = Mathf.Max(WeapontimeRemaining, 0);
            WeaponcountdownText.text = Mathf.Ceil(WeapontimeRemaining).ToString() + "s";

            if (WeapontimeRemaining <= 0)
            {

                WeaponcountdownText.text = "";
                isWeaponCountingDown = false;
                Debug.Log("倒计时结束!");
                // This runs once per cooldown; WeaponClicked later plays ClickOff and restarts the
                // 3 s count.
                WeaponAnim.SetTrigger("ClickOn");

            }
        }
        // Checked every frame, so the shot that empties the magazine closes shooting on the next
        // Update, just as the close button does.
        if(CurrentBellet == 0)
        {
            ShootingAnim.SetTrigger("ClickOff");
            CurrentBellet = 3;
            CurrentBulletTxt.text = CurrentBellet.ToString();
            ScriptM.AttackTipsCoroutine = StartCoroutine(ScriptM.DisplayrandomNumber1());
        }
    }

    public void WeaponClicked()
    {
        WeapontimeRemaining = 3;
        WeaponAnim.SetTrigger("ClickOff");
        isWeaponCountingDown = true;
        ShootingGo.SetActive(true);
        ShootingAnim.SetTrigger("ClickOn");
        StopCoroutine(ScriptM.AttackTipsCoroutine);
    }
    void ShootingBtnOnClick()
    {
        ShootingAnim.SetTrigger("ClickShooting");
        // Each shot scores one progress step and one combo without any Max-mode check.
        ScriptM.CurrentNum++;
        ScriptM.Combo++;
        ScriptM.CombNum.text = ScriptM.Combo.ToString();
        ScriptM.ComboAnim.SetTrigger("ClickCombo");
        CurrentBellet--;
        CurrentBulletTxt.text = CurrentBellet.ToString();
    }

    void ShootCloseBtnOnClick()
    {
        ShootingAnim.SetTrigger("ClickOff");
        CurrentBellet = 3;
        CurrentBulletTxt.text = CurrentBellet.ToString();
        ScriptM.AttackTipsCoroutine = StartCoroutine(ScriptM.DisplayrandomNumber1());
    }

}
