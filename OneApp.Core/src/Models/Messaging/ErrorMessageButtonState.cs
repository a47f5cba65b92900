/*
 * Fluent holder of titles and actions for two buttons. Create starts with empty titles and no-op
 * actions. Each Setup method overwrites one button's title and action and returns the same
 * instance, so calls can be chained after Create.
 */
namespace OneApp.Core.Models.Messaging
{
	using System;

	public class ErrorMessageButtonState
	{
		/// <summary>
		/// The constructor is private but marked for System.Text.Json, so deserialisation can use
		/// it; outside this class, Create is the way to build an instance.
		/// </summary>
		[System.Text.Json.Serialization.JsonConstructor]
		private ErrorMessageButtonState()
		{
			PrimaryButtonTitle = string.Empty;
			PrimaryAction = () => { };
			SecondaryButtonTitle = string.Empty;
			SecondaryAction = () => { };
		}

		public string PrimaryButtonTitle { get; private set; }
		public Action PrimaryAction { get; private set; }

		public string SecondaryButtonTitle { get; private set; }
		public Action SecondaryAction { get; private set; }

		public static ErrorMessageButtonState Create()
		{
			return new ErrorMessageButtonState();
		}

		public ErrorMessageButtonState SetupPrimaryButton(
			string primaryButtonTitle,
			Action primaryAction)
		{
			PrimaryButtonTitle = primaryButtonTitle;
			// The action is stored exactly as passed, so passing null replaces the no-op default.
			PrimaryAction = primaryAction;
			return this;
		}

		public ErrorMessageButtonState SetupSecondaryButton(
			string secondaryButtonTitle,
			Action secondaryAction)
		{
			SecondaryButtonTitle = secondaryButtonTitle;
			SecondaryAction = secondaryAction;
			return this;
		}
	}
}
