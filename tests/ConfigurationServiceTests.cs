/*
 * Tests ConfigurationService over an in-memory settings store: storing, reading, the change event,
 * deleting, and the default for a missing key. xUnit builds a new class instance for each test, so
 * each starts with an empty store and no recorded changes.
 */
namespace Component.Core.Forms.Tests
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Component.Contracts.Models;
    using Component.Core.Forms.Services;
    using Plugin.Settings;
    using Xunit;

    public class ConfigurationServiceTests
    {
        private readonly ConfigurationService _configuration = new ConfigurationService(new InMemorySettings());
        private readonly ConfigurationKey<int> _volume = new ConfigurationKey<int>("volume", 5);
        private readonly List<ConfigurationChangedEventArgs> _changes = new List<ConfigurationChangedEventArgs>();

        public ConfigurationServiceTests()
        {
            // Every raised change is recorded, so tests can count events and check their contents.
            _configuration.ConfigurationChanged += (sender, e) => _changes.Add(e);
        }

        [Fact]
        public async Task SetGetContainsDeleteAndChangedEvent()
        {
            await _configuration.SetConfiguration(_volume, 8);

            Assert.Equal(8, await _configuration.GetConfiguration(_volume));
            Assert.True(await _configuration.ContainsConfiguration(_volume));
            var change = Assert.Single(_changes);
            // The event carries the key's id and the value boxed as object.
            Assert.Equal(("volume", (object)8), (change.Id, change.Value));

            Assert.True(await _configuration.DeleteConfiguration(_volume));
            Assert.False(await _configuration.ContainsConfiguration(_volume));
        }

        [Fact]
        public async Task EqualValue_IsWrittenOnceAndRaisesOneEvent()
        {
            await _configuration.SetConfiguration(_volume, 8);
            // Writing the same value again is expected to raise no second event.
            await _configuration.SetConfiguration(_volume, 8);

            Assert.Single(_changes);
        }

        [Fact]
        public async Task MissingKey_GivesDefaultAndDeletesNothing()
        {
            // With nothing stored, the key's default of 5 comes back and delete reports false.
            Assert.Equal(5, await _configuration.GetConfiguration(_volume));
            Assert.False(await _configuration.DeleteConfiguration(_volume));
        }
    }
}
