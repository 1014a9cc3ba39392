using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StrokeCounter : MonoBehaviour
{
    public TMP_Text stroke;
    public int pointCount;
    public Rigidbody RB;
    private void Update()
    {
        // Counts a Space release only while the ball is at rest (under 0.2, as in Ball), when it takes a shot.
        if (Input.GetKeyUp(KeyCode.Space) && RB.velocity.magnitude < 0.2f)
        {
            pointCount++;
            stroke.text = "Stroke: " + pointCount;
        }
    }
}
