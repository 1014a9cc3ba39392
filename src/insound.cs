using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Plays its sound on any trigger contact, for example the ball entering the hole.
/// </summary>
public class insound : MonoBehaviour
{
    public AudioSource g;
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider other)
    {
       g.Play();
    }
}
