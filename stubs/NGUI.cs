// Stand-in for NGUI: only the widgets and tweens that src/ and example/Host.cs use. Tweens jump
// to their end at once.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UITexture : MonoBehaviour {
	public enum Flip { Nothing, Horizontally }

	public Texture mainTexture;
	public Color color = new Color(1, 1, 1);
	public Flip flip;
}

public class TweenPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;

	public void PlayForward() {
		transform.localPosition = to;
	}

	public void PlayReverse() {
		transform.localPosition = from;
	}
}

public class TweenRotation : MonoBehaviour {
}
