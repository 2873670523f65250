using System;
using System.Linq;
using System.Reflection;
using taldavo;

// Plays the calling application (COM+ does not exist here): creates funkcje, calls the method
// named by the first argument with the remaining arguments, and prints what it returns.
class Program
{
    static void Main(string[] args)
    {
        MethodInfo metoda = typeof(funkcje).GetMethod(args[0]);
        object[] argumenty = args.Skip(1).Cast<object>().ToArray();
        argumenty = argumenty.Concat(Enumerable.Repeat(Type.Missing, metoda.GetParameters().Length - argumenty.Length)).ToArray();
        Console.WriteLine(metoda.Invoke(new funkcje(), argumenty));
    }
}
