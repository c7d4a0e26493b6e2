/*
 * Carries a new sender type, sender ID and password to event handlers. The values are set once in
 * the constructor and can only be read afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using Belvovan.UK.GovTalk.Definitions.Hmrc;
using Belvovan.Windows;

namespace Belvovan.UK.GovTalk.UI {
	public class CredentialsChangedEventArgs : EventArgs {
		public SenderType SenderType { get; private set; }

		public string SenderId { get; private set; }

		public string Password { get; private set; }

		public CredentialsChangedEventArgs(SenderType senderType, string senderId, string password) {
			SenderType = senderType;
			SenderId = senderId;
			Password = password;
		}
	}
}
