/*
 * Hides the assigned CameraFake object a tenth of a second after the scene starts, using a
 * coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class Manager : MonoBehaviour
{
	public GameObject CameraFake;

	public virtual void Start()
	{
		StartCoroutine(CameraOFF());
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator CameraOFF()
	{
		yield return new WaitForSeconds(0.1f);
		CameraFake.active = false;
	}
}
