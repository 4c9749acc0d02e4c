/*
 * Maps vim-style key strings with an optional leading repeat count to commands held in a
 * dictionary keyed by mapping. Match strips the count and reports whether the input is a complete
 * mapping, a prefix of a longer one, or neither. ExecuteAsync looks up the same stripped mapping,
 * checks CanExecute, and then either awaits an async command or runs a sync one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GALMEZA.UI.Wpf.Models.Vim;

namespace GALMEZA.UI.Wpf.Services;

public class VimCommandService : IVimCommandService
{
    private readonly Dictionary<string, VimEntry> Commands = new();

    public void Register(string mapping, ICommand command, object parameter = null)
    {
        if (string.IsNullOrWhiteSpace(mapping))
        {
            throw new ArgumentException("Mapping cannot be empty.", nameof(mapping));
        }

        // Assigning through the indexer replaces any existing entry for the same mapping instead
        // of throwing on duplicates.
        Commands[mapping] = new VimEntry(command, parameter);
    }

    public void Unregister(string mapping)
    {
        Commands.Remove(mapping);
    }

    public VimMatch Match(string input)
    {
        var parsed = Parse(input);
        // Empty input or a count alone, such as "3", is treated as still waiting for more keys.
        if (string.IsNullOrEmpty(parsed.Mapping)) return VimMatch.Partial;
        if (Commands.ContainsKey(parsed.Mapping)) return VimMatch.Full;

        // Ordinal prefix test: with "gg" registered, input "2g" parses to "g" and yields Partial.
        var hasNested = Commands.Keys.Any(x => x.StartsWith(parsed.Mapping, StringComparison.Ordinal) && x != parsed.Mapping);
        return hasNested ? VimMatch.Partial : VimMatch.None;
    }

    private static async Task ExecuteCommand(VimEntry entry, VimCommandContext context)
    {
        if (entry.Command is IAsyncVimCommand asyncCommand)
        {
            await asyncCommand.ExecuteAsync(context);
            return;
        }

        entry.Command.Execute(context);
    }

    public async Task<bool> ExecuteAsync(string input)
    {
        var parsed = Parse(input);
        if (!Commands.TryGetValue(parsed.Mapping, out var entry))
        {
            return false;
        }

        var context = new VimCommandContext(parsed.Mapping, parsed.Count, entry.Parameter);
        if (!entry.Command.CanExecute(context))
        {
            return false;
        }

        await ExecuteCommand(entry, context);

        return true;
    }

    private static ParserMatch Parse(string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return new ParserMatch(1, string.Empty);
        }

        var index = 0;
        // Leading digits form the count; for "12dd" the index stops at 2, giving count 12 and
        // mapping "dd".
        while (index < input.Length && char.IsDigit(input[index]))
        {
            index++;
        }

        var countPart = input[..index];
        var mapping = input[index..];
        var count = 1;

        if (countPart.Length > 0 && int.TryParse(countPart, out var parsedCount))
        {
            // A count of 0, as in "0x", is raised to 1; digits too large for an int fail TryParse
            // and keep the default of 1.
            count = Math.Max(1, parsedCount);
        }

        return new ParserMatch(count, mapping);
    }

    private sealed record VimEntry(ICommand Command, object Parameter);
    private sealed record ParserMatch(int Count, string Mapping);
}
