/*
 * Holds bindable progress state (status text, percentage, maximum, and the indeterminate and
 * cancel flags), and its helper methods change that state through setters that each raise a
 * property-change notification. Close resets nothing; it only raises OnCompleted for any listener.
 */
#nullable disable warnings

using GALMEZA.CommonModels.Interfaces.Progress;
using Prism.Mvvm;
using System;

namespace GALMEZA.UI.Wpf.Services
{
    public class ProgressReporter : BindableBase, IProgressReporter
    {
        private bool _isIndeterminate;
        private string _status;
        private int _percentage;
        private int _max;
        private bool _canCancel;
        private readonly IProgress<int> Progress;

        public bool IsIndeterminate { get => _isIndeterminate; set => SetProperty(ref _isIndeterminate, value); }
        public string StatusMessage { get => _status; set => SetProperty(ref _status, value); }
        public int Percentage { get => _percentage; set => SetProperty(ref _percentage, value); }
        public int Max { get => _max; set => SetProperty(ref _max, value); }
        public bool CanCancel { get => _canCancel; set => SetProperty(ref _canCancel, value); }
        public event EvPercentageCompleted OnCompleted;

        public ProgressReporter(bool canCancel = true, int initialPercentage = 0, int total = 100, bool isIndeterminate = false, string message = "...")
        {
            Percentage = initialPercentage;
            IsIndeterminate = isIndeterminate;
            StatusMessage = message;
            Max = total;
            CanCancel = canCancel;
            Progress = new System.Progress<int>(percentage => Percentage = percentage);
        }

        /// <summary>
        /// The percentage is stored as given, with no clamping to Max.
        /// </summary>
        public void Determinate(string message, int percentage)
        {
            IsIndeterminate = false;
            StatusMessage = message;
            Percentage = percentage;
        }

        /// <summary>
        /// Scales count against Max to a whole percentage using integer division: count 3 with Max
        /// 8 shows "3/8" after the message and sets 300/8 = 37. A Max of zero throws
        /// DivideByZeroException.
        /// </summary>
        public void DeterminateAuto(string message, int count)
        {
            IsIndeterminate = false;
            StatusMessage = $"{message} {count}/{Max}";
            Percentage = (count * 100) / Max;
        }

        /// <summary>
        /// Percentage keeps its last value, so that value shows again when the reporter switches
        /// back to determinate, until the next update.
        /// </summary>
        public void Indeterminate(string message)
        {
            IsIndeterminate = true;
            StatusMessage = message;
        }

        public void Close()
        {
            OnCompleted?.Invoke();
        }

        public void SetCanCancel(bool enable)
        {
            CanCancel = enable;
        }

        public delegate void EvPercentageCompleted();
    }
}
