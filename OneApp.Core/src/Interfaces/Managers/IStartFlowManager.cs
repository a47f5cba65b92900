/*
 * Declares the app's start flow: a China terms check, start-up in the control page, navigation
 * from welcome, an IsReadyToNavigate flag with its change event, and OnBootReadyForNavigation.
 */
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IStartFlowManager
    {
        bool CheckIfShowChinaTerms();

        Task StartUpInControlPageAsync();

        Task NavigationFromWelcome();

        event EventHandler IsReadyToNavigateChanged;

        bool IsReadyToNavigate { get; }

        void OnBootReadyForNavigation();
    }
}
