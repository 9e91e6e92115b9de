/*
 * Checks that every key the sources pass to GetString as a literal has a non-empty string in each
 * resource table that serves it. Keys come from scanning the source folders beside this test's
 * folder. The UI part's keys are checked in eight language tables, and each named package's keys
 * through the resource provider of a device model built for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using DTMTTx300NSELTEZO.Ui.ViewModel;
using uFdiUIP.Core;
using uFdiUIP.Core.Device;
using uFdiUIP.Service;
using Xunit;

namespace Tests
{
    public class StringTableTests
    {
        /// <summary>
        /// The keys that a part's sources read with GetString.
        /// </summary>
        private static IEnumerable<string> KeysReadBy(string part, [CallerFilePath] string testFile = null)
        {
            // The parent of the test file's folder is taken as the root, so a file at
            // root/tests/StringTableTests.cs gives root, and each part is looked up as a folder
            // under it.
            string root = Path.GetDirectoryName(Path.GetDirectoryName(testFile));
            return Directory.GetFiles(Path.Combine(root, part), "*.cs", SearchOption.AllDirectories)
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), "GetString\\(\"(\\w+)\"\\)").Cast<Match>())
                .Select(match => match.Groups[1].Value)
                .Distinct()
                .ToList();
        }

        [Fact]
        public void AboutTablesHoldEveryKeyInEveryLanguage()
        {
            IEnumerable<string> keys = KeysReadBy("DTMTTx300NSELTEZO.Ui");
            // The number of distinct keys is fixed at 42, so adding or dropping a key fails here
            // until this count changes.
            Assert.Equal(42, keys.Count());
            foreach (string language in new[] { "EN", "RU", "ZH", "FR", "DE", "ES", "IT", "JA" })
            {
                var resources = new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-" + language, typeof(DeviceHealthConst).Assembly);
                // Comparing against an empty array makes a failure list every missing key with its
                // language.
                Assert.Equal(new string[0], keys.Where(key => string.IsNullOrEmpty(resources.GetString(key))).Select(key => language + " " + key));
            }
        }

        [Theory]
        [InlineData("TTx300SELTEZO_ImportExportUIP")]
        [InlineData("TTx300SELTEZO_PrintUIP")]
        public void UipTableHoldsEveryKey(string name)
        {
            var packageInformation = new AssemblyPackageInformation(name, "1.0.2.0", null, AppDomain.CurrentDomain.BaseDirectory);
            IDeviceModel deviceModel = DeviceFactory.CreateDeviceModel(1031, name, packageInformation, null, new FdiFrameUiServices(null, null), new FdiDeviceModel(null, null, null));

            IEnumerable<string> keys = KeysReadBy(name);
            // An empty key list would let the next check pass without testing anything, so at
            // least one key must be found.
            Assert.NotEmpty(keys);
            Assert.Equal(new string[0], keys.Where(key => string.IsNullOrEmpty(deviceModel.ResourceProvider.GetString(key))));
        }
    }
}
