/*
 * Remembers the last user id it was given, so a caller can tell whether the music page belongs to
 * a different user. Two nulls compare equal, so the first call with null returns false.
 */
namespace OneApp.Helpers.Media
{
    public class MusicPageContentRefreshDeterminator
    {
        public bool HasChangedUser(string? currentUserId)
        {
            bool hasChangedUser = _latestUserId != currentUserId;
            _latestUserId = currentUserId;
            return hasChangedUser;
        }

        private string? _latestUserId;
    }
}
