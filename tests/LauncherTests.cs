/*
 * Tests drive the launcher end to end: each writes a launcher.xml and a config template into its
 * own temp folder, loads it through Launcher.Load, and checks the loaded properties, the written
 * config and that the game started. A game start is detected through game.log beside the test
 * binaries, which the stub game appends a line to; a test counts the lines before launching, then
 * polls until the count grows. One test runs Launcher.exe under mono as a separate process with
 * HOME pointed at the temp folder. Dispose removes the instance's GUID-named temp and game
 * folders.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Runs with MONO_IOMAP=all and an X server whose screens are 1280x1024, 1024x768 and
    /// 1280x1024, as the README's test command gives them. Options and configs go to
    /// $HOME/&lt;a GameTitle of its own&gt;, which is removed afterwards.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// Folder holding the test binaries, where Game.exe, Launcher.exe, banner.png and icon.ico
        /// are expected.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string GameLog = Path.Combine(Bin, "game.log");
        /// <summary>
        /// The GUIDs, in "N" format (32 hex digits, no hyphens), keep runs from sharing or deleting
        /// each other's folders.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "LauncherTests-" + Guid.NewGuid().ToString("N"));
        readonly string _gameTitle = "LauncherTests-" + Guid.NewGuid().ToString("N");
        readonly string _gameFolder;

        public LauncherTests()
        {
            Directory.CreateDirectory(_dir);
            // The launcher writes config.ini under the Personal folder plus GameTitle; the launch
            // test reads it back from here.
            _gameFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), _gameTitle);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
            // This folder only exists once a test has written a config into it, hence the check
            // before deleting.
            if (Directory.Exists(_gameFolder)) Directory.Delete(_gameFolder, true);
        }

        Launcher LoadLauncher()
        {
            string path = Path.Combine(_dir, "launcher.xml");
            // With the default Fullscreen true and Resolution 1024x768, this template becomes
            // "false 1024x768".
            File.WriteAllText(Path.Combine(_dir, "template.ini"), "%WINDOWED% %WIDTH%x%HEIGHT%");
            // No OptionsAssembly element is written, so Load falls back to a plain
            // LauncherOptions, as the first test asserts.
            new XElement("Launcher",
                new XElement("BannerFilename", Path.Combine(Bin, "banner.png")),
                new XElement("IconFilename", Path.Combine(Bin, "icon.ico")),
                new XElement("LauncherTitle", "Test Launcher"),
                new XElement("GameTitle", _gameTitle),
                new XElement("ConfigTemplate", Path.Combine(_dir, "template.ini")),
                new XElement("ConfigFilename", "config.ini"),
                new XElement("GameExecutable", Path.Combine(Bin, "Game.exe"))).Save(path);
            return Launcher.Load(path);
        }

        static int GameLogLines()
        {
            return File.Exists(GameLog) ? File.ReadAllLines(GameLog).Length : 0;
        }

        static void AssertGameStarted(int linesBefore)
        {
            // Polls up to 150 times at 200 ms, about 30 seconds, and stops as soon as the log has
            // grown past linesBefore.
            for (int i = 0; i < 150 && GameLogLines() <= linesBefore; i++) Thread.Sleep(200);
            Assert.True(GameLogLines() > linesBefore, "the game did not start");
        }

        [Fact]
        public void LoadReadsLauncherXmlAndCreatesDefaultOptions()
        {
            Launcher launcher = LoadLauncher();

            Assert.Equal("Test Launcher", launcher.LauncherTitle);
            Assert.Equal(_gameTitle, launcher.GameTitle);
            Assert.Equal("config.ini", launcher.ConfigFilename);
            Assert.Equal(Path.Combine(Bin, "Game.exe"), launcher.GameExecutable);
            // The exact type is compared, so a LauncherOptions subclass would fail here.
            Assert.Equal(typeof(LauncherOptions), launcher.Options.GetType());
            Assert.True(launcher.Options.Fullscreen);
        }

        [Fact]
        public void LaunchGameWritesConfigFromTemplateAndStartsGame()
        {
            Launcher launcher = LoadLauncher();
            launcher.Options.Resolution = "1024x768";
            int lines = GameLogLines();

            launcher.LaunchGame();

            Assert.True(launcher.ExistsConfigFile());
            Assert.Equal("false 1024x768", File.ReadAllText(Path.Combine(_gameFolder, "config.ini")));
            AssertGameStarted(lines);
        }

        [Fact]
        public void SilentStartLaunchesGameWithOptionsFromTheAssemblyNamedByFileName()
        {
            // The shipped launcher.xml names GameOptions.dll by file name; HOME stands in for Documents.
            string config = Path.Combine(_dir, "Game", "config.ini");
            // The config starts empty, so VSync=false found afterwards can only have been written
            // by the launcher.
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "");
            var psi = new ProcessStartInfo("mono", "Launcher.exe --silent") { WorkingDirectory = Bin, UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = _dir;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            int lines = GameLogLines();

            using (Process launcher = Process.Start(psi))
            {
                // After 60 seconds the launcher is killed before the assertion fails, so it does
                // not outlive the test.
                bool exited = launcher.WaitForExit(60000);
                if (!exited) launcher.Kill();
                Assert.True(exited, "the launcher did not exit");
            }

            // GameOptions.VSync defaults to false, and its ApplyOptions writes that as "false".
            Assert.Contains("VSync=false", File.ReadAllText(config));
            AssertGameStarted(lines);
        }

        [Fact]
        public void OptionsSavedAreLoadedBack()
        {
            string path = Path.Combine(_dir, "options.xml");
            new LauncherOptions { Fullscreen = false, Resolution = "1024x768" }.Save(path);

            // No type list is passed, as the file holds a plain LauncherOptions.
            LauncherOptions options = LauncherOptions.Load(path, null);

            Assert.False(options.Fullscreen);
            Assert.Equal("1024x768", options.Resolution);
        }

        [Fact]
        public void GameOptionsSavedAreLoadedBackAsTheirOwnType()
        {
            string path = Path.Combine(_dir, "options.xml");
            new GameOptions.GameOptions { VSync = true, Multisampling = LauncherOptions.MultisampleMode.MSAA_4x }.Save(path);
            // Load would show its error in a modal box on any other root.
            Assert.Equal("LauncherOptions", XDocument.Load(path).Root.Name.LocalName);

            // The option types from the GameOptions assembly are passed so that Load can recreate
            // the subclass rather than the base type.
            var options = (GameOptions.GameOptions)LauncherOptions.Load(path, typeof(GameOptions.GameOptions).Assembly.GetTypes());

            Assert.True(options.VSync);
            Assert.Equal(LauncherOptions.MultisampleMode.MSAA_4x, options.Multisampling);
        }

        [Fact]
        public void FormShowsTitleAndOptions()
        {
            Launcher launcher = LoadLauncher();

            using (var form = new LauncherForm(launcher))
            {
                // Searches nested controls too; Single fails if the grid is missing or found more
                // than once.
                var grid = (PropertyGrid)form.Controls.Find("propertyGridOptions", true).Single();
                Assert.Equal("Test Launcher", form.Text);
                Assert.Same(launcher.Options, grid.SelectedObject);
            }
        }

        [Fact]
        public void ApplyOptionsFillsWindowedResolutionAndLanguage()
        {
            // The UI culture is saved and restored in finally so a failing assertion cannot leave
            // de-DE or ja-JP set for other tests.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            try
            {
                var options = new LauncherOptions { Fullscreen = false, Resolution = "1024x768" };
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                // Fullscreen false gives WINDOWED true, 1024x768 splits into WIDTH 1024 and HEIGHT
                // 768, and de-DE gives "ge".
                Assert.Equal("true 1024 768 ge", options.ApplyOptions("%WINDOWED% %WIDTH% %HEIGHT% %LANGUAGE%"));

                options.Fullscreen = true;
                CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
                // Fullscreen true gives WINDOWED false, and ja-JP yields "en" rather than a code
                // of its own.
                Assert.Equal("false en", options.ApplyOptions("%WINDOWED% %LANGUAGE%"));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void ResolutionsAreTheSizesOfTheDisplay()
        {
            var values = new LauncherOptions.VideoResolutionConverter().GetStandardValues(null);

            // The three screens give only two distinct sizes, so the repeated 1280x1024 must
            // appear once; sorting makes the check independent of the order returned.
            Assert.Equal(new[] { "1024x768", "1280x1024" }, values.Cast<string>().OrderBy(v => v));
        }
    }
}
