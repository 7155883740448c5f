using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Launcher;

namespace Launcher
{
    /// <summary>
    /// The WinForms main form class for the Launcher.
    /// </summary>
    public partial class LauncherForm : Form
    {
        private Launcher _launcher;

        /// <summary>
        /// Initializes a new instance of the LauncherForm class.
        /// </summary>
        public LauncherForm(Launcher launcher = null)
        {
            // Controls must exist before the launcher values are assigned below.
            InitializeComponent();
            if (launcher != null)
            {
                _launcher = launcher;
            }
            else
            {
                // Load returns null if launcher.xml cannot be read. The first member access below
                // then throws and the error is shown, and both handlers check for null.
                _launcher = Launcher.Load("launcher.xml");
            }

            try
            {
                // Setup the launcher UI and data bindings
                this.Text = _launcher.LauncherTitle;
                this.propertyGridOptions.SelectedObject = _launcher.Options;
                // Relative names are resolved against the application folder, as in Launcher.
                Icon = new Icon((!Path.IsPathRooted(_launcher.IconFilename)) ? Path.Combine(Application.StartupPath, _launcher.IconFilename) : _launcher.IconFilename);
                pictureBoxBanner.Load((!Path.IsPathRooted(_launcher.BannerFilename)) ? Path.Combine(Application.StartupPath, _launcher.BannerFilename) : _launcher.BannerFilename);
                // The form is widened to fit the banner but never narrowed, and the banner row is
                // sized to the image height.
                this.Width = Math.Max(pictureBoxBanner.Image.Width, this.Width);
                this.pictureBoxBanner.Height = pictureBoxBanner.Image.Height;
                this.tableLayoutPanel1.PerformLayout();
            }
            catch (Exception e)
            {
                // There is something wrong with the launcher setup...
                MessageBox.Show(e.Message, "Launcher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called when a form with this event handler closes. This method
        /// saves the launcher options.
        /// </summary>
        /// <param name="sender">The object that signalled this callback.</param>
        /// <param name="e">The event arguments.</param>
        private void LauncherForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Store the user's options
            if (_launcher != null) _launcher.Save("launcher.xml");
        }

        /// <summary>
        /// Called when the Play button is pressed. The function disables the button,
        /// launches the game, then closes the dialog.
        /// </summary>
        /// <param name="sender">The object that signalled this callback.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonPlay_Click(object sender, EventArgs e)
        {
            // Launch the game and close the dialog
            if (_launcher != null)
            {
                // Disabling the button blocks a second click before Close. Close raises
                // FormClosed, which saves the options after the game has started.
                this.buttonPlay.Enabled = false;
                _launcher.LaunchGame();
            }
            this.Close();
        }
    }
}
