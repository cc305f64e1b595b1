/*
 * A calibration panel that lets the user back up protocols to a file and restore them from one,
 * through hardware interfaces fetched in Activate. Activate must run before either button is
 * clicked, because both handlers use the fields it fills. Restoring asks for confirmation, formats
 * the data card while a splash is shown, then restores from the chosen file.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.UI;
using ZenveNo.UI.CalibrationUi;
using System.ComponentModel;

namespace ZALNERO.Titan.CalibrationTitan.Miscellaneous
{
    public class ProtocolBackup : CalibrationControl, ICalibrationControl
    {
        IProtocolList protocolList;
        IDataManagement dataManger;

        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Button buttonBackupProtocol;
        private ZenveNo.UI.Button buttonRestoreProtocols;
        private ZenveNo.UI.GroupBox groupBox1;

        public ProtocolBackup()
        {
            InitializeComponent();
        }

        public void Activate(IGeneralHardware hardware)
        {
            protocolList = hardware.GetInterface<IProtocolList>();
            dataManger = hardware.GetInterface<IDataManagement>();
        }


        public event ValuesChangedDelegate ValuesChanged;



        public override string ToString()
        {
            return Properties.Resources.BackupProtocol;
        }

        private void buttonBackupProtocol_Click(object sender, EventArgs e)
        {
            string fileName = GetFileName(true);
            if (fileName != null)
            {
                protocolList.BackupProtocols(fileName);
            }
        }

        /// <summary>
        /// The flag sets two opposite dialog options: true (backup) asks before overwriting and
        /// accepts a new name, while false (restore) demands an existing file. A cancelled dialog
        /// returns null, which both handlers take as a cancel.
        /// </summary>
        string GetFileName(bool promptForOverwirte)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "Bak (*.bak)|*.*";
            fileDialog.DefaultExt = "bak";
            fileDialog.OverwritePrompt = promptForOverwirte;
            fileDialog.CheckFileExists = !promptForOverwirte;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return fileDialog.FileName;
            }
            return null;
        }
         
        private void buttonRestoreProtocols_Click(object sender, EventArgs e)
        {
            Splash formLabeles = new Splash(this.ParentForm, Properties.Resources.Formatting);

            if (ZenveNo.UI.MessageBox.Show(Properties.Resources.DeleteData,
                Properties.Resources.Overwrite,
                 MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string fileName = GetFileName(false);

                if (fileName != null)
                {
                    formLabeles.Show();
                    // The card is formatted before the restore, so existing data is erased first,
                    // and the splash closes once formatting ends, before the restore runs.
                    dataManger.FormatDataCard();
                    formLabeles.Close();
                    protocolList.RestoreProtocols(fileName);
                }
            }
        }

        /// <summary>
        /// Designer components are disposed only on an explicit dispose, then the base class cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts both buttons in the group box and wires each Click to its handler, with text and
        /// layout taken from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolBackup));
            this.buttonRestoreProtocols = new ZenveNo.UI.Button();
            this.buttonBackupProtocol = new ZenveNo.UI.Button();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRestoreProtocols
            // 
            this.buttonRestoreProtocols.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonRestoreProtocols, "buttonRestoreProtocols");
            this.buttonRestoreProtocols.Name = "buttonRestoreProtocols";
            this.buttonRestoreProtocols.Click += new System.EventHandler(this.buttonRestoreProtocols_Click);
            // 
            // buttonBackupProtocol
            // 
            this.buttonBackupProtocol.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonBackupProtocol, "buttonBackupProtocol");
            this.buttonBackupProtocol.Name = "buttonBackupProtocol";
            this.buttonBackupProtocol.Click += new System.EventHandler(this.buttonBackupProtocol_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.buttonBackupProtocol);
            this.groupBox1.Controls.Add(this.buttonRestoreProtocols);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ProtocolBackup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "ProtocolBackup";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
