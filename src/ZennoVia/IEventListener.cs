/*
 * Callback contract for receiving EVENT_TYPE events with a sender and an optional payload.
 */
using ZennoVia.EnumList;
using UnityEngine;

namespace ZennoVia {
	public interface IEventListener {
		void OnEvent(EVENT_TYPE eventType, Component sender, object param = null);
	}
}
