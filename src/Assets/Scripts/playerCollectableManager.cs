/*
 * Tracks the player's pickups and health and mirrors both into staticData for other scenes. A
 * Collectable trigger adds one to the count and destroys the pickup, and a Finish trigger ends the
 * level. A collision with an Obstacle takes one health and updates the HP animator. Update loads
 * the end screen once health reaches 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using EasyTransition;

public class playerCollectableManager : MonoBehaviour
{   
    private int collectableTotal;
    int health = 4;
    [SerializeField]
    private GameObject HP;
    [SerializeField]
    private AudioClip CollectSound;
    private Animator HPAnimator;

    // Start is called before the first frame update
    void Start()
    {
        HPAnimator = HP.GetComponent<Animator>();
        // Seeds staticData with 0 collectables and full health, overwriting values left from an
        // earlier run.
        staticData.CollectData = collectableTotal;
        staticData.healthData = health;
    }

    // Update is called once per frame
    void Update()
    {
        if(health == 0){
            staticData.healthData = health;
            SceneManager.LoadScene("endScreen");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Collectable"))
        {
            SoundFXManager.Instance.PlaySound(CollectSound, transform, 1f);
            collectableTotal += 1;
            staticData.CollectData = collectableTotal;
            Destroy(collision.gameObject);
        }

        if (collision.gameObject.tag.Equals("Finish"))
        {
            SceneManager.LoadScene("endScreen");
        }
    }

    void OnCollisionEnter2D(Collision2D collision){    
        if(collision.gameObject.tag == "Obstacle"){
            health--;
            // Passes the new health to the HP animator parameter, for example 3 after the first
            // hit from 4.
            HPAnimator.SetInteger("health",health);
            staticData.healthData = health;
        }
    }

    public int GetCollectableTotal()
    {
        return this.collectableTotal;
    }

    public void ResetCollectableTotal()
    {
        this.collectableTotal = 0;
    }
}
