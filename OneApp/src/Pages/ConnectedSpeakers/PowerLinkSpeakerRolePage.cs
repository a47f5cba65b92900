/*
 * Uses a two-row grid: the bound description takes the Auto row, and a stereo-pair control fills
 * the Star row below it. The control receives its three commands directly from the page model and
 * its two speakers through bindings.
 */
using OneApp.Controls.Views.StereoPair;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.Strings;

namespace OneApp.Pages.ConnectedSpeakers;

internal class PowerLinkSpeakerRolePage : FixedArchetype
{
	private PowerLinkSpeakerRolePageModel _viewModel;
	private Grid _container = new Grid();
	private BodyTextView _description = new BodyTextView();
	private StereoPairControl _speakerRoleControl = new StereoPairControl();

	public PowerLinkSpeakerRolePage(PowerLinkSpeakerRolePageModel model) : base(model)
	{
		// Has to be set before SetupDesign, which reads the command properties from this field.
		_viewModel = model;

		SetupDesign();
	}

	private void SetupDesign()
	{
		_container.RowDefinitions = new RowDefinitionCollection()
		{
			new RowDefinition()
			{
				Height = GridLength.Auto
			},
			new RowDefinition()
			{
				Height = GridLength.Star
			}
		};

		_description.SetBinding(BodyTextView.TextProperty, nameof(PowerLinkSpeakerRolePageModel.TopDescriptionText));
		_container.Add(_description, 0, 0);

		_speakerRoleControl.Margin = new Thickness(0, 32, 0, 0);
		_speakerRoleControl.VerticalOptions = LayoutOptions.Center;
		// These commands are copied once and are not bound, so if the model replaced one later the
		// control would keep the old command.
		_speakerRoleControl.SwapCommand = _viewModel.SwapSpeakerPositionsCommand;
		_speakerRoleControl.FirstPlayCommand = _viewModel.PlaySoundOnLeftSpeakerCommand;
		_speakerRoleControl.SecondPlayCommand = _viewModel.PlaySoundOnRightSpeakerCommand;

		// The main and other speakers are bound, so changes on the model reach the control.
		_speakerRoleControl.SetBinding(StereoPairControl.FirstExternalSpeakerProperty, nameof(PowerLinkSpeakerRolePageModel.MainSpeaker));
		_speakerRoleControl.SetBinding(StereoPairControl.SecondExternalSpeakerProperty, nameof(PowerLinkSpeakerRolePageModel.OtherSpeaker));

		_container.Add(_speakerRoleControl, 0, 1);

		Container = _container;
	}
}
