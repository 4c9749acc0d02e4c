/*
 * Provides the about dialog's view model and an about settings page. The page's constructor reads
 * the entry assembly's file version into Version. It also collects that assembly's referenced
 * assemblies whose names contain "galmeza" in any letter case into Modules, a list sorted by
 * assembly name. A command opens the vendor web page through the shell. All data is gathered once,
 * at construction.
 */
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace GALMEZA.UI.Wpf.ViewModels {
    public class AboutDialogViewModel : DialogViewModelBase {
        public AboutDialogViewModel() : base(Resource.AboutTab, string.Empty) {
        }
    }

    /// <summary>
    /// Settings page that shows the entry assembly's file version and the referenced assemblies
    /// whose names contain "galmeza".
    /// </summary>
    public class AboutViewModel : SettingsModuleBase {
        private string _appTitle;
        private SortedList<string, string> _modules;
        private string _version;

        public string ProductName { get; private set; }
        public string AppDescription { get; private set; }
        public string MailSupportStr { get; private set; }

        public string AppTitle {
            get => _appTitle;
            set => SetProperty(ref _appTitle, value);
        }
        public SortedList<string, string> Modules {
            get => _modules;
            set => SetProperty(ref _modules, value);
        }
        public string Version {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        public DelegateCommand OpenWebPageCommand { get; set; }
        private const string _developers = "dev-one dev-two dev-three";
        private const string _companyWebPage = "http://www.vendor-site.example";
        /// <summary>
        /// Names already added to Modules. Each one is checked before Add, because SortedList.Add
        /// throws on a duplicate key.
        /// </summary>
        private readonly HashSet<string> _assembliesHash;
        private readonly Assembly _entryAssembly;
        public AboutViewModel() : base(Resource.AboutTab) {
            OpenWebPageCommand = new DelegateCommand(() => {
                OpenLink(_companyWebPage);
            });

            AppTitle = AppDomain.CurrentDomain.FriendlyName;
            // Modules and the name set must exist before LoadAssemblyInfo runs, since it adds to
            // both.
            Modules = new SortedList<string, string>();
            _assembliesHash = new HashSet<string>();
            // GetEntryAssembly can return null, for example when called from unmanaged code, and
            // LoadAssemblyInfo then throws ArgumentNullException.
            _entryAssembly = Assembly.GetEntryAssembly();
            LoadAssemblyInfo(_entryAssembly);
        }

        private static void OpenLink(string link) {
            // A null or empty argument starts nothing.
            if (string.IsNullOrEmpty(link))
                return;

            Process.Start(new ProcessStartInfo {
                FileName = _companyWebPage,
                UseShellExecute = true
            });
        }

        private void LoadAssemblyInfo(Assembly assy) {
            if (assy == null) throw new ArgumentNullException(nameof(assy));
            var fileInfo = FileVersionInfo.GetVersionInfo(assy.Location);
            Version = fileInfo.FileVersion;

            // Only the entry assembly's direct references are scanned; their own references are
            // not followed.
            var referencedAssys = assy.GetReferencedAssemblies();
            foreach (var referencedAssy in referencedAssys) {
                // Case-insensitive substring match, so any name containing "galmeza" counts.
                if (!string.IsNullOrEmpty(Regex.Match(referencedAssy.Name, "galmeza", RegexOptions.IgnoreCase).Value)) {
                    if (!_assembliesHash.Contains(referencedAssy.Name)) {
                        _assembliesHash.Add(referencedAssy.Name);
                        // The key is the bare name, so entries are ordered by name; the value adds
                        // the referenced version after ", Version=".
                        Modules.Add(referencedAssy.Name, $"{referencedAssy.Name}, Version={referencedAssy.Version}");
                    }
                }
            }

        }
    }
}
