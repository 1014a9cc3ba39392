/*
 * Gives free-look movement. The Horizontal and Vertical axes move the object across the ground
 * relative to its facing, and summed raw mouse deltas rebuild its pitch and yaw every frame.
 */
using UnityEngine;
using System;

public class CameraController : MonoBehaviour
{
   
    public float sensitivity = 2f;
    
    private const float MOVEMENT_SPEED = 3;
    private Vector2 _mouseAbsolute;

   
    void Start()
    {
      
    }

    void Update()
    {
       

            Vector3 vel = transform.forward; 
            vel.y = 0; 
            vel.Normalize(); 
            // Forward is flattened and renormalized so that looking up or down keeps the same
            // ground speed of 3 units per second.
            vel = vel * Input.GetAxis("Vertical") * MOVEMENT_SPEED * Time.deltaTime; 
           
            Vector3 horizontalVel = transform.right * Input.GetAxis("Horizontal") * MOVEMENT_SPEED * Time.deltaTime; 
           
            transform.position += vel + horizontalVel; 

           
            var mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y")); 

            // Allows the player to change the angle they're looking in using the mouse 
            mouseDelta *= sensitivity; 

            // _mouseAbsolute keeps the total angles in degrees. The rotation is rebuilt from it
            // each frame instead of being added step by step.
            _mouseAbsolute += mouseDelta; 

          
            // Pitch is held just inside ±90° so the view can't flip over.
            _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -89.9f, 89.9f); 

            // Rotate the camera up-down 
            transform.localRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, Vector3.right); 

            var yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up)); 
            // rotate the camera left-right 
            transform.localRotation *= yRotation;
        }
    }
