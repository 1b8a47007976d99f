// Stand-in for Google Play Games (Unity plugin): the client configuration and its builder.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {

	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public struct PlayGamesClientConfiguration {

		public class Builder {

			public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate) {
				return this;
			}

			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
