using UnityEngine;

/// <summary>
/// Rotates its transform each frame to face the cursor, projected into world space at this object's
/// depth from the main camera.
/// </summary>
public class Arrow : MonoBehaviour
{
    void Start()
    {
        transform.rotation = Quaternion.Euler(90f, 180f, 0f);
    }
    // Update is called once per frame
    void Update()
    {
      // Creates a vector to store where the mouse is at
      Vector3 mousePosInScreen = Input.mousePosition;
      // A vector to store the position of the cursor in the screen 
      // and converts to world units, taking the position of the player too
      Vector3 dirToCursor = (
          Camera.main.ScreenToWorldPoint
          (
              new Vector3
                  (mousePosInScreen.x,
                  mousePosInScreen.y,
                  transform.position.z - Camera.main.transform.position.z)
          )
      ) - transform.position;
      // Overwrites the vertical component with a fixed 180, so the look target always sits far
      // above the object whatever the cursor height.
      dirToCursor.y = 180f; // Sets the height to 180 so it points down

        transform.LookAt(transform.position + dirToCursor, Vector3.up);
    }
   
}
