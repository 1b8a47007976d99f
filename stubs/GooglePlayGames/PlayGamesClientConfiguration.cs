// Stand-in for Google Play Games (Unity plugin): the client configuration and its builder.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {

	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public struct PlayGamesClientConfiguration {
		public InvitationReceivedDelegate InvitationDelegate;

		public class Builder {
			InvitationReceivedDelegate invitationDelegate;

			public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate) {
				this.invitationDelegate = invitationDelegate;
				return this;
			}

			public PlayGamesClientConfiguration Build() {
				PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
				config.InvitationDelegate = invitationDelegate;
				return config;
			}
		}
	}
}
