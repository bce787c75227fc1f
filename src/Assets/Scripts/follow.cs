using UnityEngine;

public class follow : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    public float minCamHeight;

    // initial height is position of player at level
    private Vector3 startingPos;
    // max height is a set value above starting position
    private float maxCamHeightActual;
    private float minCamHeightActual;

    public float smoothTime = 0.3f;
    public Vector3 offset = new Vector3(0, 0, -10f);
    public float maxCamHeight = 100f;
    private Vector3 velocity = Vector3.zero;

    private void Start()
    {
        startingPos = target.position;
        maxCamHeightActual = target.position.y + maxCamHeight;
        minCamHeightActual = target.position.y + minCamHeight;
    }

    private void FixedUpdate()
    {

        // position the camera should be following
        Vector3 targetPosition = target.position + offset;

        // if at the bottom
        if (targetPosition.y < minCamHeightActual)
        {
            targetPosition.y = minCamHeightActual;
        }

        // if at the top
        else if (targetPosition.y > maxCamHeightActual)
        {
            targetPosition.y = maxCamHeightActual;
        }

        // smoothly move camera
        transform.position = Vector3.SmoothDamp(
            transform.position,
            targetPosition,
            ref velocity,
            smoothTime
        );
    }
}
