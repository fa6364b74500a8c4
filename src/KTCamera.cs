using UnityEngine;

/// <summary>
/// The main camera's views, handed to its SmoothFollow once CameraMove's intro move is done.
/// </summary>
public class KTCamera : MonoBehaviour {

    public float backHeight = 3f;
    public float backDistance = 6f;
    public float topHeight = 15f;
    public float topDistance = 1f;

    private Constants.CameraState cameraState = Constants.CameraState.kCameraStarting;

    void Update()
    {
        if (cameraState == Constants.CameraState.kCameraStarting && GetComponent<CameraMove>().IsAnimDone) SetView(Constants.CameraState.kCameraBack);
    }

    /// <summary>
    /// Switches between the back and the top view; does nothing during the intro move.
    /// </summary>
    public void SwitchCamera()
    {
        if (cameraState == Constants.CameraState.kCameraBack) SetView(Constants.CameraState.kCameraTop);
        else if (cameraState == Constants.CameraState.kCameraTop) SetView(Constants.CameraState.kCameraBack);
    }

    private void SetView(Constants.CameraState state)
    {
        cameraState = state;
        SmoothFollow follow = GetComponent<SmoothFollow>();
        follow.height = state == Constants.CameraState.kCameraTop ? topHeight : backHeight;
        follow.distance = state == Constants.CameraState.kCameraTop ? topDistance : backDistance;
    }
}
