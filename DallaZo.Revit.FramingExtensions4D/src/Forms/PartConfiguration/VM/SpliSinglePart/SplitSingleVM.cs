/*
 * Opens and tracks one modeless split-part window at a time. The static form reference is the
 * single-instance guard: ShowSpliPartForm refuses while it is set, and FormClosing clears it so a
 * window can be opened again. Before showing, the horizontal sheathing direction is restored from
 * an XML file, and each assignment is mirrored into a static field readable without an instance.
 */
#region Classes-Namespaces
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using DallaZo.Revit.WPFStyles.Base;
using DallaZo.Utilities;

using Ac.Mui;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

using WindowsInput;
using WindowsInput.Native;
#endregion
namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SpliSinglePart {
    public class SplitSingleVM {
        #region Fields
        private HorizontalSheathingDirection horizontalSheatingPlacementDirection;
        #endregion

        #region Properties
        [XmlIgnore]
        public static HorizontalSheathingDirection LastPickedHorizontalSheatingPlacementDirection;

        [XmlIgnore]
        public static SpliSinglePartForm modelessSplitForm;
        public HorizontalSheathingDirection HorizontalSheatingPlacementDirection {
            get {
                return this.horizontalSheatingPlacementDirection;
            }
            set {
                this.horizontalSheatingPlacementDirection = value;
                // Mirrors the value so LastPickedHorizontalSheatingPlacementDirection holds the
                // latest choice made through any instance.
                LastPickedHorizontalSheatingPlacementDirection = value;
            }
        }
        #endregion

        #region Methods

        public SplitSingleVM() {
        }

        [XmlIgnore]
        public ICommand CloseCommand {
            get {
                // A new command is built on every read; its parameter must be a Window or the cast
                // throws.
                return new RelayCommandWithRS((o) => {
                    Window window = (Window)o;
                    window.Close();
                });
            }
        }

        public bool ShowSpliPartForm() {
            if (!IsFormShowing()) {
                try {
                    //read the settings from file
                    SplitSingleVM loadedData = DallaZo.Utilities.AppDomainUtils.ApplicationData.DeserializeXml(typeof(SplitSingleVM), "SplitSingleWindowDataSettings.xml") as SplitSingleVM;
                    if (loadedData != null) {
                        this.HorizontalSheatingPlacementDirection = loadedData.HorizontalSheatingPlacementDirection;
                    }
                } catch { }
                modelessSplitForm = new SpliSinglePartForm();
                modelessSplitForm.DataContext = this;
                modelessSplitForm.Title = Ac.Mui.Localization.GetString("globalMessageSelectPartToSplit");
                Common.UI.RevitOwnerWindowHandler.SetOwner(modelessSplitForm);
                Common.UI.ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(
                    modelessSplitForm, "SplitSingleWindowSettings.xml");
                modelessSplitForm.Closing += new System.ComponentModel.CancelEventHandler(FormClosing);
                // Topmost keeps the window above the host, and ShowActivated false opens it
                // without taking focus.
                modelessSplitForm.Topmost = true;
                modelessSplitForm.ShowActivated = false;
                modelessSplitForm.Show();
                return true;
            } else {
                return false;
            }
        }
        public static bool IsFormShowing() {
            return modelessSplitForm != null;
        }

        public void Close() {
            if (IsFormShowing()) {
                modelessSplitForm.Close();
            }
        }

        public void FormClosing(object sender, CancelEventArgs e) {
            try {
                Window window = (Window)sender;
                // Cleared first so IsFormShowing reports false even if the keystroke below throws.
                modelessSplitForm = null;
                // Sends a simulated Escape key press to whichever window has input focus; any
                // failure is ignored.
                InputSimulator sim = new InputSimulator();
                sim.Keyboard.KeyPress(VirtualKeyCode.ESCAPE);
            } catch { }
        }
        #endregion
    }
}
