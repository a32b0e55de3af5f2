// Stand-in for Google Play Games saved games (outside code): cloud saves kept in memory while signed in; callbacks run at once.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Unlike the plugin's status enum, this one has no TimeoutError (-1), because no call here
    /// waits on a network.
    /// </summary>
    public enum SavedGameRequestStatus { Success = 1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    /// <summary>
    /// The plugin also offers strategies such as UseLongestPlaytime and UseManual; this stub has
    /// only this one.
    /// </summary>
    public enum ConflictResolutionStrategy { UseMostRecentlySaved }

    public interface ISavedGameMetadata { }

    // Nothing reads a save's description here, so the update carries none.
    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public Builder WithUpdatedDescription(string description)
            {
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    class Metadata : ISavedGameMetadata
    {
        public string filename;
        public bool isOpen;
    }

    class SavedGameClient : ISavedGameClient
    {
        readonly PlayGamesPlatform platform;

        public SavedGameClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        Dictionary<string, byte[]> Saves { get { return PlayGamesPlatform.saves; } }

        SavedGameRequestStatus Check(ISavedGameMetadata metadata)
        {
            if (!platform.localUser.authenticated) return SavedGameRequestStatus.AuthenticationError;
            if (!platform.configuration.savedGamesEnabled) return SavedGameRequestStatus.InternalError;
            Metadata m = metadata as Metadata;
            if (m != null && !m.isOpen) return SavedGameRequestStatus.BadInputError;
            return SavedGameRequestStatus.Success;
        }

        /// <summary>
        /// DataSource and the strategy are ignored here, while the plugin uses them to choose cache
        /// or network and to settle a conflict; this single in-memory copy never conflicts.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Check(null);
            if (status != SavedGameRequestStatus.Success) { callback(status, null); return; }
            if (!Saves.ContainsKey(filename)) Saves[filename] = new byte[0];
            callback(status, new Metadata { filename = filename, isOpen = true });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            SavedGameRequestStatus status = metadata == null ? SavedGameRequestStatus.BadInputError : Check(metadata);
            if (status != SavedGameRequestStatus.Success) { completedCallback(status, null); return; }
            completedCallback(status, (byte[])Saves[((Metadata)metadata).filename].Clone());
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = metadata == null || updatedBinaryData == null ? SavedGameRequestStatus.BadInputError : Check(metadata);
            if (status != SavedGameRequestStatus.Success) { callback(status, null); return; }
            Metadata m = (Metadata)metadata;
            m.isOpen = false;
            Saves[m.filename] = (byte[])updatedBinaryData.Clone();
            callback(status, new Metadata { filename = m.filename });
        }
    }
}
