// Stand-in for a game's options DLL (launcher.xml's OptionsAssembly); not part of the launcher.
// It holds the one LauncherOptions subclass that Launcher.Load creates from it.
using Launcher;

namespace GameOptions
{
    public class GameOptions : LauncherOptions
    {
        [LocalizedDescription("ID_DESC_VSYNC")]
        [LocalizedDisplayName("ID_NAME_VSYNC")]
        [LocalizedCategory("ID_CAT_ADVANCED")]
        public bool VSync { get; set; }

        [LocalizedDescription("ID_DESC_MULTISAMPLING")]
        [LocalizedDisplayName("ID_NAME_MULTISAMPLING")]
        [LocalizedCategory("ID_CAT_ADVANCED")]
        public MultisampleMode Multisampling { get; set; }

        public override string ApplyOptions(string config)
        {
            config = config.Replace("%VSYNC%", (VSync) ? "true" : "false");
            config = config.Replace("%MULTISAMPLING%", ((int)Multisampling).ToString());
            return base.ApplyOptions(config);
        }
    }
}
