/*
 * Checks that UIEnterExitListener.Get adds at most one listener per GameObject, and that pointer
 * enter and exit pass the GameObject and the event data to the assigned delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UIEnterExitListenerTests
{
	[Fact]
	public void GetAddsOnceAndForwardsPointerEnterAndExit()
	{
		var go = new GameObject("row");
		var listener = UIEnterExitListener.Get(go);
		Assert.Same(listener, UIEnterExitListener.Get(go));
		Assert.Single(go.GetComponentsInChildren<UIEnterExitListener>());

		var log = "";
		listener.onPointerEnter = (obj, data) => log += "enter:" + obj.name + ":" + data.button + ";";
		listener.onPointerExit = (obj, data) => log += "exit:" + obj.name + ";";
		var eventData = new PointerEventData { button = PointerEventData.InputButton.Right };
		listener.OnPointerEnter(eventData);
		listener.OnPointerExit(eventData);
		Assert.Equal("enter:row:Right;exit:row;", log);
	}
}
