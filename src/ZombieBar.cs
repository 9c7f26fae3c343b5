/*
 * Drives a fill bar and text for a tracked value and reacts to thresholds in it. Setting Value
 * writes the raw number to text and maps it to a 0..1 fraction against MaxValue. It reveals body
 * parts at exact quarters, and at zero or below it shows a Defeat screen, hides the controls and
 * freezes time. Update eases the image fill toward that fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieBar : MonoBehaviour
{
    public float fillAmount;
    public Image content;
    public Text ZombiBarText;
    public Text ZombiBarTextValue;
    public float lerpSpeed;

    public GameObject Head;
    public GameObject Eyes;
    public GameObject Body;
    public GameObject Arm;
    public GameObject Next_Button;
    public GameObject Retry_Button;
    public GameObject Victory;

    [Space]
    public GameObject JMove;
    public GameObject JMove2;
    public GameObject JShoot;
    public GameObject Jjump;
    public GameObject BloodBar;
    public GameObject CageHealthBar;
    public GameObject CageButtonBar;
    public GameObject SembolHead;
    public GameObject SembolCage;
    public GameObject SembolPotion;

    public float MaxValue { get; set; }

    public float Value
    {
        set
        {
            ZombiBarTextValue.text = value.ToString();
            // MaxValue must already be set; with MaxValue 100 and value 75 the fraction is 0.75.
            fillAmount = Map(value, 0, MaxValue, 0, 1);

            // Exact float equality, so only values that land exactly on a quarter trigger a
            // reveal; with MaxValue 100, a value of 74 reveals nothing.
            if (fillAmount == 0.75f)
            {
                Eyes.SetActive(true);
            }
            else if (fillAmount == 0.5f)
            {
                Body.SetActive(true);
                Arm.SetActive(true);
            }
            else if (fillAmount == 0.25f)
            {
                Head.SetActive(true);
            }
            else if (fillAmount <= 0)
            {
                // winLose false marks the round as lost.
                GameControl.control.winLose = false;
                Victory.SetActive(true);
                Victory.GetComponentInChildren<Text>().text = "Defeat";
                Next_Button.SetActive(true);
                Retry_Button.SetActive(true);
                JMove.SetActive(false);
                JMove2.SetActive(false);
                JShoot.SetActive(false);
                Jjump.SetActive(false);
                BloodBar.SetActive(false);
                CageButtonBar.SetActive(false);
                SembolCage.SetActive(false);
                SembolHead.SetActive(false);
                SembolPotion.SetActive(false);
                CageHealthBar.SetActive(false);
                // With timeScale at 0, Time.deltaTime is also 0, so the Update lerp stops and the
                // bar freezes where it is.
                Time.timeScale = 0;
            }
        }
    }

    public void Update()
    {
        if (fillAmount != content.fillAmount)
        {
            // Each frame closes a fraction of the remaining gap; with lerpSpeed 5 at 60 fps that
            // is about 8 percent per frame.
            content.fillAmount = Mathf.Lerp(content.fillAmount, fillAmount, Time.deltaTime * lerpSpeed);
        }
    }

    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        // Linear rescale; with the 0..MaxValue to 0..1 ranges used above it reduces to value /
        // MaxValue.
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
}
