/*
 * Per-product API surface: a JabberIdChanged event, play-queue control, content insertion, and
 * UpdateProductData, which takes a DratedexDeviceInfo.
 */
using System;
using OneApp.Dratedex.Managers.Playqueue;
using OneApp.Core.Events;

namespace OneApp.Dratedex;

public interface IBnrProductApi {
	event EventHandler<ProductEventArgs> JabberIdChanged;

	IPlayQueueControl PlayQueueControl { get; }
	IContentInsertionManager ContentInsertion { get; }

	void UpdateProductData(Models.Products.DratedexDeviceInfo deviceInfo);
}
