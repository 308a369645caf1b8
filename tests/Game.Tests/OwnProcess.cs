using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit.Sdk;

// A phone starts every run of the game in a new process, and the game keeps its state in statics; so each test that
// starts the game runs its body in a process of its own: `if (OwnProcess.Started()) return;` begins such a test.
public static class OwnProcess
{
    static bool inChild;

    public static bool Started([CallerMemberName] string test = null)
    {
        if (inChild)
        {
            return false;
        }
        Type type = new StackFrame(1).GetMethod().DeclaringType;
        var start = new ProcessStartInfo("dotnet", "\"" + typeof(OwnProcess).Assembly.Location + "\" " + type.FullName + " " + test)
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        using (Process child = Process.Start(start))
        {
            var error = child.StandardError.ReadToEndAsync();
            string output = child.StandardOutput.ReadToEnd();
            if (!child.WaitForExit(300000))
            {
                child.Kill();
            }
            if (child.ExitCode != 0)
            {
                throw new XunitException(output + error.Result);
            }
        }
        return true;
    }

    public static int Main(string[] args)
    {
        inChild = true;
        Type type = typeof(OwnProcess).Assembly.GetType(args[0]);
        try
        {
            type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
            Console.WriteLine(string.Join(Environment.NewLine, GameStart.Log));
            return 1;
        }
    }
}
