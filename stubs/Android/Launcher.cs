// The stand-in host's launcher: starts the app's MainLauncher activity, prints the screen, and reads
// lines from standard input ("ID TEXT" types into a field, "ID" taps a view, a dialog's button label
// taps it) until the app has closed or input ends. Usage: mono Android.exe APP.dll
using System;
using System.Reflection;
using Android.App;

static class Launcher
{
    static void Main(string[] args)
    {
        Host.Changed = () => { if (!Host.Closed) Console.Write(Host.Render()); };
        Host.Launch(Assembly.LoadFrom(args[0]));
        string line;
        while (!Host.Closed)
        {
            lock (Host.Ui)
                Console.Write(Host.Render());
            if ((line = Console.ReadLine()) == null)
                return;
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            if (!Host.Input(line))
                Console.WriteLine("Nothing on the screen answers \"" + line + "\".");
        }
        Console.WriteLine("The app has closed.");
    }
}
