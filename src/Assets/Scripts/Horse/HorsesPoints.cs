/*
 * Drives a NavMeshAgent horse through a race. It walks to StartPoint and then waits there idle
 * with zero speed, already aimed at the EndingPoint, and it only runs after SetEndPoint gives it
 * speed. Reaching the EndingPoint bumps the finish counter on PlayModeSceneUi and freezes the
 * horse.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HorsesPoints : MonoBehaviour
{
    public Transform StartPoint;
    NavMeshAgent agent;
    public PlayModeSceneUi _playmode;
    void Start()
    {
        
        agent = GetComponent<NavMeshAgent>();
        agent.destination = StartPoint.position;

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("DummyHorsesStartPoint"))
        {
            agent.speed = 0;
            GetComponent<Animator>().SetBool("Idle", true);
            agent.SetDestination(GameObject.FindGameObjectWithTag("EndingPoint").transform.position);
            // Hiding the start trigger keeps it from firing again.
            col.gameObject.SetActive(false);
        }
        else if (col.gameObject.CompareTag("EndingPoint"))
        {
            _playmode.StartCoroutine("SetWinPositionNumber");
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<BoxCollider>().enabled = false;
            agent.enabled = false;
            GetComponent<Animator>().SetBool("Idle", true);
            GetComponent<Animator>().SetBool("Run", false);


        }

    }
    public IEnumerator SetEndPoint()
    {

        GetComponent<Animator>().SetBool("Run", true);
        // This is the integer overload, so the speed is 30 to 34.
        agent.speed = UnityEngine.Random.Range(30, 35);

        yield break;

    }

}
