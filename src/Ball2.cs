/*
 * Runs the same shot loop as Ball on another hole. The arrow follows the flattened camera-to-ball
 * heading, Space builds force only while the ball rests, and release pushes the Rigidbody and
 * plays the hit sound. Entering any trigger stops and destroys the ball, then loads the scene
 * named by L3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Ball2 : MonoBehaviour
{
    private bool canHit = true;
    private const float forceMultiplyer = 250f;
    public Rigidbody RB;

    public float HitForce;
    private float force;

    public Transform Arrow;

    public AudioSource GolfBallHitSound;

    public int SceneIndexToLoad;

    public string L3 = "L3";
  
    private void Update()
    {
        Vector3 camPos = Camera.main.transform.position;
        camPos.y = 0f;
        Vector3 ballPos = this.transform.position;
        ballPos.y = 0;
        Vector3 direction = ballPos - camPos;
        direction.Normalize();

            float angle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg;
            Arrow.rotation = Quaternion.Euler(new Vector3(90, -angle, 0));
        // Places the arrow 0.3 units in front of the ball along the heading, so it shows where a
        // shot will go.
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
            // The charge grows by 100 per second held, so holding for 1.5 s gives 150. AddForce
            // applies it for a single frame on release.
            force += 100 * Time.deltaTime;
        }
        else if (Input.GetKeyUp(KeyCode.Space) && canHit)
        {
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
        SceneManager.LoadScene(L3);
        Debug.Log("In");
    }
}
