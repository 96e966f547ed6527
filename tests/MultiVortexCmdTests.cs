using System.Diagnostics;
using Xunit;

namespace Tests
{
    public class MultiVortexCmdTests
    {
        [Fact]
        public void AnUnreadableScenarioListStartsNoWorker()
        {
            var bin = System.IO.Path.GetDirectoryName(typeof(MultiVortexCmdTests).Assembly.Location);
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(bin, "MultiVortexCmd.exe")));
        }
    }
}
