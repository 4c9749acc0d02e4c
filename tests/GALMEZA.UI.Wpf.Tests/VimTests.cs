/*
 * Tests that feed keys one by one to an input processor backed by a command service in which "dd"
 * is registered. PushAsync is expected to return true while the buffer can still match or a
 * command runs, and false when nothing can match. The buffer is cleared after a command runs or a
 * match fails.
 */
using GALMEZA.UI.Wpf.Models.Vim;
using GALMEZA.UI.Wpf.Services;
using Prism.Commands;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    public class VimTests
    {
        private readonly VimCommandService _service = new();
        private readonly List<VimCommandContext> _runs = new();

        public VimTests()
        {
            // Each run appends its context to _runs. "line" is expected back in the context passed
            // to the command.
            _service.Register("dd", new DelegateCommand<VimCommandContext>(_runs.Add), "line");
        }

        [Fact]
        public async Task CountPrefixReachesTheCommandAndClearsTheBuffer()
        {
            var processor = new VimInputProcessor(_service, TimeSpan.FromMinutes(1));

            // "3" is kept as a count prefix, so the buffer reads "3d" after the first d. The
            // second d completes "dd" and the command receives count 3.
            Assert.True(await processor.PushAsync("3"));
            Assert.True(await processor.PushAsync("d"));
            Assert.Equal("3d", processor.Buffer);
            Assert.True(await processor.PushAsync("d"));

            var run = Assert.Single(_runs);
            Assert.Equal(new VimCommandContext("dd", 3, "line"), run);
            Assert.Equal("", processor.Buffer);
        }

        [Fact]
        public async Task NoMatchClearsTheBufferAndRunsNothing()
        {
            var processor = new VimInputProcessor(_service, TimeSpan.FromMinutes(1));

            Assert.True(await processor.PushAsync("d"));
            // "dx" cannot match any registered sequence, so the push returns false and nothing
            // runs.
            Assert.False(await processor.PushAsync("x"));

            Assert.Equal("", processor.Buffer);
            Assert.Empty(_runs);
            Assert.Equal(VimMatch.None, _service.Match("x"));
        }
    }
}
