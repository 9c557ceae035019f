/*
 * Loops an Image fill from empty to full at speed per second: fillAmount clamps at 1, and the
 * frame after it gets there sets it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class loadingcolorful : MonoBehaviour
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
