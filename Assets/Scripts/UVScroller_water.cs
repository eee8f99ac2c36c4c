/*
 * Scrolls three texture layers of the renderer's material over time, each along its own diagonal.
 */
using System;
using UnityEngine;

[Serializable]
public partial class UVScroller_water : MonoBehaviour
{
	public float scrollSpeed;

	public UVScroller_water()
	{
		scrollSpeed = 0.1f;
	}

	public virtual void Update()
	{
		var time = Time.time * scrollSpeed;
		var material = this.GetComponent<Renderer>().material;
		material.SetTextureOffset("_MainTex", new Vector2(time * 0.5f, time * 1));
		// The main and height maps scroll identically, while the foam below moves half as fast
		// along x.
		material.SetTextureOffset("_HeightTex", new Vector2(time / 2, time));
		material.SetTextureOffset("_FoamTex", new Vector2(time / 4, time * 1));
	}
}
