/*
 * Holds one named step of a product setup: an ordered list of setup tasks plus flags describing
 * how setup may continue after it. The chaining methods each add a task or set a flag and return
 * the same instance, so a component can be declared in one expression. RaiseComponentExecuted
 * notifies any subscribers to ComponentExecuted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Interfaces.Setup;

namespace OneApp.Application.Models.ProductSetup
{
    public class ProductSetupComponent : IProductSetupComponent
    {
        public List<ISetupTask> Tasks { get; } = new List<ISetupTask>();

        public ProductSetupComponent(string name)
        {
            ComponentIdentification = name;
        }

        public bool AutomaticallyProceedToNextComponent { get; private set; }

        public bool Retry { get; private set; }

        public ProductSetupComponent ComponentToRetryFrom { get; private set; }

        public string ComponentIdentification { get; }

        /// <summary>
        /// Exposes the task list itself as descriptors, so each ISetupTask is also an
        /// ISetupEntityDescriptor and changes to Tasks show up here.
        /// </summary>
        public IEnumerable<ISetupEntityDescriptor> Entities => Tasks;

        public string Name => ComponentIdentification;


        public ProductSetupComponent AddTask(ISetupTask task)
        {
            // A null task is never added; the call breaks into an attached debugger and still
            // returns this instance, so a chain continues.
            if (task == null)
            {
                Debugger.Break();
            }
            else
            {
                Tasks.Add(task);
            }
            return this;
        }

        public ProductSetupComponent AutomaticallyProceed()
        {
            AutomaticallyProceedToNextComponent = true;
            return this;
        }

        public event EventHandler ComponentExecuted;

        public void RaiseComponentExecuted()
        {
            ComponentExecuted?.Invoke(this, EventArgs.Empty);
        }

        public ProductSetupComponent ComponentCanRetryFrom(IProductSetupComponent componentToRetryFrom)
        {
            // The argument is cast to the concrete class, so another IProductSetupComponent
            // implementation throws InvalidCastException. A null argument passes the cast and
            // still sets Retry to true.
            ComponentToRetryFrom = (ProductSetupComponent)componentToRetryFrom;
            Retry = true;
            return this;
        }

        public bool CanSkipPhaseOnFail { get; private set; }

        public bool SkippedNavigationTask { get; set; }

        public ProductSetupComponent SkipPhaseOnFail()
        {
            CanSkipPhaseOnFail = true;
            return this;
        }
    }
}
