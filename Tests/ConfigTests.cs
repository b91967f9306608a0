/*
 * Checks that a screenshot key saved through the shared ConfigData is read back by a new instance
 * and that Reset restores Q.
 */
using System;
using System.IO;
using System.Windows.Input;
using Moe_Dun2.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Moe_Dun2.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SavedKeyIsReadAtNextStartAndResetPutsBackQ()
        {
            // Instance is static state shared across test classes, which is why the assembly-level
            // CollectionBehavior turns off parallel test runs.
            var config = ConfigData.Instance;
            config.ScreenShotKey = Key.F5;
            config.Save();

            // Activator with nonPublic set to true calls the hidden constructor, acting as the
            // next program start instead of reusing Instance.
            var nextStart = (ConfigData)Activator.CreateInstance(typeof(ConfigData), true);
            Assert.Equal(Key.F5, nextStart.ScreenShotKey);

            nextStart.Reset();
            Assert.Equal(Key.Q, nextStart.ScreenShotKey);
            File.Delete("config.txt");
        }
    }
}
