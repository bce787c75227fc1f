/*
 * Moves a UI pointer along its parent bar in proportion to how far the player has travelled
 * between two walls on the world X axis. Start caches the bar width, the wall-derived start and
 * end X (each shifted by its offset) and the pointer's initial local X. Update turns the player's
 * X into a fraction of the level length and scales it to the bar width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressScroll : MonoBehaviour
{

    public GameObject player;

    public GameObject startWall;
    public GameObject endWall;
    public float levelStartXOffset;
    public float levelEndXOffset;
    private float levelStartX;
    private float levelEndX;
    private float levelLength;

    private float progressContainerLength;
    private float currentProgress;
    private float currentProgressX;

    private RectTransform pointerRect;
    private float pointerLocalStartingX;
    [Tooltip("The speed multiplier of the pointer. Any value other than 1 will give an inaccurate bar reading.")]
    public float pointerSpeedMult = 1f;

    // Start is called before the first frame update
    void Start()
    {
        progressContainerLength = gameObject.transform.parent.gameObject.GetComponent<RectTransform>().rect.width;

        levelStartX = startWall.transform.position.x + levelStartXOffset;
        levelEndX = endWall.transform.position.x + levelEndXOffset;

        levelLength = levelEndX - levelStartX;

        pointerRect = gameObject.GetComponent<RectTransform>();
        pointerLocalStartingX = pointerRect.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: levelStartX 0, levelEndX 200 and player X 50 give 0.25. The value is not
        // clamped, so a player before the start or past the end gives less than 0 or more than 1.
        currentProgress = (player.transform.position.x - levelStartX) / levelLength; 
        
        currentProgressX = currentProgress * progressContainerLength;

        // With a 400-wide bar, 0.25 moves the pointer 100 units right of where it began. Y is set
        // to 0 each frame.
        pointerRect.localPosition = new Vector2(pointerLocalStartingX + (pointerSpeedMult * currentProgressX), 0);
    }
}
