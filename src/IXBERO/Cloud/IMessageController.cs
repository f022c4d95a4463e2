/*
 * Message inbox operations returning coroutine tasks with a nullable MessageErrors, plus a result
 * where a message or message list is fetched.
 */
using System.Collections.Generic;
using IXBERO.Scheduling;

namespace IXBERO.Cloud
{public interface IMessageController
	{
		ICoroutineTask<List<IReceivedMessage>, MessageErrors?> Inbox(string messageType);
		ICoroutineTask<List<IReceivedMessage>, MessageErrors?> Inbox();
		ICoroutineTask<MessageErrors?> MarkAsRead(IReceivedMessage message);
		/// <summary>
		/// Takes the replacement data separately from the message it updates.
		/// </summary>
		ICoroutineTask<MessageErrors?> UpdateMessage(IReceivedMessage message, IDictionary<string, object> UpdatedData);
		ICoroutineTask<IReceivedMessage, MessageErrors?> GetMessage(IReceivedMessage message);
		ICoroutineTask<MessageErrors?> SendMessage(Message message);

	}}
