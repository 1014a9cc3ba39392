/*
 * Controls the last hole's ball in the same way as Ball. The shot direction comes from the
 * camera's position relative to the ball, charging happens only at rest, and releasing Space
 * launches the ball. Entering any trigger loads the scene named by Menu instead of another level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Ball3 : MonoBehaviour
{
    private bool canHit = true;
    private const float forceMultiplyer = 250f;
    public Rigidbody RB;

    public float HitForce;
    private float force;

    public Transform Arrow;

    public AudioSource GolfBallHitSound;

    public int SceneIndexToLoad;

    public string Menu = "Menu";
    private void Update()
    {
        // Both the camera and the ball are flattened to y = 0, so camera height never tilts the
        // shot up or down.
        Vector3 camPos = Camera.main.transform.position;
        camPos.y = 0f;
        Vector3 ballPos = this.transform.position;
        ballPos.y = 0;
        Vector3 direction = ballPos - camPos;
        direction.Normalize();
      
            float angle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg;
            Arrow.rotation = Quaternion.Euler(new Vector3(90, -angle, 0));
        Arrow.position = transform.position + direction * 0.3f;

        if (RB.velocity.magnitude < 0.2f)
        {
            RB.velocity = Vector3.zero;
            RB.angularVelocity = Vector3.zero;
            Arrow.gameObject.SetActive(true);

            canHit = true;
        }
        else
        {
            Arrow.gameObject.SetActive(false);
            canHit = false;
            force = 0;

        }
        if (Input.GetKey(KeyCode.Space) && canHit)
        {
            force += 100 * Time.deltaTime;
        }
        else if (Input.GetKeyUp(KeyCode.Space) && canHit)
        {
            // The release is seen only on the frame Space goes up, and only if the ball was
            // resting then. The force is reset afterwards so the next shot starts from zero.
            RB.AddForce(direction.normalized * force);
            Debug.Log("Ball hit with force: " + force);
            Arrow.gameObject.SetActive(false);
            force = 0;
            GolfBallHitSound.Play();
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        RB.velocity = Vector3.zero;
        RB.angularVelocity = Vector3.zero;
        Destroy(gameObject);
        SceneManager.LoadScene(Menu);
        Debug.Log("In");
    }
}
