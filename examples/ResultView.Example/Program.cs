/*
 * Dispatches on the first argument to store or read a section-and-key value, or to print a
 * byte-range substring; any other command does nothing.
 */
using System;

namespace ResultView.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // set SECTION KEY VALUE | get SECTION KEY | sub TEXT START LENGTH
            switch (args[0])
            {
                case "set":
                    PubFunc.Setinivalue(args[1], args[2], args[3]);
                    break;
                case "get":
                    Console.WriteLine(PubFunc.Getinivalue(args[1], args[2]));
                    break;
                case "sub":
                    // int.Parse throws if START or LENGTH is not an integer.
                    Console.WriteLine(PubFunc.SubStringB(args[1], int.Parse(args[2]), int.Parse(args[3])));
                    break;
            }
        }
    }
}
