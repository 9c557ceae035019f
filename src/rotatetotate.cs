/*
 * Rotates its RectTransform counterclockwise about z each frame by rotateSpeed times frame time,
 * so the default gives 200 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

//memutar loading bar

public class rotatetotate : MonoBehaviour
{
	RectTransform rectComponent;
	Image imageComp;
	
	bool up;
	
	public float rotateSpeed = 200f;
	
	
	void Start()
	{
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<Image>();
	}
	
	void Update()
	{
		float movSpeed = rotateSpeed * Time.deltaTime;
		rectComponent.Rotate(0f,0f,movSpeed);
	}
	
}
