/*
 * While an object tagged DHorses is inside this trigger, its Animator's Jump flag is set to true,
 * and it is cleared when the object leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Jump : MonoBehaviour
{
    void OnTriggerEnter(Collider horse)
    {
        if (horse.gameObject.CompareTag("DHorses"))
        {
            horse.gameObject.GetComponent<Animator>().SetBool("Jump", true);
        }
    }
    void OnTriggerExit(Collider horse)
    {
        if (horse.gameObject.CompareTag("DHorses"))
        {
            horse.gameObject.GetComponent<Animator>().SetBool("Jump", false);
        }
    }

}
