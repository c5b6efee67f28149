// Stand-in for the outside updater MLocalAutoUpdate.exe (not project code): it does not update
// anything; it appends the update file it was handed to MLocalAutoUpdate.log beside itself.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MLocalAutoUpdate.log");
        File.AppendAllText(log, DateTime.Now.ToString("s") + " " + string.Join(" ", args) + Environment.NewLine);
    }
}
