// Stand-in for Unity's UI module (UnityEngine.UI): the state of texts, images and buttons,
// the alpha fade, and the vertex stream a mesh effect works on. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		float fadeFrom, fadeTo, fadeStart, fadeTime = -1f;

		/// <summary>Fades the alpha to the given value over the given seconds.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			fadeFrom = color.a;
			fadeTo = alpha;
			fadeStart = Time.time;
			fadeTime = duration;
			if (duration <= 0f) Fade();
		}

		void Update() => Fade();

		void Fade()
		{
			if (fadeTime < 0f) return;
			float k = fadeTime <= 0f ? 1f : System.Math.Min(1f, (Time.time - fadeStart) / fadeTime);
			color.a = fadeFrom + (fadeTo - fadeFrom) * k;
			if (k >= 1f) fadeTime = -1f;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		[SerializeField] float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
	}

	public class Button : MonoBehaviour { }

	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		readonly List<int> indices = new List<int>();

		public int currentVertCount => vertices.Count;
		public void AddVert(UIVertex v) => vertices.Add(v);
		public void AddTriangle(int a, int b, int c) => indices.AddRange(new[] { a, b, c });
		public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
		public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;

		/// <summary>The triangle list: one vertex per triangle corner.</summary>
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (var i in indices) stream.Add(vertices[i]);
		}
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public bool IsActive() => isActiveAndEnabled;
		public abstract void ModifyMesh(VertexHelper helper);
	}
}
