using UnityEngine;
using DG.Tweening;

//rotates this object endlessly around its local x axis

public class RotationHelper : MonoBehaviour
{   
    public float duration;
    public int rotation;

	void Start ()
    {
        // Adds rotation degrees each duration with no end; with 360 and 2, that is a steady 180
        // degrees per second.
        transform.DORotate(new Vector3(rotation,0,0), duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
	}
}
