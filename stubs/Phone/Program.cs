// The phone stand-in's entry point: launches the app and reads the user's commands from standard
// input, one a line, printing the screen after each.
using System;

namespace Phone
{
    public static class Program
    {
        public static void Main()
        {
            var phone = new Handset();
            Console.Write(phone.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length > 0)
                    Console.Write(phone.Run(line));
            }
        }
    }
}
