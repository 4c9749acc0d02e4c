/*
 * Builds the data for an application information page. On construction it reads the file version
 * of the executing assembly, then fills a sorted list with that assembly's direct references whose
 * names contain "galmeza". The list is keyed by name, so the entries show alphabetically.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.ViewModels.Base;

namespace GALMEZA.UI.Wpf.ViewModels;

public class AppInfoViewModel : SettingsModuleBase
{
    private SortedList<string, string> _modules;
    private string _version;
    private string _madeBy;
    /// <summary>
    /// Holds the names already added to Modules; it is checked before each Add because SortedList
    /// throws on a duplicate key.
    /// </summary>
    private readonly HashSet<string> _assembliesHash;

    public SortedList<string, string> Modules
    {
        get => _modules;
        set => SetProperty(ref _modules, value);
    }

    public string Version
    {
        get => _version;
        set => SetProperty(ref _version, value);
    }

    public string DesignBy
    {
        get => _madeBy;
        set => SetProperty(ref _madeBy, value);
    }

    public AppInfoViewModel() : base(Resource.InformationTitle)
    {
        // Both collections must exist before LoadAssemblyInfo runs, since it adds to them.
        Modules = new SortedList<string, string>();
        _assembliesHash = new HashSet<string>();
        LoadAssemblyInfo();
    }

    /// <summary>
    /// Reads the file version of the given assembly, or of this one by default, and lists only its
    /// direct references whose name contains "galmeza" in any letter case.
    /// </summary>
    private void LoadAssemblyInfo(Assembly? assy = null)
    {
        assy ??= Assembly.GetExecutingAssembly();
        var fileInfo = FileVersionInfo.GetVersionInfo(assy.Location);
        Version = fileInfo.FileVersion;

        foreach (var item in assy.GetReferencedAssemblies())
        {
            // Match.Value is empty when nothing matches, so this is a case-insensitive "contains"
            // test.
            if (!string.IsNullOrEmpty(Regex.Match(item.Name, "galmeza", RegexOptions.IgnoreCase).Value)
                && !_assembliesHash.Contains(item.Name))
            {
                _assembliesHash.Add(item.Name);
                Modules.Add(item.Name, $"{item.Name}, Version={item.Version}");
            }
        }
    }
}
