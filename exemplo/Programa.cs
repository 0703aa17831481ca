using System;

/// <summary>
/// `dotnet run --project exemplo [-- CENA]`: starts in scene CENA (Carregar when none is given) and
/// reads one command a line from standard input, until its end or until the game quits.
/// </summary>
public static class Programa
{
    public static void Main(string[] argumentos) =>
        new Hospedeiro(Console.Out).Roda(argumentos.Length > 0 ? argumentos[0] : "Carregar", Console.In);
}
