/*
 * Fills a results screen from values held in staticData: the collectable count over 65, the health
 * value and a time string go into text labels. Then collectables, a numeric time and health are
 * each mapped to a 0–5 score by threshold tables. finalRank combines the three scores into a
 * letter grade, shown in GradeText and passed to the Rank object's Animator as the integer
 * parameter "grade". Start drives the whole sequence.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GiveValue : MonoBehaviour
{
    [SerializeField]
    private TMP_Text Collectable;

    [SerializeField]
    private TMP_Text Health;

    [SerializeField]
    private TMP_Text Time;

    [SerializeField]
    private GameObject Rank;

    [SerializeField]
    private TMP_Text GradeText;

    /// <summary>
    /// Read from the Rank object in Start; finalRank uses it, so Rank must carry an Animator and
    /// finalRank must not run before Start.
    /// </summary>
    private Animator GradeAnimator;

    public void Start()
    {
        GradeAnimator = Rank.GetComponent<Animator>();

        Collectable.text = staticData.CollectData.ToString() + " / 65";
        Health.text = staticData.healthData.ToString();

        Time.text = staticData.timeData;


        int collectrank = collectableRank(staticData.CollectData);
        // The score uses the numeric timeCompareData, while the label above shows the timeData
        // string.
        int timerank = timeRank(staticData.timeCompareData);
        int healthrank = healthRank(staticData.healthData);

        finalRank(collectrank, timerank, healthrank);
    }   

    /// <summary>
    /// Higher is better: 65 or more gives 5, 55 gives 4, 50 gives 3, 30 gives 2, 10 gives 1, and
    /// anything lower gives 0.
    /// </summary>
    public int collectableRank(int result){
        if(result >= 65){
            return 5;
        }
        else if(result >= 55){
            return 4;
        }
        else if(result >= 50){
            return 3;
        }
        else if(result >= 30){
            return 2;
        }
        else if(result >= 10){
            return 1;
        }
        else{
            return 0;
        }
    }

    /// <summary>
    /// Lower is better: 50 or less gives 5, and each further 10 up to 80 loses one step; under 100
    /// gives 1, and 100 or more gives 0.
    /// </summary>
    public int timeRank(double result){
        if(result <= 50){
            return 5;
        }
        else if(result <= 60){
            return 4;
        }
        else if(result <= 70){
            return 3;
        }
        else if(result <= 80){
            return 2;
        }
        else if(result < 100){
            return 1;
        }
        else{
            return 0;
        }
    }

    /// <summary>
    /// Only exact values 1 to 4 score; 0, negatives and anything above 4 give 0, which finalRank
    /// turns into an automatic F.
    /// </summary>
    public int healthRank(int result){
        if(result == 4){
            return 5;
        }
        else if(result == 3){
            return 4;
        }
        else if(result == 2){
            return 3;
        }
        else if(result == 1){
            return 2;
        }
        else{
            return 0;
        }
    }

    public void finalRank(int collectables, int time, int health){
        if(health == 0){
            GradeAnimator.SetInteger("grade", 0);
            GradeText.text = "F"; 
        }
        else{
            // The sum is divided as integers before it is stored in the float, so the average is
            // always whole: scores 5, 5 and 4 give 14 / 3 = 4, grade A. S needs all three scores
            // at 5.
            float averageRank = (collectables + time + health) / 3;
            if(averageRank == 5){
                GradeAnimator.SetInteger("grade", 5);
                GradeText.text = "S"; 
            }
            else if(averageRank >= 4){
                GradeAnimator.SetInteger("grade", 4);
                GradeText.text = "A"; 
            }
            else if(averageRank >= 3){
                GradeAnimator.SetInteger("grade", 3);
                GradeText.text = "B";
            }
            else if(averageRank >= 2){
                GradeAnimator.SetInteger("grade", 2);
                GradeText.text = "C"; 
            }
            else if(averageRank >= 1){
                GradeAnimator.SetInteger("grade", 1);
                GradeText.text = "D";
            }
            else{
                GradeAnimator.SetInteger("grade", 0);
                GradeText.text = "F"; 
            }
        }
    }
}
