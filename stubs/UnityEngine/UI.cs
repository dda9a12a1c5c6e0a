// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): plain components, no drawing.
namespace UnityEngine.UI
{
	/// <summary>
	/// Derives straight from Behaviour here; Unity's Graphic derives from UIBehaviour, a
	/// MonoBehaviour.
	/// </summary>
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class CanvasScaler : Behaviour
	{
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

		public ScreenMatchMode screenMatchMode;
		public float matchWidthOrHeight;
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
