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
        // In the child process this returns false, so the test body runs there instead of starting
        // yet another process.
        if (inChild)
        {
            return false;
        }
        // Frame 1 is the test that called Started; its declaring type and the caller member name
        // are what Main looks up in the child.
        Run(new StackFrame(1).GetMethod().DeclaringType, test, null);
        return true;
    }

    // Runs a method of this assembly (a test, or a static method taking one string) in a new process.
    public static void Run(Type type, string method, string argument)
    {
        string args = "\"" + typeof(OwnProcess).Assembly.Location + "\" " + type.FullName + " " + method;
        var start = new ProcessStartInfo("dotnet", args + (argument == null ? "" : " \"" + argument + "\""))
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        using (Process child = Process.Start(start))
        {
            // Standard error is read asynchronously while standard output is read to the end, so
            // neither pipe can fill up and stall the child.
            var error = child.StandardError.ReadToEndAsync();
            string output = child.StandardOutput.ReadToEnd();
            // 300000 ms is five minutes.
            if (!child.WaitForExit(300000))
            {
                child.Kill();
            }
            if (child.ExitCode != 0)
            {
                throw new XunitException(output + error.Result);
            }
        }
    }

    public static int Main(string[] args)
    {
        inChild = true;
        MethodInfo method = typeof(OwnProcess).Assembly.GetType(args[0]).GetMethod(args[1]);
        try
        {
            // Static methods get the one string argument; tests are instance methods with no
            // parameters, run on a new instance.
            if (method.IsStatic)
            {
                method.Invoke(null, new object[] { args[2] });
            }
            else
            {
                method.Invoke(Activator.CreateInstance(method.DeclaringType), null);
            }
            return 0;
        }
        catch (TargetInvocationException e)
        {
            // Standard output carries the failure and the game log back to the parent, which puts
            // them in its XunitException.
            Console.WriteLine(e.InnerException);
            Console.WriteLine(string.Join(Environment.NewLine, GameStart.Log));
            return 1;
        }
    }
}
