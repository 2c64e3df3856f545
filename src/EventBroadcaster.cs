/*
 * Turns messages sent by name into effects. EnemyKilled adds a coin and PlayerKilled marks the
 * mission failed in Constants. EndCameraOn and CheckHorseWin raise static events that any script
 * can subscribe to.
 */
using UnityEngine;

public class EventBroadcaster : MonoBehaviour
{
    public delegate void EventAction();
    public static event EventAction EndCameraOnMsg;
    public static event EventAction CheckHorseWinMsg;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void EndCameraOn()
    {
       
        // The event is called directly, so a handler must be subscribed before this message
        // arrives.
        EndCameraOnMsg();
    }
    public void CheckHorseWin()
    {
        CheckHorseWinMsg();
    }
    public void EnemyKilled()
    {
        Constants.totalCoins++;
    }
    public void PlayerKilled()
    {
        Constants.isMissionFailed = true;
    }
}
