/*
 * Each frame raises its Image fill by speed times frame time; since fillAmount clamps at 1, a full
 * bar is reset to 0 on the next frame and refills.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingbar : MonoBehaviour
{
	RectTransform rectComponent;
	Image imageComp;
	
	public float speed;
	
	void Start()
	{
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<Image>();
		imageComp.fillAmount = 0;
	}
	
	
	void Update()
	{
		if (imageComp.fillAmount != 1)
		{
			imageComp.fillAmount += Time.deltaTime * speed;		
		}
		else {
			imageComp.fillAmount = 0;
		}
		
	}
	
}
