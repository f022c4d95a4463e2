using UnityEngine;

namespace IXBERO.Core
{
	/// <summary>
	/// The widgets of a state live under root; opening and closing the view shows and hides root.
	/// </summary>
	public class View : MonoBehaviour
	{
		public GameObject root;

		public bool IsOpen { get { return root != null && root.activeSelf; } }

		protected virtual void Awake()
		{
			root = new GameObject("Widgets");
			root.transform.SetParent(transform);
			root.SetActive(false);
			MakeWidgets();
		}

		protected virtual void MakeWidgets()
		{
		}

		public virtual void Open()
		{
			root.SetActive(true);
		}

		public virtual void Close()
		{
			root.SetActive(false);
		}

		protected UILabel AddLabel(string name, string text, GameObject parent = null)
		{
			UILabel label = AddChild(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		protected UISprite AddSprite(string name, string spriteName, GameObject parent = null)
		{
			UISprite sprite = AddChild(name, parent).AddComponent<UISprite>();
			sprite.spriteName = spriteName;
			return sprite;
		}

		/// <summary>
		/// A caption puts a child UILabel "Label" under the button.
		/// </summary>
		protected UIButton AddButton(string name, string caption, GameObject parent = null)
		{
			GameObject child = AddChild(name, parent);
			UIButton button = child.AddComponent<UIButton>();
			if (caption != null)
			{
				AddLabel("Label", caption, child);
			}
			return button;
		}

		private GameObject AddChild(string name, GameObject parent)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent((parent != null ? parent : root).transform);
			return child;
		}
	}
}
