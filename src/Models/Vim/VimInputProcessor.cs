using System;
using System.Threading.Tasks;
using Prism.Mvvm;

namespace GALMEZA.UI.Wpf.Models.Vim;

/// <summary>
/// This class implements a vim input state/command manager provider.
/// </summary>
/// <param name="commands">Service provider for command mapping and execution</param>
/// <param name="timeout">Optional timeout for input key command buffer management</param>
public sealed class VimInputProcessor(IVimCommandService commands, TimeSpan? timeout = null) : BindableBase
{
    private readonly IVimCommandService Commands = commands;
    /// <summary>
    /// Default 500 ms pause before a pending sequence is dropped.
    /// </summary>
    private readonly TimeSpan Timeout = timeout ?? TimeSpan.FromMilliseconds(500);
    private DateTime LastKeyTime = DateTime.MinValue;
    private string _buffer = "";

    /// <summary>Gets or sets the current command buffer state</summary>
    public string Buffer
    {
        get => _buffer;
        set => SetProperty(ref _buffer, value);
    }

    /// <summary>
    /// Pushes a key onto the command buffer and evaluates performs any actions the buffer may match
    /// </summary>
    /// <returns>true if a command has been matched and processed</returns>
    public async Task<bool> PushAsync(string key)
    {
        // Null or empty keys leave buffer and timer untouched.
        if (string.IsNullOrEmpty(key)) return false;
        // Gap measured from the previous key, so a slow typist loses the partial sequence. First
        // key always clears, since MinValue makes the gap huge.
        if ( DateTime.Now - LastKeyTime > Timeout ) Clear();
        LastKeyTime = DateTime.Now;
        Buffer += key;

        switch (Commands.Match(Buffer))
        {
            case VimMatch.Full:
                // The matched text is taken and the buffer cleared before the await, so keys typed
                // while the command runs start a new sequence.
                var matched = Buffer;
                Clear();
                return await Commands.ExecuteAsync(matched);
            // Partial still returns true so the key counts as consumed while the buffer waits.
            case VimMatch.Partial:
                return true;
            default:
                Clear();
                return false;
        }
    }

    /// <summary>
    /// Clears/reset the command buffer to empty
    /// </summary>
    public void Clear() => Buffer = "";
}
