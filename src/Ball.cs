/*
 * Drives a golf ball each frame: it aims an arrow along the flat camera-to-ball direction, lets
 * the player charge a shot by holding Space while the ball is nearly still, and fires on release.
 * The Rigidbody's speed gates all input, and entering any trigger ends the hole by loading the
 * scene named by L2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Ball : MonoBehaviour
{
    private bool canHit = true;
    private const float forceMultiplyer = 250f;
    public Rigidbody RB;

    public float HitForce;
    private float force;

    public Transform Arrow;

    public AudioSource GolfBallHitSound;

    public int SceneIndexToLoad;

    public Text strokeText;
    public string L2 = "L2";
    public void Update()
    {
        Vector3 camPos = Camera.main.transform.position;
        camPos.y = 0f;
        Vector3 ballPos = this.transform.position;
        ballPos.y = 0;
        Vector3 direction = ballPos - camPos;
        direction.Normalize();
      
            // This is the heading on the ground plane. A direction of (0,0,1) gives 90°, so the
            // arrow is yawed to -90°.
            float angle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg;
            Arrow.rotation = Quaternion.Euler(new Vector3(90, -angle, 0));
        Arrow.position = transform.position + direction * 0.3f;
        

        // Below 0.2 the ball counts as resting and is fully stopped. While it rolls, the charge is
        // cleared every frame so no shot can be stored.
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
        SceneManager.LoadScene(L2);
        Debug.Log("In");
    }
}
