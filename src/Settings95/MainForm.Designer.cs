namespace Settings95
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listLayouts = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buttonTextColor = new System.Windows.Forms.Button();
            this.buttonBackColor = new System.Windows.Forms.Button();
            this.labelSound = new System.Windows.Forms.Label();
            this.textSound = new System.Windows.Forms.TextBox();
            this.checkClick = new System.Windows.Forms.CheckBox();
            this.labelIcon = new System.Windows.Forms.Label();
            this.textIcon = new System.Windows.Forms.TextBox();
            this.buttonIcon = new System.Windows.Forms.Button();
            this.labelHotKey = new System.Windows.Forms.Label();
            this.hotKeyBox = new Settings95.HotKeyBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.openIconDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            //
            // listLayouts
            //
            this.listLayouts.HideSelection = false;
            this.listLayouts.Location = new System.Drawing.Point(12, 12);
            this.listLayouts.MultiSelect = false;
            this.listLayouts.Size = new System.Drawing.Size(200, 240);
            this.listLayouts.SmallImageList = this.imageList;
            this.listLayouts.TabIndex = 0;
            this.listLayouts.View = System.Windows.Forms.View.List;
            this.listLayouts.SelectedIndexChanged += new System.EventHandler(this.listLayouts_SelectedIndexChanged);
            //
            // imageList
            //
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            //
            // buttonTextColor
            //
            this.buttonTextColor.Location = new System.Drawing.Point(224, 12);
            this.buttonTextColor.Size = new System.Drawing.Size(204, 23);
            this.buttonTextColor.TabIndex = 1;
            this.buttonTextColor.Text = "Text colour...";
            this.buttonTextColor.Click += new System.EventHandler(this.buttonTextColor_Click);
            //
            // buttonBackColor
            //
            this.buttonBackColor.Location = new System.Drawing.Point(224, 41);
            this.buttonBackColor.Size = new System.Drawing.Size(204, 23);
            this.buttonBackColor.TabIndex = 2;
            this.buttonBackColor.Text = "Background colour...";
            this.buttonBackColor.Click += new System.EventHandler(this.buttonBackColor_Click);
            //
            // labelSound
            //
            this.labelSound.AutoSize = true;
            this.labelSound.Location = new System.Drawing.Point(224, 77);
            this.labelSound.Text = "Sound:";
            //
            // textSound
            //
            this.textSound.Location = new System.Drawing.Point(300, 74);
            this.textSound.Size = new System.Drawing.Size(128, 20);
            this.textSound.TabIndex = 3;
            this.textSound.TextChanged += new System.EventHandler(this.Field_Changed);
            //
            // checkClick
            //
            this.checkClick.AutoSize = true;
            this.checkClick.Location = new System.Drawing.Point(224, 102);
            this.checkClick.TabIndex = 4;
            this.checkClick.Text = "Click";
            this.checkClick.CheckedChanged += new System.EventHandler(this.Field_Changed);
            //
            // labelIcon
            //
            this.labelIcon.AutoSize = true;
            this.labelIcon.Location = new System.Drawing.Point(224, 132);
            this.labelIcon.Text = "Icon file:";
            //
            // textIcon
            //
            this.textIcon.Location = new System.Drawing.Point(224, 150);
            this.textIcon.Size = new System.Drawing.Size(172, 20);
            this.textIcon.TabIndex = 5;
            this.textIcon.TextChanged += new System.EventHandler(this.Field_Changed);
            //
            // buttonIcon
            //
            this.buttonIcon.Location = new System.Drawing.Point(402, 148);
            this.buttonIcon.Size = new System.Drawing.Size(26, 23);
            this.buttonIcon.TabIndex = 6;
            this.buttonIcon.Text = "...";
            this.buttonIcon.Click += new System.EventHandler(this.buttonIcon_Click);
            //
            // labelHotKey
            //
            this.labelHotKey.AutoSize = true;
            this.labelHotKey.Location = new System.Drawing.Point(224, 182);
            this.labelHotKey.Text = "Hotkey:";
            //
            // hotKeyBox
            //
            this.hotKeyBox.Location = new System.Drawing.Point(224, 200);
            this.hotKeyBox.Size = new System.Drawing.Size(204, 20);
            this.hotKeyBox.TabIndex = 7;
            this.hotKeyBox.TextChanged += new System.EventHandler(this.hotKeyBox_TextChanged);
            //
            // buttonOK
            //
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(272, 265);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(353, 265);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            //
            // openIconDialog
            //
            this.openIconDialog.Filter = "Icons (*.ico)|*.ico|All files (*.*)|*.*";
            //
            // MainForm
            //
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(440, 300);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.listLayouts, this.buttonTextColor, this.buttonBackColor, this.labelSound,
                this.textSound, this.checkClick, this.labelIcon, this.textIcon, this.buttonIcon,
                this.labelHotKey, this.hotKeyBox, this.buttonOK, this.buttonCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listLayouts;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button buttonTextColor;
        private System.Windows.Forms.Button buttonBackColor;
        private System.Windows.Forms.Label labelSound;
        private System.Windows.Forms.TextBox textSound;
        private System.Windows.Forms.CheckBox checkClick;
        private System.Windows.Forms.Label labelIcon;
        private System.Windows.Forms.TextBox textIcon;
        private System.Windows.Forms.Button buttonIcon;
        private System.Windows.Forms.Label labelHotKey;
        private HotKeyBox hotKeyBox;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.OpenFileDialog openIconDialog;
    }
}
