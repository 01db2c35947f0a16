/*
 * A static event bus keyed by event name, where each key holds one multicast delegate of
 * parameterless handlers.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
	private static Dictionary<string, Action> m_eventTable = new Dictionary<string, Action> ();

	public static void AddListener(string eventType, Action handler)
	{
		Action current;
		m_eventTable.TryGetValue (eventType, out current);
		// For a new key TryGetValue leaves current null, and null plus handler gives just the
		// handler.
		m_eventTable[eventType] = current + handler;
	}

	public static void RemoveListener(string eventType, Action handler)
	{
		Action current;
		if (!m_eventTable.TryGetValue (eventType, out current))
			return;

		current -= handler;
		// The key is dropped once its last handler is removed, so Broadcast then finds nothing to
		// call.
		if (current == null) m_eventTable.Remove (eventType);
		else m_eventTable[eventType] = current;
	}

	public static void Broadcast(string eventType)
	{
		Action handler;
		if (m_eventTable.TryGetValue (eventType, out handler))
			handler ();
	}
}
