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

    private Animator GradeAnimator;

    public void Start()
    {
        GradeAnimator = Rank.GetComponent<Animator>();

        string cd = staticData.CollectData.ToString();
        Collectable.text = cd + " / 65";
        string hd = staticData.healthData.ToString();
        Health.text = hd;

        string td = staticData.timeData;
        Time.text = td;


        int collectrank = collectableRank(staticData.CollectData);
        int timerank = timeRank(staticData.timeCompareData);
        int healthrank = healthRank(staticData.healthData);

        finalRank(collectrank, timerank, healthrank);
    }   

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
            string r = "F";
            GradeText.text = r; 
        }
        else{
            float ra = (collectables + time + health) / 3;
            if(ra == 5){
                GradeAnimator.SetInteger("grade", 5);
                string r = "S";
                GradeText.text = r; 
            }
            else if(ra >= 4){
                GradeAnimator.SetInteger("grade", 4);
                string r = "A";
                GradeText.text = r; 
            }
            else if(ra >= 3){
                GradeAnimator.SetInteger("grade", 3);
                string r = "B";
                GradeText.text = r;
            }
            else if(ra >= 2){
                GradeAnimator.SetInteger("grade", 2);
                string r = "C";
                GradeText.text = r; 
            }
            else if(ra >= 1){
                GradeAnimator.SetInteger("grade", 1);
                string r = "D";
                GradeText.text = r;
            }
            else{
                GradeAnimator.SetInteger("grade", 0);
                string r = "F";
                GradeText.text = r; 
            }
        }
    }
}
