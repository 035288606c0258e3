using App.Resources;
using Xunit;

namespace DreamboxPlayer.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.Equal("akp00716", ResourceDecryptor.akp(720));
        }
    }
}
