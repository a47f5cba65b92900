/*
 * Holds the five per-category results of one search query and judges them together. IsSuccess
 * requires every result to be set and successful. RaiseExceptionIfFailed turns a failure into a
 * DeezerException that carries the first error found.
 */
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using System.Collections.Generic;

namespace OneApp.Sources.Deezer.Models;

public class DeezerBatchSearchResult
{
    public DeezerBatchSearchResult(string query)
    {
        QueryTerm = query;
    }

    public string QueryTerm { get; }

    /// <summary>
    /// The setters are internal, so only this assembly fills in the results.
    /// </summary>
    public DeezerResult<ICollection<DeezerTrack>> Tracks { get; internal set; }

    public DeezerResult<ICollection<DeezerArtist>> Artists { get; internal set; }

    public DeezerResult<ICollection<DeezerAlbum>> Albums { get; internal set; }

    public DeezerResult<ICollection<DeezerPlaylist>> Playlists { get; internal set; }

    public DeezerResult<ICollection<DeezerRadio>> DeezerRadioStations { get; internal set; }

    public bool IsSuccess
    {
        get
        {
            return Tracks?.IsSuccess == true &&
                   Albums?.IsSuccess == true &&
                   Artists?.IsSuccess == true &&
                   Playlists?.IsSuccess == true &&
                   DeezerRadioStations?.IsSuccess == true;
        }
    }

    public void RaiseExceptionIfFailed()
    {
        if (!IsSuccess)
        {
            throw new DeezerException(GetFirstErrorMessage());
        }
    }

    public string GetFirstErrorMessage()
    {
        // Checks run in the order artists, albums, tracks, playlists, radio, which differs from
        // the order in IsSuccess; a null result is skipped.
        if (Artists is { IsSuccess: false })
        {
            return Artists.ErrorMessage;
        }

        if (Albums is { IsSuccess: false })
        {
            return Albums.ErrorMessage;
        }

        if (Tracks is { IsSuccess: false })
        {
            return Tracks.ErrorMessage;
        }

        if (Playlists is { IsSuccess: false })
        {
            return Playlists.ErrorMessage;
        }

        if (DeezerRadioStations is { IsSuccess: false })
        {
            return DeezerRadioStations.ErrorMessage;
        }

        // Reached when no set result failed, for example when the failure comes only from a null
        // result, so the thrown exception then has an empty message.
        return string.Empty;
    }
}
