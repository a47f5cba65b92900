/*
 * Central loading state: callers set a page loading state or fire a message block, each optionally
 * tagged with a call identifier, and listeners receive an event for each. Loading can also run
 * inside a PageLoadingScope or be postponed asynchronously.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using System.Threading.Tasks;
using System;

namespace OneApp.Core.Interfaces.Loading;

public interface IAppLoader
{
    event EventHandler<PageLoadingState> LoadingStateChanged;
    event EventHandler<MessageBlock> LoadingMessageBlockChanged;
    bool IsLoading { get; }

    void SetLoadingState(PageLoadingState pageLoadingState, string callIdentifier = "");
    void FireLoadingMessageBlock(MessageBlock message, string callIdentifier = "");
    void UpdateText(string title, string body);
    PageLoadingScope CreateLoadingScope();
    Task PostponeLoadingScopeAsync();
}
