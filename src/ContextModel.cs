using System.Collections.Generic;

/// <summary>
/// Hands out pooled contexts.
/// </summary>
public class ContextModel : SingletonMonoBehaviour<ContextModel>
{
	private readonly Stack<Context> mPool = new Stack<Context>();

	public Context GetContext()
	{
		return mPool.Count > 0 ? mPool.Pop() : new Context();
	}

	/// <summary>
	/// A context holding the same arguments as src. With clearReturned false, Returned is copied too.
	/// </summary>
	public Context GetContext(Context src, bool clearReturned)
	{
		var context = GetContext();
		if (src != null)
		{
			context.CopyFrom(src);
			if (!clearReturned)
				context.Returned = src.Returned;
		}
		return context;
	}

	public void Recycle(Context context)
	{
		if (context == null)
			return;
		context.Clear();
		mPool.Push(context);
	}
}
