namespace OneApp.Controls.ViewModels.Buttons.Containers
{
    /// <summary>
    /// Adds only the IsStatic flag to the shared container behaviour.
    /// </summary>
    public class FooterButtonContainerViewModel : BaseButtonContainerViewModel
    {
        private bool _isStatic;

        /// <summary>
        /// Indicates if the button container sticks at the bottom in the navigation control
        /// </summary>
        public bool IsStatic
        {
            get => _isStatic;
            set => Set(ref _isStatic, value);
        }
    }
}
