/*
 * Reacts to the player's collisions. A Humans hit spawns a blood effect, asks Broadcaster for a
 * new enemy and makes the victim's rigidbodies physical for one second. It also advances the
 * victim's waypoint and counts a kill. A Hurdles hit sets game over, plays BullSitting and reports
 * PlayerKilled one second later. Checkpoint triggers raise Bear.speedincrement. Broadcaster,
 * SoundManager and MainPlayer are found by name on each use.
 */
using UnityEngine;
using System.Collections;

public class BullCollisionScript : MonoBehaviour
{
    Component[] components;
    public GameObject blood;

    void Start()
    {

    }
    void OnCollisionEnter(Collision collision)
    {
        //Human Collision
        if (collision.collider.tag == "Humans")
        {
            GameObject gm = GameObject.Find("Broadcaster");
            // SendMessage reaches the private EnemyController.GenerateEnemy by name; with no
            // receiver option given, a missing receiver logs an error.
            gm.SendMessage("GenerateEnemy");

            GameObject dust = (GameObject)Instantiate(blood, transform.position, transform.rotation);
            // The blood effect is removed after half a second.
            Destroy(dust, 0.5f);
            if (!(Constants.isGamePaused) && PlayerPrefs.GetInt("MusicValue") == 1)
            {
                GameObject gm2 = GameObject.Find("SoundManager");
                gm2.SendMessage("RandEnemyHitSound",SendMessageOptions.DontRequireReceiver);
            }
            collision.gameObject.animation.Stop();
            components = collision.gameObject.transform.GetComponentsInChildren(typeof(Rigidbody));
            for (int i = 0; i < components.Length; i++)
            {
                // Non-kinematic bodies let physics move the victim's parts from the impact.
                components[i].rigidbody.isKinematic = false;
            }
            // KinematicTrue restores the bodies after one second and restarts Move_Sprint450, so
            // the victim runs on.
            StartCoroutine(KinematicTrue(collision));
            // The collided object must have Way_Points, or this call throws.
            collision.gameObject.GetComponent<Way_Points>().checkAndChangeNextNode();
            if(!(Constants.isGamePaused))
            {
                GameObject gm2 = GameObject.Find("Broadcaster");
                // EnemyKilled adds one to Constants.totalCoins, so each human hit while unpaused
                // is worth one coin.
                gm2.SendMessage("EnemyKilled");
            }

        }
        //Fence collision
        if (collision.collider.tag == "Hurdles")
        {
            // Bear stops moving forward from the next frame.
            Constants.isGameOver = true;
            if (PlayerPrefs.GetInt("MusicValue") == 1)
            {
                GameObject gm = GameObject.Find("SoundManager");
                gm.SendMessage("gameoversound", SendMessageOptions.DontRequireReceiver);
            }

            GameObject dust = (GameObject)Instantiate(blood, transform.position, transform.rotation);
            Destroy(dust, 0.5f);
            gameObject.animation.Play("BullSitting");
            // After one second, Delay sends PlayerKilled, which sets Constants.isMissionFailed.
            StartCoroutine("Delay");
        }
        
    }
    private IEnumerator KinematicTrue(Collision coll)
    {

        // WaitForSeconds follows scaled time, so a slowed timeScale lengthens this wait.
        yield return new WaitForSeconds(1);
        coll.gameObject.animation.Play("Move_Sprint450");
        components = coll.gameObject.transform.GetComponentsInChildren(typeof(Rigidbody));
        for (int i = 0; i < components.Length; i++)
        {
            components[i].rigidbody.isKinematic = true;
        }
    }
    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        GameObject gm1 = GameObject.Find("Broadcaster");
        gm1.SendMessage("PlayerKilled");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CheckPoint")
        {
            // Each entry adds 3 more, and entering the same checkpoint again adds it again.
            GameObject.Find("MainPlayer").GetComponent<Bear>().speedincrement += 3;
            Debug.Log("Checkpoint");
        }
    
     
    }
    void Update()
    {

    }
}
