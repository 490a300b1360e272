// 测试程序: 用真正的 Form1, 在 Xvfb 下用 mono 运行, 最后一行是 "N passed, N failed"
using System;
using System.Reflection;
using System.Windows.Forms;
using config_tool;

static class Tests
{
    static int passed, failed;

    static void Check(string name, bool ok)
    {
        if (ok) passed++; else failed++;
        Console.WriteLine((ok ? "ok   " : "FAIL ") + name);
    }

    // 取 Form1 的私有成员
    static T Get<T>(Form1 f, string name)
    {
        return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
    }

    [STAThread]
    static int Main()
    {
        var f = new Form1();
        f.Show();
        var fields = new[] { "YUMIN_CHECK", "YUMING_TB", "DUAN_TB", "IP1_TB", "IP2_TB", "IP3_TB", "IP4_TB" };
        Func<bool, bool> all = e => Array.TrueForAll(fields, n => Get<Control>(f, n).Enabled == e);
        var fa = Get<CheckBox>(f, "FA_CHECK");
        bool off = f.Visible && all(false);
        fa.Checked = true;
        bool on = all(true);
        fa.Checked = false;
        Check("window opens; FA_CHECK enables the server fields", off && on && all(false));
        f.Close();

        Console.WriteLine(passed + " passed, " + failed + " failed");
        return failed == 0 ? 0 : 1;
    }
}
