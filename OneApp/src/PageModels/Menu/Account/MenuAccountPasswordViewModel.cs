/*
 * Collects the current, new and confirming passwords, keeps the save command's enabled state in
 * step with the input, and submits the change through the repository. Value-change handlers are
 * attached on load and detached on unload, and each one asks the save command to re-run CanSave.
 * Saving awaits the repository result, clears the three fields only on success, and reports each
 * outcome through a notification.
 */
#nullable disable
using System;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Messaging;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Menu.Account
{
	public class MenuAccountPasswordViewModel : ContentArchetypeViewModel
	{
		private readonly Lazy<IRepository> _repository;
		private readonly Lazy<INotificationManager> _notificationManager;

		private FormPasswordViewModel _currentPassword;
		private FormPasswordViewModel _newPassword;
		private FormPasswordViewModel _newPasswordConfirm;

		public MenuAccountPasswordViewModel(Lazy<IRepository> repository, Lazy<INotificationManager> notificationManager)
		{
			PageTitle = FeatureResources.AccountSettingsPasswordChangeButton;

			_repository = repository;
			_notificationManager = notificationManager;

			// The current and new fields share the length validator. The confirm field is checked
			// against the new password and shows a fixed mismatch message.
			_currentPassword = new FormPasswordViewModel(new EntryInputViewModel { IsPassword = true, Validator = IsPasswordValidAsync })
			{
				Title = FeatureResources.AccountSettingsPasswordCurrent
			};

			_newPassword = new FormPasswordViewModel(new EntryInputViewModel { Validator = IsPasswordValidAsync, IsPassword = true })
			{
				Title = FeatureResources.AccountSettingsPasswordNew
			};

			_newPasswordConfirm = new FormPasswordViewModel(new EntryInputViewModel { Validator = IsConfirmPasswordValidAsync, IsPassword = true })
			{
				Title = FeatureResources.AccountSettingsPasswordConfirm,
				ErrorText = FeatureResources.AccountSettingsPasswordChangeDontMatch
			};

			SaveCommand = new GuardedRelayCommand(SaveChangesAsync, CanSave);
		}

		public override bool UseBigTitle => true;

		public GuardedRelayCommand SaveCommand { get; }

		public string ButtonText => FeatureResources.GeneralSave;

		public FormPasswordViewModel CurrentPassword
		{
			get => _currentPassword;
			set => Set(ref _currentPassword, value, nameof(CurrentPassword));
		}

		public FormPasswordViewModel NewPassword
		{
			get => _newPassword;
			set => Set(ref _newPassword, value, nameof(NewPassword));
		}

		public FormPasswordViewModel NewPasswordConfirm
		{
			get => _newPasswordConfirm;
			set => Set(ref _newPasswordConfirm, value, nameof(NewPasswordConfirm));
		}

		private IRepository Repository => _repository.Value;
		private INotificationManager NotificationManager => _notificationManager.Value;

		protected override Task OnDerivedLoadAsync()
		{
			// Only the new-password field has its own handler, because it also refreshes that
			// field's length error. Each += here has a matching -= in OnDerivedUnloadAsync.
			CurrentPassword.ActionViewModel.ValueChanged += OnValueChanged;
			NewPassword.ActionViewModel.ValueChanged += OnNewPasswordChanged;
			NewPasswordConfirm.ActionViewModel.ValueChanged += OnValueChanged;
			return base.OnDerivedLoadAsync();
		}

		protected override Task OnDerivedUnloadAsync()
		{
			CurrentPassword.ActionViewModel.ValueChanged -= OnValueChanged;
			NewPassword.ActionViewModel.ValueChanged -= OnNewPasswordChanged;
			NewPasswordConfirm.ActionViewModel.ValueChanged -= OnValueChanged;
			return base.OnDerivedUnloadAsync();
		}

		private void OnValueChanged(object sender, InputEventArgs e)
		{
			SaveCommand.RaiseCanExecuteChanged();
		}

		private void OnNewPasswordChanged(object sender, InputEventArgs e)
		{
			// The error text is recomputed only for non-empty input, so an emptied field keeps the
			// last error it showed.
			if (!string.IsNullOrEmpty(_newPassword.Value))
			{
				NewPassword.ErrorText = Validator.ValidatePasswordLength(NewPassword.Value);
			}

			SaveCommand.RaiseCanExecuteChanged();
		}

		private Task<bool> IsPasswordValidAsync(string value)
		{
			// A value counts as valid when the length check returns null or an empty message.
			return Task.FromResult(string.IsNullOrEmpty(Validator.ValidatePasswordLength(value)));
		}

		private Task<bool> IsConfirmPasswordValidAsync(string value)
		{
			// The passed value is ignored and both fields are read instead. The result is false
			// while either is null, and otherwise requires an exact, case-sensitive match.
			var password = NewPassword?.Value;
			var confirmPassword = NewPasswordConfirm?.Value;

			if (password != null && confirmPassword != null)
			{
				var currentValueIsConfirmCorrrect = password.Equals(confirmPassword);
				return Task.FromResult(currentValueIsConfirmCorrrect);
			}

			return Task.FromResult(false);
		}

		/// <summary>
		/// This is the command's action and is not awaited, so its outcomes surface only through
		/// notifications.
		/// </summary>
		private async void SaveChangesAsync()
		{
			string oldPassword = CurrentPassword?.Value;
			string newPassword = NewPassword?.Value;

			// When either value is null, nothing is sent and no notification appears.
			if (oldPassword != null && newPassword != null)
			{
				var result = await Repository.ChangeAccountPasswordAsync(oldPassword, newPassword);

				if (result == ChangePasswordResponse.Success)
				{
					// Fields are reset only after a successful change. On failure, the typed
					// values stay so they can be corrected.
					CurrentPassword.Value = string.Empty;
					NewPassword.Value = string.Empty;
					NewPasswordConfirm.Value = string.Empty;

					NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsPasswordChangeSuccess, NotificationType.Success));
				}
				else if (result == ChangePasswordResponse.WrongCurrentPassword)
				{
					NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsPasswordChangeWrongCurrent, NotificationType.Failure));
				}
				else
				{
					NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsPasswordChangeFailed, NotificationType.Failure));
				}
			}
		}

		private bool CanSave()
		{
			var currentPassword = !string.IsNullOrEmpty(CurrentPassword.Value);
			var newPassword = !string.IsNullOrEmpty(NewPassword.Value);
			var newPasswordConfirm = !string.IsNullOrEmpty(NewPasswordConfirm.Value);
			// Unlike IsPasswordValidAsync, this requires the length check to return exactly null.
			// For example, new "Abc…" and confirm "abc…" disable saving even when both pass the
			// length check.
			var goodPasswordConstraint = currentPassword && newPassword && newPasswordConfirm && Validator.ValidatePasswordLength(NewPassword.Value) == null;

			return currentPassword && newPassword && newPasswordConfirm && goodPasswordConstraint && string.Equals(NewPassword.Value, NewPasswordConfirm.Value);
		}
	}
}
