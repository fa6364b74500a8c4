/*
 * Eases the attached camera to a preset local position and rotation over one second, then hands
 * control to its SmoothFollow component. Other code can poll IsAnimDone to know when the intro
 * move has finished.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

    public Vector3 targetPos;
    public Vector3 targetAngles;
    private bool isAnimDone;

    void Start () {
        isAnimDone = false;
        iTween.MoveTo(this.gameObject, iTween.Hash("time",1f, "islocal",true, "x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "easetype", iTween.EaseType.linear,"onCompleteTarget",gameObject,"onComplete","MovementComplete"));
        iTween.RotateTo(this.gameObject, iTween.Hash("time",1f, "islocal",true, "x", targetAngles.x, "y", targetAngles.y, "z", targetAngles.z, "easetype", iTween.EaseType.linear,"onCompleteTarget",gameObject,"onComplete","MovementComplete"));
    }

    /// <summary>
    /// Both tweens name this as their completion callback, so it runs twice. Setting the flag and
    /// enabling SmoothFollow are repeatable, so the second call changes nothing.
    /// </summary>
    private void MovementComplete()
    {
        isAnimDone = true;
        gameObject.GetComponent<SmoothFollow>().enabled = true;
    }

    public bool IsAnimDone
    {   get { return isAnimDone;}
    }
}
