using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LibVLCSharp.Shared;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("DorviRen.Tests.ClosingLast", "DorviRen.Tests")]

namespace DorviRen.Tests
{
    /// <summary>The program reads its comms settings path once per process, so the shared program runs first.</summary>
    public class ClosingLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName == "Closing");
    }

    [CollectionDefinition("Closing")]
    public class ClosingCollection : ICollectionFixture<PlayoutFixture> { }

    /// <summary>Closes a program of its own, so the shared one keeps running for the other tests.</summary>
    [Collection("Closing")]
    public class ClosingTests
    {
        private readonly PlayoutFixture _f;

        public ClosingTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        private MediaPlayer Player(string name) => (MediaPlayer)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_f.Form);

        [Fact]
        public void ClosingTheWindowWithAClipCuedStopsBothPlayers()
        {
            _f.SelectAndSettle(_f.AddClip("Closing Credits.mp4"));
            Assert.Equal(VLCState.Paused, Player("_mediaPlayer").State);
            _f.Ui(() => _f.Form.Close());
            Assert.Equal(VLCState.Stopped, Player("_mediaPlayer").State);
            Assert.Equal(VLCState.Stopped, Player("_monitorPlayer").State);
        }
    }
}
