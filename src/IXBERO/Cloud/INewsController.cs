/*
 * News inbox with an unread count, mark-as-read, and a parameterless event raised when the inbox
 * changes.
 */
using System.Collections.Generic;

namespace IXBERO.Cloud
{
	public delegate void NewsInboxChangedEventHandler();
	
	public interface INewsController
	{
		event NewsInboxChangedEventHandler NewsInboxChangedEvent;
		
		IList<INewsMessage> NewsInbox { get; }
		int UnreadNewsMessagesCount { get; }
		void MarkAsRead(INewsMessage message);
	}
}
