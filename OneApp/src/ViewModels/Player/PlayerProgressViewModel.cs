/*
 * Holds the playback position, in seconds, for a track's progress bar, along with its live, tag
 * and seek flags. It turns that position into "MM:SS" and "-MM:SS" timer text and into spoken
 * accessibility phrases. It works out the remaining time from the track metadata's Duration minus
 * the current or a given position. All text paths split seconds into minutes and seconds with
 * GetTime. Changes to IsSliding run the start or end sliding command that the owner assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.ViewModels.Player
{
	using Strings = OneApp.Strings.FeatureResources;
	public class PlayerProgressViewModel : ViewModelBase
	{

		private bool _isSliding;
		private PlayerTrackMetadata _trackViewModel;
		private int _currentProgress;
		private bool _isLive;
		private bool _hasTags;
		private bool _isSeekable;

		public ICommand StartSlidingCommand { get; set; }
		public ICommand EndSlidingCommand { get; set; }
		public RelayCommand<int> OnSeekChangingCommand { get; set; }
		public RelayCommand<int> OnSeekChangedCommand { get; set; }

		/// <summary>
		/// Set returns true only when the value changes. So the start command runs once when
		/// sliding begins, the end command runs once when it stops, and setting the same value
		/// again runs neither. A command that is null, or whose CanExecute is false, is skipped.
		/// </summary>
		public bool IsSliding
		{
			get => _isSliding;
			set
			{
				if (Set(ref _isSliding, value))
				{
					if (value)
					{
						if (StartSlidingCommand?.CanExecute(null) == true)
						{
							StartSlidingCommand.Execute(null);
						}
					}
					else
					{
						if (EndSlidingCommand?.CanExecute(null) == true)
						{
							EndSlidingCommand.Execute(null);
						}
					}
				}
			}
		}

		public PlayerTrackMetadata TrackViewModel
		{
			get => _trackViewModel;
			set => Set(ref _trackViewModel, value);
		}

		public int CurrentProgress
		{
			get => _currentProgress;
			set => Set(ref _currentProgress, value);
		}

		public bool HasTags
		{
			get => _hasTags;
			set => Set(ref _hasTags, value);
		}

		public bool IsLive	
		{
			get => _isLive;
			set => Set(ref _isLive, value);
		}

		public bool IsSeekable
		{
			get => _isSeekable;
			set => Set(ref _isSeekable, value);
		}

		public TagsViewModel TagsViewModel { get; } = new TagsViewModel();

		/// <summary>
		/// Computed on each read from CurrentProgress. For example, 61 seconds gives "1" plus the
		/// singular minute word, ", 1" plus the singular second word, and then the played suffix.
		/// </summary>
		public string CurrentProgressAccessibility
		{
			get
			{
				var time = GetTime(_currentProgress);
				return GetNaturalLanguageTime(time.minutes, time.seconds, Strings.VoiceOverPlayed);
			}
		}

		public string RemainingProgressAccessibility
		{
			get
			{
				// Returns empty when there is no track, or when progress is 0 and the duration is
				// zero or negative. A null Duration fails both duration tests, so it falls through
				// to the calculation.
				if (_trackViewModel == null || (_currentProgress == 0 && (_trackViewModel.Duration == 0 || _trackViewModel.Duration < 0)))
				{
					return string.Empty;
				}

				var remainingTime = _trackViewModel.Duration - _currentProgress;
				// A null Duration makes the difference null, which becomes 0 and is read out as
				// zero seconds remaining.
				var time = GetTime(remainingTime ?? 0);
				return GetNaturalLanguageTime(time.minutes, time.seconds, Strings.VoiceOverRemaining);
			}
		}

		/// <summary>
		/// Gets the value to display in the TimerText
		/// </summary>
		/// <param name="position">Position in seconds - if not specified set in TimerText to CurrentProgress</param>
		/// <returns>MM:SS</returns>
		public string GetProgressText(int? position = null)
		{
			// An explicit position takes priority over CurrentProgress. For example, 125 gives
			// minutes 2 and seconds 5, shown as "02:05".
			var (minutes, seconds) = GetTime(position ?? _currentProgress);
			return $"{GetNumber(minutes)}:{GetNumber(seconds)}";
		}

		/// <summary>
		/// Gets the value to display in the InverseTimerText
		/// </summary>
		/// <param name="position">Position in seconds - if not specified set in InverseTimerText to Remaining progress</param>
		/// <returns>-MM:SS</returns>
		public string GetProgressRemainingText(int? position = null)
		{
			if (_trackViewModel != null)
			{
				var progressRemainingText = "-{0}:{1}";

				int? remainingTime = _trackViewModel.Duration - (position ?? _currentProgress);
				// With no position or a zero position and zero progress, the format gives "---:--"
				// as a placeholder.
				if ((position == 0 || position == null) && _currentProgress == 0)
				{
					return string.Format(progressRemainingText, "--", "--");
				}
				// A null Duration leaves remainingTime null and falls through to an empty string.
				// For example, Duration 200 at position 75 leaves 125, shown as "-02:05".
				if (remainingTime != null)
				{
					var (minutes, seconds) = GetTime(remainingTime ?? 0);
					return string.Format(progressRemainingText, GetNumber(minutes), GetNumber(seconds));
				}
			}
			return string.Empty;
		}


		private (int minutes, int seconds) GetTime(int progress)
		{
			// Floor division by 60 gives whole minutes, and the remainder is the seconds. For
			// example, 59 gives 0 and 59, and 60 gives 1 and 0.
			var minutes = (int)Math.Floor(progress / 60d);
			var seconds = progress - minutes * 60;
			return (minutes, seconds);
		}

		private string GetNumber(int number)
		{
			// Pads to at least two digits, so 5 becomes "05" and 100 stays "100". The sign is
			// dropped, so the caller supplies any minus sign.
			number = Math.Abs(number);
			if (number <= 9)
			{
				return "0" + number.ToString();
			}
			return number.ToString();
		}

		private string GetNaturalLanguageTime(int minutes, int seconds, string suffix)
		{
			var numbersList = new List<string>();

			if (minutes > 0)
			{
				numbersList.Add($"{minutes} " + (minutes == 1 ? Strings.VoiceOverMinute : Strings.VoiceOverMinutes));
			}

			if (seconds > 0)
			{
				numbersList.Add($"{seconds} " + (seconds == 1 ? Strings.VoiceOverSecond : Strings.VoiceOverSeconds));
			}

			// When both parts are zero, "0" with the plural seconds word is used so that the
			// phrase is never just the suffix.
			if (numbersList.Count == 0)
			{
				numbersList.Add("0 " + Strings.VoiceOverSeconds);
			}

			return string.Join(", ", numbersList) + " " + suffix;
		}
	}
}
