/*
 * Base class for setup steps run by the task executor, which calls ExecuteAsync, then Execute,
 * then ExecutionFinished for each task. ExecuteAsync subscribes the task to app background and
 * foreground changes, and ExecutionFinished unsubscribes it; in between, those changes reach
 * overridable hooks. Progress and loading state are pushed to the shared app loader through
 * property setters. Errors are reported by setting ErrorMessage and then throwing a
 * SetupTaskException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.IoC;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Utilities.App;

namespace OneApp.Application.Providers.ProductSetup.Tasks
{
    public abstract class SetupTask<TResult> : ISetupTask
    {
        private bool _isTaskLoading;
        private MessageBlock _progressMessage;

        public SetupTask(IAppLoader appLoader)
        {
            AppLoader = appLoader;
            // Name uses GetType(), so even in the base constructor the logger carries the concrete
            // task's class name.
            Logger = LoggerFactory.CreateLogger($"SetupTask [{Name}]");
        }

        protected ILogger Logger { get; }

        public string Name => GetType().Name;

        /// <summary>
        /// Returns a new empty list on each read.
        /// </summary>
        public IEnumerable<ISetupEntityDescriptor> Entities => new List<ISetupEntityDescriptor>();

        public ErrorMessageBlock ErrorMessage { get; set; }

        public MessageBlock ProgressMessage
        {
            get => _progressMessage;
            set
            {
                _progressMessage = value;
                // Every assignment, even of the same message, is forwarded to the loader tagged
                // with the task's class name.
                AppLoader.FireLoadingMessageBlock(_progressMessage, GetType().Name);
            }
        }

        public bool IsTaskLoading
        {
            get => _isTaskLoading;
            set
            {
                _isTaskLoading = value;
                // The loader changes only when its IsLoading differs from the new value; a
                // matching value is just stored locally.
                if (AppLoader.IsLoading != value)
                {
                    var state = value ? PageLoadingState.Load(string.Empty, string.Empty) : PageLoadingState.Stop();
                    AppLoader.SetLoadingState(state, GetType().Name);
                }
            }
        }

        protected IAppLoader AppLoader { get; }

        public void Execute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            OnExecute(parameters, executionContext);
        }

        public Task ExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // The handler stays subscribed to the static event until ExecutionFinished runs, so
            // that call must follow every execution.
            ApplicationStateHandler.ApplicationStateChanged += ApplicationStateHandler_ApplicationStateChanged;

            return OnExecuteAsync(parameters, executionContext, cancellationToken);
        }

        public void ExecutionFinished()
        {
            ApplicationStateHandler.ApplicationStateChanged -= ApplicationStateHandler_ApplicationStateChanged;
        }
        
        protected virtual void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
        }

        /// <summary>
        /// Always throws, so code after a call never runs; the executor later copies this message
        /// onto the caught exception.
        /// </summary>
        protected void SetErrorMessage(ErrorMessageBlock message, string reason)
        {
            ErrorMessage = message;
            throw new SetupTaskException(reason);
        }

        protected virtual Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
            CancellationToken cancellationToken = new CancellationToken())
        {
            return Task.CompletedTask;
        }

        protected T GetParameter<T>(SetupExecutionContext executionContext) where T : ProductParameter
        {
            // Lookup is by exact type: a parameter stored under a derived type is not found for
            // its base T, and a missing parameter yields null.
            var parameter = executionContext.SetupTaskExecutor.GetParameter(typeof(T));
            return (T)parameter;
        }

        protected virtual void OnAppGoToBackground()
        {
        }

        protected virtual void OnAppEnterForeground()
        {
        }

        private void ApplicationStateHandler_ApplicationStateChanged(object sender, EventArgs e)
        {
            if (ApplicationStateHandler.ApplicationState == ApplicationState.Background)
            {
                OnAppGoToBackground();
            }
            else if (ApplicationStateHandler.ApplicationState == ApplicationState.Foreground)
            {
                OnAppEnterForeground();
            }
        }
    }
}
