/*
 * A type-keyed publish and subscribe channel: each message type T gets its own generic class with
 * a static mainBus, so handlers for one type never receive another. The static MessageBus class
 * lets callers write Subscribe<T> and forwards to that type's bus. Publish runs the handlers
 * synchronously.
 */
using System;
using UnityEngine;

namespace Bubble.Messaging
{
	public class MessageBus<T> where T : Message
	{
		public static MessageBus<T> mainBus = new MessageBus<T>();

		public event OnMessageReceived<T> MessageEvent;

		public void SubscribeMessage(OnMessageReceived<T> messageHandler)
		{
			MessageEvent += messageHandler;
		}

		/// <summary>
		/// Removal needs the same delegate, as components here do in OnDisable; otherwise the
		/// static bus keeps calling them.
		/// </summary>
		public void UnsubscribeMessage(OnMessageReceived<T> messageHandler)
		{
			MessageEvent -= messageHandler;
		}

		public void PublishMessage(T message)
		{
			// With no subscribers the event is null, so publishing does nothing.
			if (MessageEvent != null)
			{
				MessageEvent(message);
			}
		}

		public static void Subscribe(OnMessageReceived<T> messageHandler)
		{
			mainBus.SubscribeMessage(messageHandler);
		}

		public static void Unsubscribe(OnMessageReceived<T> messageHandler)
		{
			mainBus.UnsubscribeMessage(messageHandler);
		}

		public static void Publish(T message)
		{
			mainBus.PublishMessage(message);
		}
	}

	public static class MessageBus
	{
		public static void Subscribe<T>(OnMessageReceived<T> messageHandler) where T : Message
		{
			MessageBus<T>.Subscribe(messageHandler);
		}

		public static void Unsubscribe<T>(OnMessageReceived<T> messageHandler) where T : Message
		{
			MessageBus<T>.Unsubscribe(messageHandler);
		}

		public static void Publish<T>(T message) where T : Message
		{
			MessageBus<T>.Publish(message);
		}
	}
}
