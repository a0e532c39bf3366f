using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Settings95
{
    /// <summary>
    /// Lists the installed layouts with their indicators and edits the selected one; the caller
    /// saves the settings when the dialog returns OK.
    /// </summary>
    partial class MainForm : Form
    {
        // The layout being edited; null while the fields are being filled from it.
        private cLayout current = null;
        internal IPCWindow ipc;

        public MainForm()
        {
            InitializeComponent();
            foreach (UIntPtr id in Utils.GetKeyboardLayoutList(64))
            {
                cLayout l;
                if (!Settings.Layouts.TryGetValue(id, out l))
                    Settings.Layouts[id] = l = new cLayout(id);
                imageList.Images.Add(l.GetIcon());
                listLayouts.Items.Add(Utils.GetKL(id), imageList.Images.Count - 1).Tag = l;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ipc = new IPCWindow(this);
            if (listLayouts.Items.Count > 0)
                listLayouts.Items[0].Selected = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Mono's X11 driver cannot destroy a NativeWindow that is not a control's: there the
            // hidden window is only let go, and ends with the process.
            if (null == Type.GetType("Mono.Runtime"))
                ipc.DestroyHandle();
            else
                ipc.ReleaseHandle();
            base.OnFormClosed(e);
        }

        private void listLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            current = null;
            if (listLayouts.SelectedItems.Count == 0)
                return;
            cLayout l = (cLayout)listLayouts.SelectedItems[0].Tag;
            textSound.Text = l.strSound;
            checkClick.Checked = l.Click > 0;
            textIcon.Text = l.strIcon;
            hotKeyBox.Value = 0;
            foreach (KeyValuePair<uint, List<UIntPtr>> hotkey in Settings.Hotkeys.hotkeys)
                if (hotkey.Value.Contains(l.id))
                    hotKeyBox.Value = hotkey.Key;
            current = l;
        }

        /// <summary>
        /// Redraws the selected layout's icon in the list.
        /// </summary>
        private void UpdateIcon()
        {
            imageList.Images[listLayouts.SelectedItems[0].ImageIndex] = current.GetIcon();
            listLayouts.Invalidate();
        }

        private uint PickColor(uint color)
        {
            colorDialog.Color = Utils.Uint2Color(color);
            if (DialogResult.OK == colorDialog.ShowDialog(this))
                color = Utils.Color2Uint(colorDialog.Color);
            return color;
        }

        private void buttonTextColor_Click(object sender, EventArgs e)
        {
            if (current == null)
                return;
            current.dwTextColor = PickColor(current.dwTextColor);
            UpdateIcon();
        }

        private void buttonBackColor_Click(object sender, EventArgs e)
        {
            if (current == null)
                return;
            current.dwBackColor = PickColor(current.dwBackColor);
            UpdateIcon();
        }

        private void buttonIcon_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == openIconDialog.ShowDialog(this))
                textIcon.Text = openIconDialog.FileName;
        }

        private void Field_Changed(object sender, EventArgs e)
        {
            if (current == null)
                return;
            current.strSound = textSound.Text;
            current.Click = checkClick.Checked ? 1 : 0;
            current.strIcon = textIcon.Text;
            UpdateIcon();
        }

        /// <summary>
        /// A layout holds one hotkey at a time: it leaves its old one's list and, unless the
        /// hotkey was cleared, joins the new one's.
        /// </summary>
        private void hotKeyBox_TextChanged(object sender, EventArgs e)
        {
            if (current == null)
                return;
            foreach (List<UIntPtr> layouts in Settings.Hotkeys.hotkeys.Values)
                layouts.Remove(current.id);
            if (0 != hotKeyBox.Value)
                Settings.Hotkeys.Add(hotKeyBox.Value, current.id);
        }

        /// <summary>
        /// Hidden window of the open dialog, found by its caption; a second start of the program
        /// sends it WM_ACTIVATEPREV to bring the dialog to the front.
        /// </summary>
        internal class IPCWindow : NativeWindow
        {
            const string Caption = "Settings95 IPC 5D8D5156-B67F-42f3-A9DF-A8479EBC5E95";
            const int WM_ACTIVATEPREV = 0x8000 + 1;
            private MainForm form;

            public IPCWindow(MainForm form)
            {
                this.form = form;
                CreateParams cp = new CreateParams();
                cp.Caption = Caption;
                CreateHandle(cp);
            }

            protected override void WndProc(ref Message m)
            {
                if (WM_ACTIVATEPREV == m.Msg)
                {
                    if (FormWindowState.Minimized == form.WindowState)
                        form.WindowState = FormWindowState.Normal;
                    form.Activate();
                }
                else
                    base.WndProc(ref m);
            }

            public static void CallPrevInstance()
            {
                IntPtr hWnd = Utils.FindWindow(null, Caption);
                if (IntPtr.Zero == hWnd)
                    return;
                int pid = 0;
                Utils.GetWindowThreadProcessId(hWnd, ref pid);
                Utils.AllowSetForegroundWindow(pid);
                Utils.PostMessage(hWnd, WM_ACTIVATEPREV, 0, 0);
            }
        }
    }
}
