/*
 * Pulses the attached light's intensity in a cosine wave, one cycle per duration seconds.
 */
using System;
using UnityEngine;

[Serializable]
public partial class PulseLight : MonoBehaviour
{
	public float duration;

	public PulseLight()
	{
		duration = 1f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float phase = Time.time / duration * 2 * Mathf.PI;
		// The intensity ranges from 0 to 22 and peaks at 22 when the phase is zero.
		float val = Mathf.Cos(phase) * 11 + 11;
		this.GetComponent<Light>().intensity = val;
	}
}
