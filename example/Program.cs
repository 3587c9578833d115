/*
 * Starts the game host, then takes commands from standard input.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Host.Run(Console.In);
    }
}
