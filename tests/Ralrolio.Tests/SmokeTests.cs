using Xunit;

namespace Ralrolio.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() => Assert.True(true);
    }
}
