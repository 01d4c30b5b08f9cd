/*
 * Destroys any object whose collision with this one begins.
 */
using UnityEngine;
public class ClearGarbageTile : MonoBehaviour
{
    
        void OnCollisionEnter(Collision Col)
        {
            Destroy(Col.gameObject);
        }
    
}
