using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace Launcher
{
    /// <summary>
    /// Launcher options.
    /// This class holds the options for the launcher. Additionally,
    /// when you are making a derived class for customization, you
    /// should annotate your properties with the following attributes:
    /// 
    /// [Category] - your properties will be categorized into a tree, 
    /// and this attribute determines the root node of the tree.
    /// 
    /// [DisplayName] - this is the name shown in the description box.
    /// 
    /// [Description] - this is the description shown in the description
    /// box for the property.
    /// </summary>
	[Serializable]
    public class LauncherOptions
    {
        /// <summary>
        /// Constructs a new LauncherOptions object. This code
        /// initializes options with these defaults:
        /// 
        /// Fullscreen: true
        /// Resolution: 1280x720
        /// </summary>
        public LauncherOptions()
        {
            // Defaults apply only when no options file is read. The deserializer runs this
            // constructor first and then overwrites every property found in the file.
            Fullscreen = true;
            Resolution = "1280x720";
        }

        /// <summary>
        /// Loads the options file from the user's documents folder.
        /// </summary>
        /// <param name="filename">The name of the options file.</param>
        /// <returns>A LauncherOptions object.</returns>
        public static LauncherOptions Load(string filename, Type[] extraTypes)
        {
            // Stays null when the file is missing, when its folder had to be created, or on any
            // error, so callers must supply their own default.
            LauncherOptions options = null;

            try
            {
                XmlSerializer reader = null;
                // Extra types let the serializer accept an element written for a subclass of
                // LauncherOptions, such as one defined in a game-specific assembly.
                if (extraTypes != null)
                    reader = new XmlSerializer(typeof(LauncherOptions), extraTypes);
                else
                    reader = new XmlSerializer(typeof(LauncherOptions));

                // A relative name is resolved under the user's Documents folder, e.g.
                // "Game\options.xml" becomes "<Documents>\Game\options.xml". A rooted name is used
                // unchanged.
                string path = (!Path.IsPathRooted(filename))
                    ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename)
                    : filename;
                // The trailing backslash makes the options file's own folder the Directory of this
                // FileInfo, rather than its parent.
                FileInfo file = new FileInfo(Path.GetDirectoryName(path) + "\\");

                // A missing folder means no file can exist yet, so the folder is created for the
                // later Save and nothing is read.
                if (!file.Directory.Exists)
                {
                    Directory.CreateDirectory(file.DirectoryName);
                }
                else if (File.Exists(path)) 
                {
                    // DTDs are refused and no resolver is used, so such a file fails here and is
                    // reported like any other read error.
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        options = (LauncherOptions)reader.Deserialize(xmlReader);
                        stream.Close();
                    }
                }
                
            }
            catch (Exception e)
            {
                // Errors are reported to the user and null is returned instead of throwing.
                MessageBox.Show(e.Message, "Launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return options;
        }

        /// <summary>
        /// Saves the launcher options to the user's documents folder.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>True if it successfully saved; otherwise false.</returns>
        public bool Save(string filename)
        {
            bool success = false;
            try
            {
                // The runtime type is an extra type of the base, so that a derived options class
                // is written with all its properties as <LauncherOptions xsi:type="...">, which
                // Load reads back.
                XmlSerializer writer = new XmlSerializer(typeof(LauncherOptions), new Type[] { this.GetType() });
                // Uses the same path rule as Load. The folder is created by Load, not here, so
                // saving into a folder that does not exist fails and returns false.
                string path = (!Path.IsPathRooted(filename))
                    ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename)
                    : filename;
                // StreamWriter creates the file or overwrites an existing one.
                using (TextWriter stream = new StreamWriter(path))
                {
                    writer.Serialize(stream, this);
                    stream.Close();
                    success = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return success;
        }

        /// <summary>
        /// Applies the options to the game configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns>The new configuration string.</returns>
        public virtual string ApplyOptions(string config)
        {
            // Apply video settings
            config = config.Replace("%WINDOWED%", (Fullscreen) ? "false" : "true");

            // Resolution must be "widthxheight", e.g. "1920x1080" gives %WIDTH% "1920" and
            // %HEIGHT% "1080". A value with no 'x' leaves one part, and the %HEIGHT% lookup then
            // throws. Replace is case-sensitive and hits every occurrence.
            var resolution = Resolution.Split(new char[] { 'x' }, StringSplitOptions.RemoveEmptyEntries);
            config = config.Replace("%WIDTH%", resolution[0]);
            config = config.Replace("%HEIGHT%", resolution[1]);

            // Apply localization settings
            var language = "en";
            // The UI culture picks the game language, not the formatting culture.
            var currentCulture = System.Globalization.CultureInfo.CurrentUICulture;
            // Maps ISO 639-1 codes to the game's own codes, which differ for some languages (e.g.
            // "de" gives "ge", "sv" gives "sw"). Any unlisted language keeps "en".
            switch (currentCulture.TwoLetterISOLanguageName)
            {
                case "da": language = "da"; break;
                case "nl": language = "du"; break;
                case "en": language = "en"; break;
                case "fi": language = "fi"; break;
                case "fr": language = "fr"; break;
                case "de": language = "ge"; break;
                case "it": language = "it"; break;
                case "no": language = "no"; break;
                case "pt": language = "pt"; break;
                case "es": language = "sp"; break;
                case "sv": language = "sw"; break;
                case "ru": language = "ru"; break;
            }
            config = config.Replace("%LANGUAGE%", language);

            return config;
        }

        /// <summary>
        /// Each Localized attribute takes a key from Resources, and the text shown in the property
        /// grid is looked up under that key.
        /// </summary>
        [LocalizedDescription("ID_DESC_FULLSCREEN")]
        [LocalizedDisplayName("ID_NAME_FULLSCREEN")]
        [LocalizedCategory("ID_CAT_VIDEO")]
        public bool Fullscreen { get; set; }

        /// <summary>
        /// The converter limits this property to the resolutions offered by the current display.
        /// </summary>
        [LocalizedDescription("ID_DESC_RESOLUTION")]
        [LocalizedCategory("ID_CAT_VIDEO")]
        [TypeConverter(typeof(VideoResolutionConverter))]
        [LocalizedDisplayName("ID_NAME_RESOLUTION")]
        public string Resolution {get; set;}


        /// <summary>
        /// Values equal the number of samples per pixel, with 0 for off.
        /// </summary>
        public enum MultisampleMode
        {
            Off = 0,
            MSAA_2x = 2,
            MSAA_4x = 4,
            MSAA_8x = 8
        }

        public enum TextureFilterMode
        {
            FILTER_MIN_MAG_MIP_POINT = 0,
            FILTER_MIN_MAG_POINT_MIP_LINEAR = 1,
            FILTER_MIN_POINT_MAG_LINEAR_MIP_POINT = 2, 
            FILTER_MIN_POINT_MAG_MIP_LINEAR = 3,
            FILTER_MIN_LINEAR_MAG_MIP_POINT = 4,
            FILTER_MIN_LINEAR_MAG_POINT_MIP_LINEAR = 5,
            FILTER_MIN_MAG_LINEAR_MIP_POINT = 6,
            FILTER_MIN_MAG_MIP_LINEAR = 7,
            FILTER_ANISOTROPIC = 8
        }



        /// <summary>
        /// The structure used with the user32.dll:EnumDisplaySettings function.
        /// </summary>
        public struct DEVMODE
        {
            /// <summary>
            /// Field order, types and the fixed 32-character strings mirror the native DEVMODE
            /// layout. Reordering or resizing fields breaks the data filled in by
            /// EnumDisplaySettings.
            /// </summary>
            private const int CCHDEVICENAME = 32;
            private const int CCHFORMNAME = 32;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public ScreenOrientation dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        };


        /// <summary>
        /// Display settings of current device and current settings.
        /// </summary>
        const int ENUM_CURRENT_SETTINGS = -1;

        /// <summary>
        /// Enumerates the display modes of a display device.
        /// </summary>
        /// <param name="deviceName">The name of the device.</param>
        /// <param name="modeNum">The mode number.</param>
        /// <param name="devMode">The DEVMODE.</param>
        /// <returns>True if successful.</returns>
        [DllImport("user32.dll")]
        public static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        /// <summary>
        /// Display settings in registry, probably not what you want.
        /// </summary>
        const int ENUM_REGISTRY_SETTINGS = -2;

        /// <summary>
        /// Converts supported video resolutions to "widthxheight" form.
        /// </summary>
        public class VideoResolutionConverter : StringConverter
        {
            /// <summary>
            /// Returns a collection of standard values for the data type this converter is designed for when provided
            /// with a format context.
            /// </summary>
            /// <param name="context"></param>
            /// <returns>
            /// A System.Collections.ICollection that holds a standard set of valid values, or
            /// null if the data type does not support a standard set of values.
            /// </returns>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // A display lists each size once per colour depth and refresh rate, so a set keeps
                // each "widthxheight" only once. Its order is not sorted.
                var set = new HashSet<string>();

                LauncherOptions.DEVMODE devMode = new LauncherOptions.DEVMODE();
                // EnumDisplaySettings fails unless dmSize holds the structure's size.
                devMode.dmSize = (short)Marshal.SizeOf(typeof(LauncherOptions.DEVMODE));
                int i = 0;
                // A null device name means the current display. Mode numbers start at 0, and the
                // loop ends at the first number the call rejects.
                while (LauncherOptions.EnumDisplaySettings(null, i, ref devMode))
                {
                    set.Add(devMode.dmPelsWidth + "x" + devMode.dmPelsHeight);
                    i++;
                }
                
                return new TypeConverter.StandardValuesCollection(set.ToArray());
            }

            /// <summary>
            /// Returns whether the collection of standard values returned 
            /// from GetStandardValues is an exclusive list of possible values, 
            /// using the specified context.
            /// </summary>
            /// <param name="context"></param>
            /// <returns>
            /// true if the System.Windows.Forms.ComboBox.ObjectCollection.GetStandardValues
            /// method returns an exhaustive list of possible values; false if other values are
            /// possible.
            /// </returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values make the grid offer only a drop-down list, so a resolution
                // cannot be typed in freely.
                return true;
            }

            /// <summary>
            /// Returns whether this object supports a standard set of values that can
            /// be picked from a list, using the specified context.
            /// </summary>
            /// <param name="context"></param>
            /// <returns>
            /// true if System.Windows.Forms.ComboBox.ObjectCollection.GetStandardValuesSupported
            /// should be called to find a common set of values the object supports; otherwise,
            /// false.
            /// </returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

        }
    }
}
