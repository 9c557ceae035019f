/*
 * Turns in fixed steps rather than smoothly: currentvalue grows by rotateSpeed per second, and its
 * whole part sets the angle in steps of 72 degrees.
 */
using UnityEngine;
using UnityEngine.UI;


public class simplerotate : MonoBehaviour
{
	RectTransform rectComponent;
	Image imageComp;
	private float currentvalue;
	public float rotateSpeed = 200f;
	
	
	void Start()
	{
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<Image>();
	}
	
	void Update()
	{
		currentvalue += Time.deltaTime * rotateSpeed;
		// For example, currentvalue 2.7 truncates to 2, giving an angle of -144 degrees.
		rectComponent.transform.rotation = Quaternion.Euler(0,0,-72f*(int)currentvalue);
	}
	
}
