// Stand-in for the Play Games sign-in service (not its code): Activate makes it Social.Active, and
// authenticating signs in this machine's user at once.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly LocalUser m_User = new LocalUser();

        public ILocalUser localUser { get { return m_User; } }

        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public void SignOut() { m_User.authenticated = false; }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get; private set; } = string.Empty;
            public string id { get; private set; } = string.Empty;

            public void Authenticate(Action<bool> callback)
            {
                userName = Environment.UserName;
                id = "local:" + userName;
                authenticated = true;
                callback(true);
            }
        }
    }
}
