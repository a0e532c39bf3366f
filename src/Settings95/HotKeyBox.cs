/*
 * Turns a text box into a hotkey picker. Typing and clicks are ignored. While its form is active,
 * the box registers its handle with Utils.SetReceiver and shows the key combinations that arrive
 * by window message, keeping them in Value. A timer rechecks this and releases the receiver
 * otherwise.
 */
using System;
using System.Windows.Forms;

namespace Settings95
{
    internal class HotKeyBox : TextBox
    {
        public HotKeyBox()
        {
            timer1.Tick += new EventHandler(timer1_Tick);
        }
        protected override void Dispose(bool disposing)
        {
            timer1.Stop();
            base.Dispose(disposing);
        }

        private bool bFocused = false;
        private int m_nKeys = 0;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Swallows every character, so Text changes only through Value and WndProc.
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {}
        protected override void OnMouseUp(MouseEventArgs mevent)
        {}
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            OnFocus(true);
            timer1.Start();
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            timer1.Stop();
            OnFocus(false);
        }
        void OnFocus(bool b)
        {
            // bFocused makes repeated calls with an unchanged state no-ops, so timer ticks do not
            // re-register the handle each time.
            lock (this)
            {
                if (bFocused == b)
                    return;
                bFocused = b;
            }
            if (b)
                Utils.SetReceiver(Handle);
            else
                Utils.SetReceiver(IntPtr.Zero);
        }

        private delegate void VoidDelegate();

        private void timer1_Tick(object sender, EventArgs e)
        {
            OnFocus(Form.ActiveForm == GetContainerControl());
        }

        private Timer timer1 = new Timer();
        private DateTime dtLast = new DateTime();

        private uint dwKeys = 0;
        internal uint Value
        {
            get { return dwKeys; }
            set
            {
                dwKeys = value;
                Text = Utils.GetKeysNames(dwKeys, out m_nKeys);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Message 0x046C carries the packed combination in LParam. The values 1 and 15 are
            // special: 1 clears the box and 15 moves focus to the next control.
            if (0x046C == m.Msg)
            {
                if (1 == (int)m.LParam)
                    Value = 0;
                else if (15 == (int)m.LParam)
                    Parent.SelectNextControl (this, true, false, false, false);
                else
                {
                    int nKeys;
                    string s = Utils.GetKeysNames((uint)m.LParam, out nKeys);
                    // A combination is accepted when it has more keys than the one shown, or
                    // repeats it, and this opens a one-second window. For example, after Ctrl+Alt
                    // (2 keys), a one-key report within that second is ignored, so releasing keys
                    // one by one keeps the full combination displayed.
                    if (nKeys > m_nKeys || (nKeys == m_nKeys && Text == s))
                    {
                        m_nKeys = nKeys;
                        dtLast = DateTime.UtcNow.AddSeconds(1.0);
                        Value = (uint)m.LParam;
                    }
                    else
                    {
                        // An empty report keeps the text but closes the window, so the next
                        // smaller combination is accepted at once.
                        if (0 == nKeys)
                        {
                            dtLast = DateTime.MinValue;
                            return;
                        }
                        if (DateTime.UtcNow < dtLast) return;
                        Value = (uint)m.LParam;
                    }
                    Text = s;
                }
            }
            else
                base.WndProc(ref m);
        }
    }
}
