using Prism.Mvvm;

namespace GALMEZA.UI.Wpf.Services
{
    /// <summary>
    /// Holds the status bar text.
    /// </summary>
    public class StatusService : BindableBase
    {
        private string _status;

        public string Status { get => _status; set => SetProperty(ref _status, value); }

        public void SetStatus(string status) => Status = status;
    }
}
