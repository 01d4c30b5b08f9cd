/*
 * Each frame casts a ray straight down from this object, up to laserMaxLength. While the ray hits
 * a Ground-tagged collider the timer stays at 0, and after more than one second without ground the
 * player is pushed down.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RayCssting : MonoBehaviour {
    public LineRenderer laserLineRenderer;
    public float laserMaxLength = 5f;
    public GameObject player;
    private Rigidbody _plrig;
    private float time;
   
    void Start() {
        
       
         _plrig = player.GetComponent<Rigidbody>();
       
    }

    void Update() 
     {
        {
            Ray newray = new Ray(transform.position, Vector3.down);
            RaycastHit hit;
            if (Physics.Raycast(newray, out hit, laserMaxLength) && hit.transform.gameObject.CompareTag("Ground")) {
                time = 0;
               
            }
            else
            {
                
                time += Time.deltaTime;
                if (time>1)
                {
                    // Moves the player down 3 units per second; at 60 frames per second that is
                    // 0.05 per frame.
                    player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - Time.deltaTime * 3, player.transform.position.z);
                }
                
            }

          
            


        }
    }
}
