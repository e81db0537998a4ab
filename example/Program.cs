// The host's part, and no more: an account, the host menu with one list, the plug-in started and shown.
using System;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Shared;

static class Program
{
    [STAThread]
    static void Main()
    {
        var account = new Account { Code = "demo", Id = 1 };
        var host = new HostMenu();
        host.AddList(account, "Leads");
        var plugin = new AppPlugin(account, host);
        Console.WriteLine(plugin.Name());
        plugin.Start();
        Application.Run(plugin.PluginForm());
    }
}
