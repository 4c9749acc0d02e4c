using Prism.Mvvm;
using System;
using System.Windows.Shell;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    /// Description: This class enables you to create a 'handler' for tracking a task's progress that will be used to update a 'TaskbarItemInfo.
    /// Purpose: Makes tracking and updating taskbar progress very easy.
    /// Note: Bind this class object to your 'TaskbarItemInfo' and call its methods when tracking progress of any task.
    /// </summary>
    public class TaskbarItemInfoReporter : BindableBase
    {
        private string _description;
        private TaskbarItemProgressState _state;
        /// <summary>
        /// Kept in the 0 to 1 range; for example, 45 of 60 steps done is 0.75.
        /// </summary>
        private double _percentage;

        /// <summary>
        /// Description displayed under Taskbar button.
        /// </summary>
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        /// TaskbarItemProgressState to display under Taskbar button.
        /// </summary>
        public TaskbarItemProgressState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        /// <summary>
        /// Percentage (in double) to be displayed Taskbar button.
        /// Important! Please make sure this value is always scaled to 0->1.
        /// </summary>
        public double Percentage
        {
            get => _percentage;
            set => SetProperty(ref _percentage, value);
        }

        public TaskbarItemInfoReporter()
        {
            // Starts in the cleared state, so Description is empty rather than null.
            Clear();
        }

        /// <summary>
        /// Clears our description, percentage, and state to default values.
        /// </summary>
        public void Clear()
        {
            State = TaskbarItemProgressState.None;
            Percentage = 0;
            Description = string.Empty;
        }

        /// <summary>
        /// Called to indicate the task started.
        /// </summary>
        /// <param name="description"></param>
        public void Indeterminate(string description = "")
        {
            // Leaves Percentage as it was.
            Description = description;
            State = TaskbarItemProgressState.Indeterminate;
        }

        /// <summary>
        /// Called to indicate the tasks general progress of the total workload.
        /// </summary>
        /// <param name="percentage">0-1 representing the total workload completion.</param>
        /// <param name="description">Text to display under the Taskbar button.</param>
        public void Normal(double percentage, string description = "")
        {
            // Both ends are inclusive: 0 and 1 are accepted, 1.01 throws.
            if (percentage < 0 || percentage > 1)
                throw new InvalidOperationException("percentage value must be scaled to 0->1");

            State = TaskbarItemProgressState.Normal;
            Percentage = percentage;
            Description = description;
        }

        /// <summary>
        /// Called to indicate the task workload or action failed.
        /// </summary>
        /// <param name="percentage">0-1 representing the total workload completion.</param>
        /// <param name="description">Text to display under the Taskbar button.</param>
        public void Error(double percentage, string description = "")
        {
            if (percentage < 0 || percentage > 1)
                throw new InvalidOperationException("percentage value must be scaled to 0->1");

            // Keeps the percentage, so the bar shows how far the task got before failing.
            State = TaskbarItemProgressState.Error;
            Percentage = percentage;
            Description = description;
        }

        /// <summary>
        /// Called to indicate the task has been delayed.
        /// </summary>
        /// <param name="percentage">0-1 representing the total workload completion.</param>
        /// <param name="description">Text to display under the Taskbar button.</param>
        public void Paused(double percentage, string description = "")
        {
            if (percentage < 0 || percentage > 1)
                throw new InvalidOperationException("percentage value must be scaled to 0->1");

            // Keeps the percentage reached when the task was paused.
            State = TaskbarItemProgressState.Paused;
            Percentage = percentage;
            Description = description;
        }
    }
}
