/*
 * Tracks diagnostic results for one product as six BehaviorSubjects, each starting Pending except
 * volume. Volume starts Unsupported when the product has no usable volume manager. Every result is
 * created through CreateResultType, which also records a function that reads the result's current
 * report section and a flag stream that turns true once its status leaves Pending. The constructor
 * combines all flag streams into Completed, which is true only while every result is non-Pending.
 * Pushing a non-Pending value into each subject is what drives Completed to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Support;
using OneApp.SharedPlatforms.Managers.Unavailable;

namespace OneApp.Services
{
    public abstract class DiagnosticsProductBase : IDisposable
    {
        public DiagnosticsProductBase(IProduct product)
        {
            Product = product;
            ReportSectionFunctions = new List<Func<ReportSection>>();
            ResultsObservables = new List<IObservable<bool>>();

            Completed = new BehaviorSubject<bool>(false);

            ConnectedResult = CreateResultType(ResultsObservables,
                () => new ConnectedResult(ScanStatus.Pending),
                ReportSectionFunctions);

            SoftwareUpdateResult = CreateResultType(ResultsObservables,
                () => new SoftwareUpdateResult(ScanStatus.Pending),
                ReportSectionFunctions);

            ProductActivityResult = CreateResultType(ResultsObservables,
                () => new ProductActivityResult(ScanStatus.Pending),
                ReportSectionFunctions);

            ProductConnectivityResult = CreateResultType(ResultsObservables,
                () => new ProductConnectivityResult(ScanStatus.Pending),
                ReportSectionFunctions);

            ServicesResult = CreateResultType(ResultsObservables,
                () => new ServicesResult(ScanStatus.Pending),
                ReportSectionFunctions);

            // A null Volume and the UnavailableVolumeManager placeholder both count as no volume
            // support. Unsupported is already non-Pending, so in that case this result never holds
            // back Completed.
            bool hasVolumeManager = product.Volume is not null and not UnavailableVolumeManager;
            ScanStatus initialVolumeScanStatus = hasVolumeManager ? ScanStatus.Pending : ScanStatus.Unsupported;

            VolumeResult = CreateResultType(ResultsObservables,
                () => new ProductVolumeResult(initialVolumeScanStatus),
                ReportSectionFunctions);

            // This call must run after all results are created: CombineLatest reads the list when
            // it subscribes, so anything added to ResultsObservables later is not part of
            // Completed.
            ObserveForObservableCompleation(ResultsObservables);
        }

        public IProduct Product { get; }

        public ProductInfo ProductInfo => Product.ProductInfo;

        public string SerialNumber => ProductInfo.Serial;

        public string FriendlyName => ProductInfo.FriendlyName;

        public string JabberId => ProductInfo.JabberId;

        public bool IsConnected => Product.ConnectionManager.IsConnected;

        public ISubject<ServicesResult> ServicesResult { get; }

        public ISubject<ProductActivityResult> ProductActivityResult { get; }

        public ISubject<ProductConnectivityResult> ProductConnectivityResult { get; }

        public ISubject<SoftwareUpdateResult> SoftwareUpdateResult { get; }

        public ISubject<bool> Completed { get; }

        public ISubject<ProductVolumeResult> VolumeResult { get; }

        public ISubject<ConnectedResult> ConnectedResult { get; }

        protected List<Func<ReportSection>> ReportSectionFunctions { get; }

        protected List<IObservable<bool>> ResultsObservables { get; }

        public void Dispose()
        {
            ReportSectionFunctions.Clear();
            OnDispose();
        }

        public override string ToString()
        {
            // The constructor always creates Completed as a BehaviorSubject, so the pattern match
            // succeeds and the label follows its current value.
            return $"{ProductInfo} : {(Completed is BehaviorSubject<bool> bs && bs.Value ? "Completed" : "Pending")}";
        }

        /// <summary>
        /// The subject is returned as ISubject, but the captured BehaviorSubject lets the report
        /// function read Value when the report is built, not when the result was created.
        /// </summary>
        protected static ISubject<TResultType> CreateResultType<TResultType>(List<IObservable<bool>> observables, Func<TResultType> creationFunc, List<Func<ReportSection>> reportSectionFunctions)
            where TResultType : ResultBase
        {
            TResultType value = creationFunc();
            BehaviorSubject<TResultType> subject = new BehaviorSubject<TResultType>(value);
            reportSectionFunctions.Add(() => subject.Value.GetReportSection());
            // Maps each status to a completion flag: Pending gives false, while Unsupported or any
            // other status gives true.
            observables.Add(subject.Select(x => x.Status != ScanStatus.Pending));
            return subject;
        }

        protected virtual void OnDispose()
        {
        }

        private void ObserveForObservableCompleation(List<IObservable<bool>> resultsObservables)
        {
            // Every source is a BehaviorSubject, so CombineLatest emits at once. With the five
            // Pending defaults that first value is false, and it becomes true when the last
            // Pending result is replaced.
            resultsObservables.CombineLatest(completedList => completedList.All(result => result)).Subscribe(val => Completed.OnNext(val));
        }
    }
}
