// Stand-in for Google Play Games (outside code): a plain sign-in service that refuses unless the host accepts (HostSignInAccepted); callbacks run at once.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Host switch: whether the next sign-in is accepted (default false: refused).
        public static bool HostSignInAccepted;
        public static bool DebugLogEnabled;

        internal static readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();
        static PlayGamesPlatform instance;

        internal PlayGamesClientConfiguration configuration;
        readonly LocalUser user = new LocalUser();
        readonly SavedGameClient savedGame;

        PlayGamesPlatform()
        {
            savedGame = new SavedGameClient(this);
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Host: signs out, refuses sign-in again and forgets the cloud saves (unless keepSaves, as for a restart).
        public static void HostReset(bool keepSaves = false)
        {
            if (!keepSaves) saves.Clear();
            instance = null;
            Social.Active = null;
            HostSignInAccepted = false;
            DebugLogEnabled = false;
        }

        public ILocalUser localUser { get { return user; } }

        public ISavedGameClient SavedGame { get { return savedGame; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (DebugLogEnabled) Debug.Log(" [Play Games Plugin] ReportScore: " + score + " to " + board + (user.authenticated ? "" : " refused: not signed in"));
            callback(user.authenticated);
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = HostSignInAccepted;
                if (DebugLogEnabled) Debug.Log(" [Play Games Plugin] Authenticate: " + (authenticated ? "signed in" : "sign-in refused"));
                callback(authenticated);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork }

    public struct PlayGamesClientConfiguration
    {
        internal bool savedGamesEnabled;

        public class Builder
        {
            bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { savedGamesEnabled = savedGames };
            }
        }
    }
}
