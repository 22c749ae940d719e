// Stand-in for the engine's mouse events: OnMouseEnter, OnMouseExit and OnMouseDown go to the
// GUITexture or GUIText whose screen rect holds Input.mousePosition, else to the collider under
// a ray from the camera tagged MainCamera. Leaves out: OnMouseOver, OnMouseDrag, OnMouseUp.
namespace UnityEngine
{
	internal static class Mouse
	{
		static GameObject hover;

		internal static void Step()
		{
			GameObject now = Pick();
			if (hover != null && hover != now) Host.Send(hover, "OnMouseExit", Host.NoArg, SendMessageOptions.DontRequireReceiver, 0);
			if (now != null && now != hover) Host.Send(now, "OnMouseEnter", Host.NoArg, SendMessageOptions.DontRequireReceiver, 0);
			hover = now;
			if (now != null && Input.GetMouseButtonDown(0)) Host.Send(now, "OnMouseDown", Host.NoArg, SendMessageOptions.DontRequireReceiver, 0);
		}

		static GameObject Pick()
		{
			GUIElement top = null;
			foreach (GUIElement e in Host.All<GUIElement>())
				if (e.enabled && e.ScreenRect().Contains(Input.mousePosition) && (top == null || e.transform.position.z >= top.transform.position.z))
					top = e;
			if (top != null) return top.gameObject;
			GameObject camObject = GameObject.FindGameObjectWithTag("MainCamera");
			Camera cam = camObject == null ? null : camObject.GetComponent<Camera>();
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, Physics.DefaultRaycastLayers))
				return hit.collider.gameObject;
			return null;
		}

		internal static void Reset() { hover = null; }
	}
}
