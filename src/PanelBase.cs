using UnityEngine;

/// <summary>
/// A screen that UIManager opens by PanelEnum: Init once when made, Show on each open, Refresh when
/// opened again while open, Hide on close. The confirm and cancel keys reach the top panel.
/// </summary>
public abstract class PanelBase : MonoBehaviour
{
	public TransformContainer mContainer;

	public bool isOpen;

	/// <summary>
	/// The PanelEnum value this panel was made for.
	/// </summary>
	public int PanelID;

	public int RuntimeLayer;

	public virtual void Init(params object[] args)
	{
	}

	public virtual void Show(params object[] args)
	{
	}

	public virtual void Refresh(params object[] args)
	{
	}

	public virtual void Hide()
	{
	}

	public virtual void UnInit()
	{
	}

	public virtual void OnConfirm()
	{
	}

	public virtual void OnCancel()
	{
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
	}

	private void OnDestroy()
	{
		if (isOpen)
			Hide();
		UnInit();
	}
}
