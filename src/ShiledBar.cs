/*
 * Shows the player's shield as a UI fill bar with "current/max" text. Each frame it eases a
 * lagging value, lazyShield, toward the real shield instead of jumping. Update clamps both values
 * to 0..realShield. When HP reaches zero it hides itself and clears the HP bar manager's isShow.
 * It toggles the shield icon's "destroy" animation when the shield is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShiledBar : MonoBehaviour
{
    public Text ShiledNum;
    float nowShield;
    float lazyShield;
    public EntityStatus PlayerStatus;
    public Animator ShieldImage;
    private Image ShieldSlider;
    // Start is called before the first frame update
    void Start() {
        lazyShield = nowShield = PlayerStatus.Shield;
        ShieldSlider = transform.Find("ShiledBar").GetComponent<Image>();
        ShieldSlider.fillAmount = nowShield / PlayerStatus.realShield;
        ShiledNum.text = string.Format("{0}/{1}", PlayerStatus.Shield, PlayerStatus.realShield);
    }

    // Update is called once per frame
    void Update() {
        nowShield = PlayerStatus.Shield;
        if (nowShield < 0) {
            nowShield = 0;
        }
        else if (nowShield > PlayerStatus.realShield) {
            nowShield = PlayerStatus.realShield;
        }
        if (lazyShield < 0) {
            lazyShield = 0;
        }
        else if (lazyShield > PlayerStatus.realShield) {
            lazyShield = PlayerStatus.realShield;
        }
        if (PlayerStatus.HP <= 0) {
            gameObject.SetActive(false);
            transform.parent.GetComponent<HPBarManager>().isShow = false;
        }
        if(nowShield == 1) {
            nowShield = 2;
        }
        if ((int)lazyShield > (int)nowShield) {
            // Each frame lazyShield drops by lazyShield / nowShield: going from 50 toward 40 it
            // falls by 1.25. With nowShield 0 the float step is infinite, and the clamp below sets
            // lazyShield to 0.
            lazyShield -= lazyShield / nowShield;
            if (lazyShield < 0) {
                lazyShield = 0;
            }
            ShieldSlider.fillAmount = lazyShield / PlayerStatus.realShield;
            ShiledNum.text = string.Format("{0}/{1}", (PlayerStatus.Shield > 0) ? PlayerStatus.Shield : 0, PlayerStatus.realShield);
        }
        else if ((int)lazyShield < (int)nowShield) {
            // Each frame lazyShield rises by nowShield / lazyShield: going from 20 toward 40 it
            // grows by 2. The int-cast comparisons stop the easing once the integer parts match.
            lazyShield += nowShield / lazyShield;
            if(lazyShield > PlayerStatus.realShield) {
                lazyShield = PlayerStatus.realShield;
            }
            ShieldSlider.fillAmount = lazyShield / PlayerStatus.realShield;
            ShiledNum.text = string.Format("{0}/{1}", (PlayerStatus.Shield < PlayerStatus.realShield) ?
                PlayerStatus.Shield : PlayerStatus.realShield, PlayerStatus.realShield);
        }
        if (nowShield <= 0) {
            ShieldImage.SetBool("destroy", true);
        }else if (ShieldImage.GetBool("destroy")) {
            ShieldImage.SetBool("destroy", false);
        }
    }
}
