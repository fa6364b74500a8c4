// Stand-in for Unity's standard follow-camera script: it moves nothing, and holds the view (height and
// distance behind the target) that KTCamera gives it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public float distance;
	public float height;
}
