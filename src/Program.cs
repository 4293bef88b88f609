/*
 * Runs the server as a console program: it initializes the application, prints a ready line,
 * blocks until a line or end of input arrives, then uninitializes.
 */
using System;
using System.Runtime.CompilerServices;

namespace Nemesis
{
    public class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Main()
        {
            ApplicationManager.Instance.Initialize();
            Console.WriteLine("Mock Server running; press Enter to stop it.");
            Console.ReadLine();
            ApplicationManager.Instance.Uninitialize();
        }
    }
}
