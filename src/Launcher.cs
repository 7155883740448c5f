using System;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

namespace Launcher
{
    /// <summary>
    /// The C# launcher.
    /// </summary>
	[Serializable]
    public class Launcher
    {
        /// <summary>
        /// Kept out of launcher.xml (see Options), and loaded from and saved to the user's
        /// Documents folder.
        /// </summary>
        private LauncherOptions _options;
        private Process _gameProcess;


        /// <summary>
        /// Loads the launcher.xml file from the application directory and
        /// loads or creates the game specific options stored in the user's
        /// documents folder as options.xml.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>The launcher object.</returns>
        public static Launcher Load(string filename)
        {
            // Stays null if reading launcher.xml throws. A missing file instead falls back to a
            // default Launcher below.
            Launcher launcher = null;

            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(Launcher));
                string path;

                var currentCulture = Thread.CurrentThread.CurrentCulture;
                var extension = Path.GetExtension(filename);
                // The two-letter code of the current culture picks a localized file first, e.g.
                // "launcher.xml" with "de" becomes "launcher_de.xml".
                var localizedFilename = Path.GetFileNameWithoutExtension(filename) + "_" + currentCulture.TwoLetterISOLanguageName + extension;

                // Check if we have a localized version. If we don't check
                // for the default version.
                if (!File.Exists((!Path.IsPathRooted(localizedFilename)) ? Path.Combine(Application.StartupPath, localizedFilename) : localizedFilename))
                    localizedFilename = filename;

                // Relative names are resolved against the application folder, not Documents.
                path = (!Path.IsPathRooted(localizedFilename))
                    ? Path.Combine(Application.StartupPath, localizedFilename)
                    : localizedFilename;
                if (File.Exists(path))
                {
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        launcher = (Launcher)reader.Deserialize(xmlReader);
                        stream.Close();
                    }
                }

                // Fallback in case of failing...
                if (launcher == null)
                    launcher = new Launcher();

