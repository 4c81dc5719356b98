using System;
using System.Linq;
using Lanvania.Common.Configuration;
using Lanvania.Common.Configuration.Sections;
using Lanvania.Common.Logging;
using Lanvania.Common.Settings;
using Lanvania.Common.Settings.Data;
using Lanvania.Common.Settings.Merge;

// The application's log: here it writes to the console.
class ConsoleLog : ILog
{
    public bool SupportsExtendedLogging { get { return false; } }
    public bool IsLevelEnabled(LogLevel level) { return true; }
    public void LogExtended(LogLevel level, LogType logType, object message, Exception e) { }
    public void Log(LogLevel level, string message) { Console.WriteLine("[" + level + "] " + message); }
}

static class Program
{
    static void Main()
    {
        var log = new PreLogger(() => new ConsoleLog());

        // Serialize the section and write it to XML, as a settings file would hold it.
        var local = SerializerWithLog.Serialize(new EngineDeployment());
        var xml = SettingXmlSerializer.Serialize(local);
        Console.WriteLine("XML: " + xml.Length + " characters");

        // Read it back, and merge in a remote copy that replaces the CDN URL.
        var readBack = SettingXmlSerializer.Deserialize(xml);
        var remote = SerializerWithLog.Serialize(new EngineDeployment { CdnUrl = "http://cdn.example/media" });
        remote.PropertyValues.Single(p => p.PropertyName == "CdnUrl").Behavior = PropertyBehavior.UseRemoteReplaceLocal;
        Console.WriteLine("Merged: " + readBack.Merge(remote, false, log));

        var section = (EngineDeployment)SerializerWithLog.Deserialize(typeof(EngineDeployment), readBack, log);
        foreach (var property in readBack.PropertyValues)
            Console.WriteLine(property.PropertyName + " = " + property.Value);
        Console.WriteLine("CdnUrl read back: " + section.CdnUrl);
    }
}
