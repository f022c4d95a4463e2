/*
 * Friend-list controller: mutating and refreshing calls return coroutine tasks whose Error is a
 * nullable FriendErrors, while list state is read through enumerable properties and new invites or
 * friends arrive through events.
 */
using System;
using System.Collections.Generic;
using IXBERO.Scheduling;

namespace IXBERO.Cloud
{public interface IFriendsController
	{
		void StartUpdateLoop(Func<IDictionary<string, object>> getJsonInfo);
		ICoroutineTask<FriendErrors?> UpdateInfo(IDictionary<string, object> jsonInfo);
		/// <summary>
		/// Both events deliver lists, so one notification can report several invites or friends at
		/// once.
		/// </summary>
		event Action<IList<IFriend>> NewInviteEvent;
		event Action<IList<IFriend>> NewFriendEvent;

		ICoroutineTask<FriendErrors?> Invite(string friendName);
		/// <summary>
		/// Known-friend marking takes a plain name string, unlike Accept and Block, which take an
		/// IFriend.
		/// </summary>
		void MarkFriendKnown(string friend);
		void UnmarkFriendKnown(string friend);
		ICoroutineTask<FriendErrors?> Accept(IFriend friend);
		ICoroutineTask<FriendErrors?> Block(IFriend friend);
		ICoroutineTask<FriendErrors?> Unblock(string friendName);
		ICoroutineTask<FriendErrors?> RemoveInvite(IFriend friend);
		ICoroutineTask<FriendErrors?> RemoveAllInvites();
		ICoroutineTask<FriendErrors?> RefreshLists();

		
		IEnumerable<string> BlockedPlayernames { get; }
		IEnumerable<IFriend> Invites { get; }
		IEnumerable<string> KnownFriends { get; }
		IEnumerable<IFriend> Friends { get; }
		IEnumerable<string> Invited { get; }
		
	}}
