// 测试程序: 用真正的 Form1, 在 Xvfb 下用 mono 运行, 最后一行是 "N passed, N failed"
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using config_tool;
using Timer = System.Windows.Forms.Timer;

static class Tests
{
    /// <summary>
    /// Check updates these counters, and Main prints them as the last output line and returns 1
    /// when failed is nonzero.
    /// </summary>
    static int passed, failed;

    static void Check(string name, bool ok)
    {
        if (ok) passed++; else failed++;
        Console.WriteLine((ok ? "ok   " : "FAIL ") + name);
    }

    // 取 Form1 的私有成员
    static FieldInfo Field(string name)
    {
        // Looks up a private instance field of Form1 by name; for an unknown name GetField returns
        // null, so the GetValue call in Get throws instead of returning a default.
        return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
    }

    static T Get<T>(Form1 f, string name)
    {
        return (T)Field(name).GetValue(f);
    }

    static string Status(Form1 f)
    {
        // Adds " (disabled)" when the download button is still disabled, so a comparison with a
        // bare message also fails if the download never finished.
        return Get<Label>(f, "LA8").Text + (Get<Button>(f, "XIAZAI_BT").Enabled ? "" : " (disabled)");
    }

    static readonly string link = Path.Combine(Path.GetTempPath(), "config_tool_test_link");

    // 启动记录仪替身, 等它建好链接
    static Process Logger(string data)
    {
        string file = link + ".txt";
        File.WriteAllText(file, data);
        // Passes the link path and the data file to the stub, then blocks on its first stdout
        // line, which is taken as the signal that the link exists.
        var p = Process.Start(new ProcessStartInfo("python3", "stubs/logger.py " + link + " " + file)
            { UseShellExecute = false, RedirectStandardOutput = true });
        p.StandardOutput.ReadLine();
        return p;
    }

    // 选好串口, 点下载
    static Form1 Click(string port)
    {
        var f = new Form1();
        f.Show();
        Get<ComboBox>(f, "CB1").Text = port;
        Get<Button>(f, "XIAZAI_BT").PerformClick();
        return f;
    }

    // 下载, 处理事件直到按钮重新可用
    static Form1 Download(string port)
    {
        var f = Click(port);
        // Polls for up to 10 seconds, pumping messages with DoEvents so the form's timers and
        // handlers run on this thread; after the deadline it returns even if the button is still
        // disabled.
        var end = DateTime.Now.AddSeconds(10);
        while (!Get<Button>(f, "XIAZAI_BT").Enabled && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return f;
    }

    [STAThread]
    static int Main()
    {
        Console.OutputEncoding = new System.Text.UTF8Encoding(false);
        var f = new Form1();
        f.Show();
        var fields = new[] { "YUMIN_CHECK", "YUMING_TB", "DUAN_TB", "IP1_TB", "IP2_TB", "IP3_TB", "IP4_TB" };
        // all(e) holds only when every listed server field has Enabled equal to e.
        Func<bool, bool> all = e => Array.TrueForAll(fields, n => Get<Control>(f, n).Enabled == e);
        var fa = Get<CheckBox>(f, "FA_CHECK");
        bool off = f.Visible && all(false);
        fa.Checked = true;
        bool on = all(true);
        fa.Checked = false;
        Check("window opens; FA_CHECK enables the server fields", off && on && all(false));
        f.Close();

        // 2 个标签, 3 个时间点, 有负数 (含 0x8000), 0.x, 一个报警
        var logger = Logger("1001 300\n26 12 13 10 30 25.1 60.2 0 -3276.8 45.5 1\n"
            + "26 12 13 10 40 25.3 60.0 0 0.5 -0.3 0\n26 12 13 10 50 25.0 59.8 0 -9.5 45.0 0\n");
        f = Download(link);
        logger.Kill();
        var dgv = Get<DataGridView>(f, "DGV4");
        string rows = "";
        // With two tags of three time points each, rows 0-2 belong to the first tag, so rows 3 and
        // 4 are the first two of tag 300.
        for (int i = 3; i < 5; i++)//第二个标签的前两行
        {
            foreach (DataGridViewCell c in dgv.Rows[i].Cells) rows += c.Value + "|";
            rows += "\n";
        }
        var cb3 = Get<ComboBox>(f, "CB3");
        // Six rows come from 2 tags × 3 points, and CB3 must list 全部 first, then the tags in the
        // order the stub sent them.
        Check("下载 fills DGV4, LISHI_LB and CB3", Status(f) == "通讯成功!" && rows ==
            "4|300|26年12月13日10时30分|-3276.8|45.5|是|\n5|300|26年12月13日10时40分|0.5|-0.3|否|\n"
            && Get<Label>(f, "LISHI_LB").Text == "6"
            && string.Join(",", new[] { cb3.Items[0], cb3.Items[1], cb3.Items[2] }) == "全部,1001,300"
            && !Get<ProgressBar>(f, "progressBar1").Visible);
        cb3.SelectedIndex = 2;
        string shown = "";
        // Only visible rows are collected, so this tests the filter and not the row contents.
        foreach (DataGridViewRow r in dgv.Rows) if (r.Visible) shown += r.Cells[1].Value + ",";
        cb3.SelectedIndex = 0;
        Check("CB3: one tag's rows, then 全部", shown == "300,300,300," && dgv.Rows.GetRowCount(DataGridViewElementStates.Visible) == 7);
        f.Close();

        logger = Logger("1001 300\n");
        f = Download(link);
        logger.Kill();
        Check("no time points: 通讯成功,无数据!, progress bar hidden", Status(f) == "通讯成功,无数据!" && !Get<ProgressBar>(f, "progressBar1").Visible);
        f.Close();

        f = new Form1();
        var data = Get<byte[]>(f, "S_DATA");
        data[0] = 0xC2;//校验和应为 0xC2, 收到的是 0
        Field("Sbuf_leng").SetValue(f, 6);
        Get<Timer>(f, "timer6").Enabled = true;
        // The handler is invoked through reflection on a form that is never shown, so the outcome
        // depends only on the prepared buffer and length.
        typeof(Form1).GetMethod("timer5_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        Check("a wrong checksum: 数据校验出错!, timer6 stopped", Status(f) == "数据校验出错!" && !Get<Timer>(f, "timer6").Enabled);
        f.Close();

        // 替身暂停: 串口能打开, 但没有应答
        logger = Logger("1001\n");
        // SIGSTOP freezes the stub, so the port still opens but no reply ever arrives, which
        // forces the timeout path.
        Process.Start("kill", "-STOP " + logger.Id).WaitForExit();
        f = Download(link);
        Check("no answer: 通讯失败! after the timeout", Status(f) == "通讯失败!");
        f.Close();
        f = Click(link);
        var port = Get<System.IO.Ports.SerialPort>(f, "Port");
        // Read straight after the click, while the download is still pending, so closing the
        // window is what must close the port.
        bool open = port.IsOpen;
        f.Close();
        Check("closing the window releases the port", open && !port.IsOpen);
        logger.Kill();

        // A path that does not exist makes opening the port fail.
        f = Download("/nonexistent/port");
        Check("a port that won't open: 串口打开失败!", Status(f) == "串口打开失败!");
        f.Close();

        Console.WriteLine(passed + " passed, " + failed + " failed");
        // The exit code is 0 only when no check failed.
        return failed == 0 ? 0 : 1;
    }
}
