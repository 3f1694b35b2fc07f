namespace Ixdalor.UnitySDK.Sample
{

	public class Config
	{

		// Choice your region
		//   MobageConstant.Region.Jp : Japan
		//   MobageConstant.Region.Us : United States 
		public const int region = 1; // Check your region



		// Choice the test server or live server
		// MobageConstant.ServerMode.Test    : Use the test server.
		// MobageConstant.ServerMode.Sandbox : Use your sandbox server.
		public const int serverMode = 0;



		// Please replace this id with your own app's id.
		public const string appId = "place your appId here";



		// where to get for consumerKey and consumerSecret

		// In your game server console.developer.mobage.com, OAuth 1.0a should be added to get consumerKey and consumerSecret.
		// Select Games, Settings page -> IdentityForAuthorize -> Add Identity
		// Select OAuth 1.0a and input any name
		// The OAuth console displayed will contain the secret.

		// The consumer key and secret here enables request for temporary credential and OAuth tokens.
		// Use console.developer.mobage.com for the key, at Games -> Settings -> Identity column
		public const string consumerKey = "place your consumer key here";
		/// <summary>
		/// A secret: it ships with the app if it is kept in client code.
		/// </summary>
		public const string consumerSecret = "place your consumer secret here";


		// URL of your game server
		public const string GAMESERVER_HOST = "localhost";
	}
}
