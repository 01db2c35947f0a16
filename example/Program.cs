/*
 * Starts Runner with the first argument or a default name, then runs each console line until input
 * ends, printing argument, index and format errors and reading on.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Runner.Start(args.Length > 0 ? args[0] : "LanchPage");
        var runner = new Runner(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                runner.Execute(line);
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
