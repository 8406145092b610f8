// Stand-ins for NGUI's UIWidgetContainer, UIProgressBar and UISlider: a value 0..1 whose change (and start) runs onChange; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField] protected float mValue = 1f;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Math.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}

	// As NGUI, onChange also runs once when the slider starts.
	protected void Start()
	{
		EventDelegate.Execute(onChange);
	}
}

public class UISlider : UIProgressBar
{
}
