using System;
using System.IO;
using TaleWorlds;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData("WaitIKnowYouInstant")]
        [InlineData("WaitIKnowYou")]
        public void StartRevealsHeroesOncePerSave(string moduleFolder)
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Program.Main(new[] { Path.Combine(AppContext.BaseDirectory, "../../../..", moduleFolder) });

            string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // Five lines means the map tick after loading printed no message, only its count, and
            // the hero added after saving stays unknown, giving 3 of 4.
            Assert.Equal(5, lines.Length);
            Assert.Equal("1 of 3 heroes known", lines[0]);
            Assert.Matches(@"\] Discovered 2 heroes", lines[1]);
            Assert.Equal("3 of 3 heroes known", lines[3]);
            Assert.Equal("3 of 4 heroes known", lines[4]);
        }
    }
}