                // Create some default options
                Assembly refassy = null;
                try
                {
                    // LoadFile needs a full path, so a relative OptionsAssembly is resolved against
                    // the application folder. A null or missing one is ignored, and only the base
                    // options class is used.
                    refassy = Assembly.LoadFile((!Path.IsPathRooted(launcher.OptionsAssembly))
                        ? Path.Combine(Application.StartupPath, launcher.OptionsAssembly)
                        : launcher.OptionsAssembly);
                }
                catch (Exception) { }
                // Options live in "<Documents>\GameTitle\options.xml". The assembly's types are
                // passed so that a saved subclass can be read back.
                launcher._options = LauncherOptions.Load(launcher.GameTitle + "\\options.xml", (refassy != null) ? refassy.GetTypes() : null);
                if (launcher._options == null)
                {
                    // With no saved options, the first subclass of LauncherOptions in the
                    // assembly's type order is created, otherwise the base class. It needs a
                    // public parameterless constructor.
                    Type useOptionsClass = typeof(LauncherOptions);
                    if (refassy != null)
                    {
                        foreach (Type derived in refassy.GetTypes())
                        {
                            if (derived.IsSubclassOf(typeof(LauncherOptions)))
                            {
                                useOptionsClass = derived;
                                break;
                            }
                        }
                    }
                    launcher._options = (LauncherOptions)System.Activator.CreateInstance(useOptionsClass);
                }

            }
            catch (Exception e)
            {
                // Any error is shown, and the returned launcher may then be null or lack options.
                MessageBox.Show(e.Message, "Launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return launcher;
        }

        /// <summary>
        /// Stores the game specific options in the user's documents folder.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>True if launcher was saved.</returns>
        public bool Save(string filename)
        {
            bool success = false;
            try
            {
                XmlSerializer writer = new XmlSerializer(typeof(Launcher));
                string path = (!Path.IsPathRooted(filename))
                    ? Path.Combine(Application.StartupPath, filename)
                    : filename;
                // The options go to the same Documents path that Load reads them from.
                if (_options != null) success = _options.Save(this.GameTitle + "\\options.xml");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return success;
        }

        /// <summary>
        /// Gets or sets the filename of the banner.
        /// </summary>
        public string BannerFilename
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filename of the Icon.
        /// </summary>
        public string IconFilename
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string LauncherTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string GameTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the config template file.
        /// </summary>
        public string ConfigTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the configuration filename.
        /// </summary>
        public string ConfigFilename
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the game executable.
        /// </summary>
        public string GameExecutable
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the the options assembly. The file-name of the game-specific
        /// DLL with the XmlSerialized launcher options.
        /// </summary>
        public string OptionsAssembly
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Launcher options.
        /// </summary>
        [XmlIgnore()]
        public LauncherOptions Options
        {
            // Read-only and excluded from XML, so launcher.xml never carries user options.
            get
            {
                return this._options;
            }
        }

        /// <summary>
        /// Determines whether the game is running.
        /// </summary>
        /// <returns>True if game is running.</returns>
        public bool IsGameRunning()
        {
            // Only a process started by this instance is tracked. A game started elsewhere counts
            // as not running.
            return (_gameProcess != null && !this._gameProcess.HasExited);
        }

        /// <summary>
        /// Determines whether a config file exists.
        /// </summary>
        /// <returns>True if config file exists.</returns>
        public bool ExistsConfigFile()
        {
            // Must resolve the same path LaunchGame writes to. A relative name goes under
            // "<Documents>\GameTitle\", and a rooted one is used unchanged.
            string path = (!Path.IsPathRooted(this.ConfigFilename))
                     ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), this.GameTitle + "\\" + this.ConfigFilename)
                     : this.ConfigFilename;
            return File.Exists(path);
        }

        /// <summary>
        /// Launches the game using the options configured.
        /// </summary>
        public void LaunchGame()
        {
            // Returns early so that a second call while the game runs neither rewrites its config
            // nor starts another copy.
            if (this.IsGameRunning()) 
                return;

            try
            {
                string config = "";
                // The template is read from the application folder, while the filled config goes
                // to Documents.
                string configTemplatePath = (!Path.IsPathRooted(this.ConfigTemplate))
                    ? Path.Combine(Application.StartupPath, this.ConfigTemplate)
                    : this.ConfigTemplate;
                using (TextReader fs = File.OpenText(configTemplatePath))
                {
                    config = fs.ReadToEnd();
                    fs.Close();
                }

                // Apply options
                config = _options.ApplyOptions(config);

                // Store the new configuration file.
                string configPath = (!Path.IsPathRooted(this.ConfigFilename))
                    ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), this.GameTitle + "\\" + this.ConfigFilename)
                    : this.ConfigFilename;
                // The trailing backslash makes Directory the config folder itself. That folder may
                // not exist before the first launch.
                FileInfo file = new FileInfo(Path.GetDirectoryName(configPath) + "\\");

                // Check if the configuration directory exists
                if (!file.Directory.Exists)
                {
                    Directory.CreateDirectory(file.DirectoryName);
                }
       
                // CreateText overwrites any previous config on every launch.
                using (TextWriter fs = File.CreateText(configPath))
                {
                    fs.Write(config);
                    fs.Close();
                }
                
                // Launch the game with the specified options
                string gamePath = (!Path.IsPathRooted(this.GameExecutable))
                    ? Path.Combine(Application.StartupPath, this.GameExecutable)
                    : this.GameExecutable;
                // The game is started without arguments, and the launcher does not wait for it to
                // exit.
                ProcessStartInfo psi = new ProcessStartInfo(gamePath);
                _gameProcess = Process.Start(psi);
            }
            catch (Exception e)
            {
                // Any failure stops the remaining steps. A missing template writes nothing and
                // starts nothing, while a failed start leaves the new config in place.
                MessageBox.Show(e.Message, "Launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
