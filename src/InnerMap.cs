using UnityEngine;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(UnityEngine.UI.Image))] // a mask requires an image to work with, so this component is in charge of that
public class InnerMap : MonoBehaviour {
	private RectTransform _innerMapRect;
	public RectTransform InnerMapRect
	{
		get
		{
			if (!_innerMapRect) // if the circle rect is null
			{
				_innerMapRect = GetComponent<RectTransform>(); // get it
			}
			return _innerMapRect;
		}
	}
	/// <summary>
	/// get the map radius based on the world coordinates the map extends to
	/// </summary>
	/// <returns></returns>
	public float getMapRadius()
	{
		Vector3[] corners = new Vector3[4];
		InnerMapRect.GetLocalCorners(corners); // get the corners of the map located rect transform
		// The radius is the smaller half-extent of the rect, which keeps a circle inside a
		// non-square mask. For example, 200 by 100 gives 50.
		return Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y) ? Mathf.Abs(corners[0].x) : Mathf.Abs(corners[0].y);
	}
}
