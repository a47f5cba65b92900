/*
 * Lets the user pick images, preview them and upload them. Each pick reads every chosen file fully
 * into memory for a preview image source and keeps the FileResult. Upload reopens every kept file,
 * hands all the streams to the uploader in one call and then shows a success or failure
 * notification. A loading overlay covers the upload, and the streams are disposed afterwards
 * whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings;

public class UploadFilePageModel : ContentArchetypeViewModel
{
	private readonly IStreamUploader _streamUploader;
	private readonly INotificationManager _notificationManager;
	private ObservableCollection<ImageSource> _mediaCollection = new ObservableCollection<ImageSource>();
	/// <summary>
	/// The new modifier hides the base logger with a static logger for this type.
	/// </summary>
	private static readonly new ILogger _logger = LoggerFactory.CreateLogger("UploadFilePageModel");
	private List<FileResult> _fileCollection = new List<FileResult>();

	public UploadFilePageModel(INotificationManager notificationManager, IStreamUploader streamUploader)
	{
		_notificationManager = notificationManager;
		_streamUploader = streamUploader;
		FooterViewModel.IsStatic = true;
		FooterViewModel.UsePrimaryButton(FeatureResources.ProductHealthCenterUploadFilesUploadButton, new RelayCommand(UploadImagesAsync), false);
		FooterViewModel.UseSecondaryButton(FeatureResources.ProductHealthCenterUploadFilesPickImagesButton, new RelayCommand(PickImagesAsync));
	}

	public ObservableCollection<ImageSource> MediaCollection
	{
		get
		{
			return _mediaCollection;
		}
		set
		{
			Set(ref _mediaCollection, value, "MediaCollection");
		}
	}

	private async void PickImagesAsync()
	{
		try
		{
			IEnumerable<FileResult> mediaResults = await Microsoft.Maui.Storage.FilePicker.PickMultipleAsync(new PickOptions
			{
				FileTypes = FilePickerFileType.Images
			});
			// The enabled state reflects only the latest pick, so an empty pick disables upload
			// even though files from earlier picks stay in both collections.
			FooterViewModel.Primary.IsEnabled = mediaResults.Any();
			if (mediaResults == null || !mediaResults.Any())
			{
				return;
			}
			foreach (FileResult mediaResult in mediaResults)
			{
				using Stream stream = await mediaResult.OpenReadAsync();
				// The bytes are copied out so the image source factory can build a fresh stream on
				// every call, after the file stream has been disposed at the end of the iteration.
				MemoryStream memori = new MemoryStream();
				await stream.CopyToAsync(memori);
				byte[] imageData = memori.ToArray();
				_mediaCollection.Add(ImageSource.FromStream(() => new MemoryStream(imageData)));
				_fileCollection.Add(mediaResult);
			}
			// One notification is raised after the whole batch is added.
			RaisePropertyChanged("MediaCollection");
		}
		catch (Exception ex)
		{
			_logger.Error(ex, ex.Message);
		}
	}

	private async void UploadImagesAsync()
	{
		OverlayView.Instance.OverlayViewModel.IsLoading = true;
		List<Stream> streams = new List<Stream>();
		try
		{
			// If opening a file throws partway through, the streams already opened are still
			// disposed in finally, and the failure notification is shown.
			foreach (FileResult item in _fileCollection)
			{
				streams.Add(await item.OpenReadAsync());
			}
			await _streamUploader.UploadStreamsAsync(streams);
			_notificationManager.ShowNotification(new NotificationMessage(FeatureResources.UploadImage, NotificationType.Success));
		}
		catch (Exception ex)
		{
			_logger.Warn(ex, $"Caught exception while attempting to upload images. Message: {ex.Message}");
			_notificationManager.ShowNotification(new NotificationMessage(FeatureResources.UploadImageFailed, NotificationType.Error));
		}
		finally
		{
			foreach (Stream stream in streams)
			{
				stream.Dispose();
			}
			OverlayView.Instance.OverlayViewModel.IsLoading = false;
		}
	}
}
