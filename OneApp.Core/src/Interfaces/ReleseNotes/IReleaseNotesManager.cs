/*
 * Contract for showing the release notes sheet and deleting its cached state.
 */
namespace OneApp.Core.Interfaces.ReleseNotes;

public interface IReleaseNotesManager
{
  bool IsReleaseNotesShown { get; }

  Task ShowReleaseNotesSheetAsync();

  bool DeleteCacheForReleaseNotesSheet();
}
