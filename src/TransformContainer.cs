using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A view of one object of a panel: children by path or by name, its active state, its UI
/// components and its button, toggle and input callbacks.
/// </summary>
public class TransformContainer
{
	public readonly Transform transform;

	private readonly Dictionary<string, TransformContainer> mChildMap = new Dictionary<string, TransformContainer>();

	public TransformContainer(Transform transform)
	{
		this.transform = transform;
	}

	/// <summary>
	/// The object at that "a/b/c" path below this one; a bare name is also searched for at any
	/// depth, nearest first.
	/// </summary>
	public TransformContainer this[string path]
	{
		get
		{
			if (mChildMap.TryGetValue(path, out var container) && container.transform != null)
				return container;
			Transform target = FindExisting(transform, path);
			if (target == null && !path.Contains('/'))
				target = FindByName(path);
			container = new TransformContainer(target ?? transform.Find(path));
			mChildMap[path] = container;
			return container;
		}
	}

	public TransformContainer this[Transform target] => new TransformContainer(target);

	/// <summary>
	/// The existing object at that "a/b/c" path below root, or null.
	/// </summary>
	public static Transform FindExisting(Transform root, string path)
	{
		Transform current = root;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform next = null;
			for (int i = 0; i < current.childCount && next == null; i++)
				if (current.GetChild(i).name == name)
					next = current.GetChild(i);
			if (next == null)
				return null;
			current = next;
		}
		return current;
	}

	private Transform FindByName(string name)
	{
		var queue = new Queue<Transform>();
		queue.Enqueue(transform);
		while (queue.Count > 0)
		{
			Transform current = queue.Dequeue();
			for (int i = 0; i < current.childCount; i++)
			{
				Transform child = current.GetChild(i);
				if (child.name == name)
					return child;
				queue.Enqueue(child);
			}
		}
		return null;
	}

	public GameObject gameObject => transform.gameObject;

	public RectTransform rectTransform => transform as RectTransform;

	public bool Active
	{
		get => transform.gameObject.activeSelf;
		set => transform.gameObject.SetActive(value);
	}

	public void SetActive(bool active)
	{
		Active = active;
	}

	/// <summary>
	/// A component that the object lacks is added on first use, as the panel's layout would hold it.
	/// </summary>
	public T GetComponent<T>()
	{
		T component = transform.GetComponent<T>();
		if (component == null && typeof(MonoBehaviour).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
			component = (T)(object)gameObject.AddComponent(typeof(T));
		return component;
	}

	public TextMeshProUGUI TextMeshProUGUI => GetComponent<TextMeshProUGUI>();

	public TMP_InputField TMP_InputField => GetComponent<TMP_InputField>();

	public Button Button => GetComponent<Button>();

	public Toggle Toggle => GetComponent<Toggle>();

	public ToggleGroup ToggleGroup => GetComponent<ToggleGroup>();

	public Slider Slider => GetComponent<Slider>();

	public ScrollRect ScrollRect => GetComponent<ScrollRect>();

	public Image Image => GetComponent<Image>();

	/// <summary>
	/// The object's tooltip, added on first use.
	/// </summary>
	public ToolTip ToolTip => GetComponent<ToolTip>() ?? gameObject.AddComponent<ToolTip>();

	/// <summary>
	/// The button's click runs only this action from now on.
	/// </summary>
	public void SetButtonOnClick(Action onClick)
	{
		Button.onClick.RemoveAllListeners();
		Button.onClick.AddListener(() => onClick());
	}

	public void SetToggleOnValueChanged(Action<bool> onValueChanged)
	{
		Toggle.onValueChanged.RemoveAllListeners();
		Toggle.onValueChanged.AddListener(value => onValueChanged(value));
	}

	public void SetTMPInputFieldOnEndEdit(Action<string> onEndEdit)
	{
		TMP_InputField.onEndEdit.RemoveAllListeners();
		TMP_InputField.onEndEdit.AddListener(value => onEndEdit(value));
	}

	/// <summary>
	/// A tab group: shows the named child and hides its siblings.
	/// </summary>
	public void Switch(string childName)
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(transform.GetChild(i).name == childName);
	}

	/// <summary>
	/// A right click on the object runs only this action from now on.
	/// </summary>
	public void SetOnRightClick(Action<GameObject, UnityEngine.EventSystems.PointerEventData> onRightClick)
	{
		(GetComponent<UIRightClickListener>() ?? gameObject.AddComponent<UIRightClickListener>()).onRightClick = onRightClick;
	}
}
