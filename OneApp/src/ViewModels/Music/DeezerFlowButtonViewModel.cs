/*
 * Wraps a caller-supplied play command for a Deezer flow button and tracks whether it is playing,
 * raising change notifications. IsIpad is true only when the device type is Tablet.
 */
using System.Windows.Input;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.ViewModels.Music;

public class DeezerFlowButtonViewModel : ControlViewModelBase
{
	private readonly CoreDeviceInformation _deviceInformation;
	private bool _isPlaying;

	public DeezerFlowButtonViewModel(CoreDeviceInformation deviceInformation, ICommand playCommand)
	{
		_deviceInformation = deviceInformation;
		PlayCommand = playCommand;
	}
	
	public bool IsPlaying
	{
		get => _isPlaying;
		set => Set(ref _isPlaying, value);
	}

	public ICommand PlayCommand { get; }
	
	public bool IsIpad => _deviceInformation.DeviceType == AppDeviceType.Tablet;
}
