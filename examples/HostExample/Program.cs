// Plays the host's part: sets up the host stand-in's map, loads the plug-in, initializes it,
// runs the command named on the command line (none: no command) and asks whether it may quit.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Gis.Map;

internal static class Program
{
    private static int Main(string[] args)
    {
        string indexFile = Path.Combine(Path.GetTempPath(), "example.isd");
        File.WriteAllLines(indexFile, new[] { "ISD 4326", "10 50 100 0 2" });
        Application.DocumentManager.Add(new Document());
        MapAPI.ActivePointCloudLayer = new PointCloudLayer { HasClassification = true, HasIntensity = true };
        MapAPI.DataManagerFiles.Add(indexFile);

        Assembly plugin = Assembly.Load("Autodesk.Map.PointCloud.UI");
        Type[] types;
        try
        {
            types = plugin.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            // Under Mono the WPF types do not load; the others do.
            types = e.Types.Where(t => null != t).ToArray();
        }
        Type appType = types.Single(IsExtensionApplication);
        IExtensionApplication app = (IExtensionApplication)Activator.CreateInstance(appType);
        app.Initialize();
        Console.WriteLine("Loaded " + appType.FullName);

        if (args.Length > 0)
        {
            MethodInfo command = appType.GetMethods().SingleOrDefault(m =>
                m.GetCustomAttribute<CommandMethodAttribute>()?.GlobalName == args[0].ToUpperInvariant());
            if (null == command)
            {
                Console.WriteLine("Unknown command: " + args[0]);
                return 1;
            }
            command.Invoke(command.IsStatic ? null : app, null);
            Console.WriteLine("Ran " + args[0]);
        }

        Console.WriteLine("Host may quit: " + MapAPI.BeginQuit());
        return 0;
    }

    private static bool IsExtensionApplication(Type type)
    {
        try
        {
            return typeof(IExtensionApplication).IsAssignableFrom(type);
        }
        catch (TypeLoadException)
        {
            return false;
        }
    }
}
