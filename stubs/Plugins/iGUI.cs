// Stand-in for the iGUI asset (the game's GUI), not its code: elements with click callbacks,
// containers, images and labels. Nothing is drawn; the host's click reaches an element's callback.
using UnityEngine;

namespace iGUI
{
	public delegate void iGUIEventCallback(iGUIElement caller);

	public class iGUIElement : MonoBehaviour
	{
		public iGUIEventCallback clickCallback;

		/// <summary>Host side: a tap on the element, which reaches its callback only while the
		/// element and every container above it are enabled.</summary>
		public void click()
		{
			for (Transform t = transform; t; t = t.parent)
				if (t.GetComponent(typeof(iGUIElement)) is iGUIElement e && !e.enabled)
					return;
			if (clickCallback != null)
				clickCallback(this);
		}
	}

	public class iGUIContainer : iGUIElement
	{
		public float opacity = 1;
		public void fadeTo(float opacity, float duration) => this.opacity = opacity;
	}

	public class iGUIImage : iGUIElement
	{
		public Texture2D image;
	}

	public class iGUILabel : iGUIElement
	{
		public GUIContent label = new GUIContent();
	}
}
