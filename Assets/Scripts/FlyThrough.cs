/*
 * Mouse-look and axis-driven movement for a free-flying object, rebuilt each frame from
 * accumulated yaw and pitch.
 */
using System;
using UnityEngine;

[Serializable]
public partial class FlyThrough : MonoBehaviour
{
	public float lookSpeed;
	public float moveSpeed;
	private float rotationX;
	private float rotationY;

	public FlyThrough()
	{
		lookSpeed = 15f;
		moveSpeed = 15f;
	}

	public virtual void Update()
	{
		rotationX += Input.GetAxis("Mouse X") * lookSpeed;
		rotationY += Input.GetAxis("Mouse Y") * lookSpeed;
		// Clamping pitch to plus or minus 90 degrees keeps the view from flipping over the top.
		rotationY = Mathf.Clamp(rotationY, -90, 90);
		this.transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
		// Applying pitch after yaw tilts the view around the already-turned sideways axis.
		this.transform.localRotation = this.transform.localRotation * Quaternion.AngleAxis(rotationY, Vector3.left);
		this.transform.position += this.transform.forward * moveSpeed * Input.GetAxis("Vertical");
		this.transform.position += this.transform.right * moveSpeed * Input.GetAxis("Horizontal");
	}
}
