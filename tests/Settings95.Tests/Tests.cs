/*
 * xUnit tests that drive the Windows Forms code inside the test process. They start Program.Main
 * by reflection or open MainForm, work its controls either from a timer tick inside the running
 * message loop or on a form shown modelessly, and feed window messages straight to control
 * handles. They then check the dialog text, the static Settings state and the XML file written to
 * disk. Every test points the settings folder at a new temporary directory, so each one starts
 * with no settings file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Settings95;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because they share the environment variable, the static Settings and the
/// open-forms list of one process.
/// </summary>
public class Tests
{
    /// <summary>
    /// Ctrl | Shift &lt;&lt; 10 packs the two keys into one value: 0x1D | 0x2A &lt;&lt; 10 = 0x1D |
    /// 0xA800 = 0xA81D, which the file stores as 0000A81D.
    /// </summary>
    const uint Ctrl = 0x1D, Shift = 0x2A;
    static readonly UIntPtr English = (UIntPtr)0x04090409u, Russian = (UIntPtr)0x04190419u;
    readonly string settingsFile;

    // Each test gets an empty settings folder of its own (Mono takes it from XDG_DATA_HOME).
    public Tests()
    {
        string home = Path.Combine(Path.GetTempPath(), "Settings95.Tests." + Guid.NewGuid());
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        settingsFile = Path.Combine(home, "Ruslat95", "Settings.xml");
    }

    // Sends a window message in the process, as Windows would deliver it.
    static void Send(IntPtr hWnd, int msg, uint lParam)
    {
        // Reaches the non-public static XplatUI.SendMessage of the Windows Forms assembly by
        // reflection and converts msg to its internal Msg enum, so the tests can check the result
        // right after Send.
        Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
        Type msgType = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
        xplat.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null)
            .Invoke(null, new object[] { hWnd, Enum.ToObject(msgType, msg), IntPtr.Zero, (IntPtr)lParam });
    }

    // Runs act on the first tick of the message loop that the code under test starts.
    static void OnceShown(Action act)
    {
        Timer timer = new Timer();
        timer.Interval = 200;
        // Stopping first makes act run once even if it opens a modal loop. A Windows Forms timer
        // ticks only while some message loop runs, so act fires inside the loop that the code
        // under test starts.
        timer.Tick += delegate { timer.Stop(); act(); };
        timer.Start();
    }

    // Program.Main as a user starts it (once a process: it holds the single-instance mutex
    // to the end); act works the dialog and closes it.
    static void RunProgram(Action<MainForm> act)
    {
        // Registered before Main so the tick lands in Main's own loop. Single throws unless
        // exactly one MainForm is open.
        OnceShown(() => act(Application.OpenForms.OfType<MainForm>().Single()));
        typeof(MainForm).Assembly.GetType("Settings95.Program")
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    // The window manager answers in its own time: pumps messages until cond holds, or 3 s.
    static bool WaitFor(Func<bool> cond)
    {
        // 150 rounds of 20 ms give the 3 s limit. cond is checked once more at the end, so a
        // timeout returns false.
        for (int i = 0; i < 150 && !cond(); i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return cond();
    }

    static T Find<T>(Form form)
    {
        return form.Controls.OfType<T>().Single();
    }

    [Fact]
    public void ProgramListsTheInstalledLayoutsByNameAndCancelSavesNothing()
    {
        string[] names = null;
        RunProgram(form =>
        {
            names = Find<ListView>(form).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            ((Button)form.CancelButton).PerformClick();
        });
        // Expects the list in this order and, after Cancel, no settings file at all.
        Assert.Equal(new[] { "English (United States)", "Russian" }, names);
        Assert.False(File.Exists(settingsFile));
    }

    [Fact]
    public void HotkeyFromTheHookIsSavedUnderTheLayoutOnOK()
    {
        string shown = null;
        Settings.Load();
        using (MainForm form = new MainForm())
        {
            OnceShown(() =>
            {
                Find<ListView>(form).Items[1].Selected = true;
                HotKeyBox box = Find<HotKeyBox>(form);
                Send(box.Handle, 0x046C, Ctrl | Shift << 10);
                shown = box.Text;
                ((Button)form.AcceptButton).PerformClick();
            });
            // The timer's click closes ShowDialog with OK, so the OK branch runs before the file
            // is read.
            if (DialogResult.OK == form.ShowDialog())
                Program.RestartRuslat();
        }
        Assert.Equal("Shift + Ctrl", shown);
        XmlDocument doc = new XmlDocument();
        doc.Load(settingsFile);
        XmlElement hotkey = (XmlElement)doc.SelectSingleNode("/settings/hotkey");
        Assert.Equal("0000A81D", hotkey.GetAttribute("key"));
        Assert.Equal("04190419", hotkey.GetAttribute("layout"));
    }

    [Fact]
    public void EachLayoutHoldsOneHotkeyAndLayoutsMayShareOne()
    {
        Settings.Load();
        using (MainForm form = new MainForm())
        {
            form.Show();
            ListView list = Find<ListView>(form);
            HotKeyBox box = Find<HotKeyBox>(form);
            list.Items[1].Selected = true;
            // Russian first gets Ctrl, then Ctrl with Shift replaces it, which is why the Ctrl
            // list is left empty below.
            Send(box.Handle, 0x046C, Ctrl);
            Send(box.Handle, 0x046C, Ctrl | Shift << 10);
            // English starts with no hotkey, then takes the same combination; the list keeps the
            // order in which the layouts were added.
            list.Items[0].Selected = true;
            Assert.Equal("None", box.Text);
            Send(box.Handle, 0x046C, Ctrl | Shift << 10);
            Assert.Equal(new[] { Russian, English }, Settings.Hotkeys.hotkeys[Ctrl | Shift << 10]);
            Assert.Empty(Settings.Hotkeys.hotkeys[Ctrl]);
            // Sending 1 while English is selected takes only English off that key, and reselecting
            // Russian shows its hotkey unchanged.
            Send(box.Handle, 0x046C, 1);
            Assert.Equal(new[] { Russian }, Settings.Hotkeys.hotkeys[Ctrl | Shift << 10]);
            list.Items[1].Selected = true;
            Assert.Equal("Shift + Ctrl", box.Text);
        }
    }

    [Fact]
    public void HotKeyBoxRules()
    {
        using (Form form = new Form())
        {
            HotKeyBox box = new HotKeyBox();
            TextBox next = new TextBox();
            form.Controls.AddRange(new Control[] { box, next });
            form.Show();
            box.Focus();
            Send(box.Handle, 0x046C, Ctrl);
            Assert.Equal("Ctrl", box.Text);
            Send(box.Handle, 0x046C, Ctrl | Shift << 10);
            Assert.Equal(Ctrl | Shift << 10, box.Value);
            // With two keys held, a lone Shift leaves the text as it was; only after the 0 message
            // does a single key replace it.
            Send(box.Handle, 0x046C, Shift);
            Assert.Equal("Shift + Ctrl", box.Text);
            Send(box.Handle, 0x046C, 0);
            Send(box.Handle, 0x046C, Shift);
            Assert.Equal("Shift", box.Text);
            // 1 clears the box to 0 and None; 15 moves focus on to the next control.
            Send(box.Handle, 0x046C, 1);
            Assert.Equal(0u, box.Value);
            Assert.Equal("None", box.Text);
            Send(box.Handle, 0x046C, 15);
            Assert.True(next.Focused);
        }
    }

    [Fact]
    public void SecondStartsMessageRestoresAndActivatesTheDialog()
    {
        Settings.Load();
        using (MainForm form = new MainForm())
        {
            form.Show();
            form.WindowState = FormWindowState.Minimized;
            Assert.True(WaitFor(() => FormWindowState.Minimized == form.WindowState));
            // The message goes to the form's ipc window, not to the form itself, and WaitFor gives
            // the window manager time to restore and activate the form.
            Send(form.ipc.Handle, 0x8001, 0);
            Assert.True(WaitFor(() => FormWindowState.Normal == form.WindowState && Form.ActiveForm == form));
        }
    }

    [Fact]
    public void LayoutSavesToAnElementAndReadsBack()
    {
        XmlElement node = new XmlDocument().CreateElement("layout");
        cLayout saved = new cLayout(Russian);
        saved.dwTextColor = 0x0000FF;
        saved.dwBackColor = 0x008000;
        saved.strSound = "750";
        saved.Click = 1;
        saved.strIcon = "ru.ico";
        saved.Save(node);
        cLayout read = new cLayout(node);
        Assert.Equal(Russian, read.id);
        Assert.Equal(0x0000FFu, read.dwTextColor);
        Assert.Equal(0x008000u, read.dwBackColor);
        Assert.Equal("750", read.strSound);
        Assert.Equal(750, read.Click);
        Assert.Equal("ru.ico", read.strIcon);

        // With a non-numeric sound, the same Click of 1 reads back as 1000, where "750" gave 750.
        saved.strSound = "click.wav";
        saved.Click = 1;
        saved.Save(node);
        Assert.Equal(1000, new cLayout(node).Click);

        node = new XmlDocument().CreateElement("layout");
        // Unparsable values and missing attributes fall back to the defaults asserted below.
        node.SetAttribute("textcolor", "green");
        node.SetAttribute("click", "often");
        read = new cLayout(node);
        Assert.Equal(UIntPtr.Zero, read.id);
        Assert.Equal(0xffffffu, read.dwTextColor);
        Assert.Equal(0xff0000u, read.dwBackColor);
        Assert.Equal("500", read.strSound);
        Assert.Equal(0, read.Click);
        Assert.Equal("", read.strIcon);
    }

    [Fact]
    public void SettingsSaveAndLoadBack()
    {
        // With no file in the new folder, Load must leave both collections empty.
        Settings.Load();
        Assert.Empty(Settings.Layouts);
        cLayout russian = new cLayout(Russian);
        russian.dwBackColor = 0x008000;
        Settings.Layouts[Russian] = russian;
        Settings.Hotkeys.Add(Ctrl | Shift << 10, Russian);
        Settings.Hotkeys.Add(Ctrl | Shift << 10, English);
        Settings.Save();
        Settings.Load();
        Assert.Equal(0x008000u, Settings.Layouts[Russian].dwBackColor);
        // Both layouts stay on one key, in the order added, across a save and load.
        Assert.Equal(new[] { Russian, English }, Settings.Hotkeys.hotkeys[Ctrl | Shift << 10]);
    }

    [Fact]
    public void GeneratedIconShowsTheBackgroundColour()
    {
        cLayout layout = new cLayout(Russian);
        layout.dwBackColor = 0x008000;
        Assert.Equal(16, layout.GetIcon().Width);
        Assert.Equal(0xFF008000, (uint)layout.GetIcon().GetPixel(0, 0).ToArgb());
        // A missing icon file still yields the generated icon with the background colour at its
        // corner.
        layout.strIcon = "missing.ico";
        Assert.Equal(0xFF008000, (uint)layout.GetIcon().GetPixel(0, 0).ToArgb());
    }

    [Fact]
    public void ErrorDialogOKQuitsAndCancelGoesOn()
    {
        // Each timer is set before the call because ShowErrorDialog blocks in its own modal loop;
        // OK must return true and Cancel false.
        OnceShown(() => ((Button)Form.ActiveForm.AcceptButton).PerformClick());
        Assert.True(Program.ShowErrorDialog(new InvalidOperationException("broken")));
        OnceShown(() => ((Button)Form.ActiveForm.CancelButton).PerformClick());
        Assert.False(Program.ShowErrorDialog(new InvalidOperationException("broken")));
    }
}
