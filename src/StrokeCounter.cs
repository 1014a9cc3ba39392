using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StrokeCounter : MonoBehaviour
{
    public TMP_Text stroke;
    public int pointCount;
    private void Update()
    {
        // Counts every Space release, even while the ball is still rolling and no shot happens.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            pointCount++;
            stroke.text = "Stroke: " + pointCount;
        }
    }
}
