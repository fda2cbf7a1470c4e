/*
 * Each frame, projects the target through the main camera and sets this UI element's anchored
 * position there, scaled so the screen spans 800 units across. Off-screen points are clamped to
 * the edges, and Mode chooses which edges get a size offset. A missing target, or one behind the
 * camera (z not above 0), leaves the position as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallonTipScript : MonoBehaviour {

	public Transform target;

	public Vector3 screenPosition;
	public Vector2 screenPositionObject;

	private RectTransform RectTransformObject;
	private ContentSizeFitter ContentSizeFitterObject;

	/// <summary>
	/// Holds the pixel-to-reference scale, not a width.
	/// </summary>
	public float width;
	public float widthRect;
	public bool Mode;

	// Use this for initialization
	void Start () {
		RectTransformObject = GetComponent<RectTransform>();
		ContentSizeFitterObject = GetComponent<ContentSizeFitter>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(target)
		{
			screenPosition = Camera.main.WorldToScreenPoint(target.position);
			
			if (screenPosition.z > 0)
			{
				// For example, on a 1600-pixel-wide screen this is 0.5, so a point at x=1200 maps
				// to 600.
				width = 800.0f/Screen.width;
				
				screenPositionObject.x = screenPosition.x*width;
				screenPositionObject.y = screenPosition.y*width;

				if(!Mode)
				{
					if(screenPositionObject.x<0)
					{
						screenPositionObject.x = 0;
					}
					
					if(screenPositionObject.x>Screen.width*width)
					{
						screenPositionObject.x = Screen.width*width;
					}
					
					if(screenPositionObject.y<0)
					{
						screenPositionObject.y = RectTransformObject.sizeDelta.y/2;
					}
					
					if(screenPositionObject.y>Screen.height*width)
					{
						screenPositionObject.y = Screen.height*width - RectTransformObject.sizeDelta.y/2;
					}
				}
				else
				{
					if(screenPositionObject.x<0)
					{
						screenPositionObject.x = RectTransformObject.sizeDelta.x/2;
					}
					
					if(screenPositionObject.x>Screen.width*width)
					{
						screenPositionObject.x = Screen.width*width - RectTransformObject.sizeDelta.x/2;
					}
					
					if(screenPositionObject.y<0)
					{
						screenPositionObject.y = 0;
					}
					
					if(screenPositionObject.y>Screen.height*width)
					{
						// Here the top edge subtracts the full height, not half as in the other
						// mode.
						screenPositionObject.y = Screen.height*width - RectTransformObject.sizeDelta.y;
					}
					
				}

				RectTransformObject.anchoredPosition = screenPositionObject;
			}
		}
	
	}
}
