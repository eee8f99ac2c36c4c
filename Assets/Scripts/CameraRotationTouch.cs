/*
 * Rotates the object about its vertical axis as the first touch drags sideways.
 */
using System;
using UnityEngine;

[Serializable]
public partial class CameraRotationTouch : MonoBehaviour
{
	private float xAngle;
	private float xAngTemp;
	private Vector2 firstpoint;
	private Vector2 secondpoint;

	public virtual void Start()
	{
		xAngle = 0;
		this.transform.rotation = Quaternion.Euler(0, xAngle, 0);
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			// Moves count only on the right half of the screen, but a touch beginning anywhere
			// still resets the start point.
			if (!(touch.position.x <= Screen.width/2) || touch.phase == TouchPhase.Began)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					firstpoint = Input.GetTouch(0).position;
					xAngTemp = xAngle;
				}

				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					secondpoint = Input.GetTouch(0).position;
					// The angle is measured from the touch's start, so a 500-pixel drag on a
					// 1000-pixel-wide screen adds 90 degrees.
					xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180f / Screen.width;
					this.transform.rotation = Quaternion.Euler(0, xAngle, 0);
				}
			}
		}
	}
}
