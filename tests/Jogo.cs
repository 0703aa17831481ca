using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The game's world is one static scene, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs exemplo on a command script and reads what it printed.</summary>
static class Jogo
{
    /// <summary>The intro ended and Horul's first line shown: the dialogue waits for Espaco.</summary>
    public static readonly string[] Inicio = { "espera 0.1", "evento Fade IntroTerminou", "evento CameraCinematica IntroTerminou", "espera 2.1" };

    /// <summary>Dialogue step 0 done: the flight keys work.</summary>
    public static readonly string[] Passo0 = Inicio.Concat(Tecla("Espaco")).ToArray();

    /// <summary>The tutorial played as the game drives it, up to dialogue step 16 (objective 5).</summary>
    public static readonly string[] AteDialogo16 = Passo0
        .Append("toca Jogador Pulsar1").Append("espera 2.1")
        .Concat(Enumerable.Range(2, 10).Select(i => $"toca Jogador Pulsar{i}")).Append("espera 5.1")
        .Concat(Tecla("Espaco")).Concat(Tecla("Shift")).Append("espera 7.2")
        .Concat(Enumerable.Range(0, 6).SelectMany(_ => Tecla("Espaco"))).Append("espera 1")
        .Append("toca Jogador Chip").Append("espera 1")
        .Concat(Tecla("Espaco")).Append("espera 6.5")
        .Concat(Tecla("Espaco")).Append("espera 10.1")
        .Concat(Tecla("Espaco")).Append("espera 0.5").ToArray();

    /// <summary>Key 2 and the animation event that sends the wave out.</summary>
    public static readonly string[] Onda = Tecla("2").Append("evento Jogador AnimaOnda").ToArray();

    /// <summary>From step 16: a wave absorbs 20 asteroids, the boss stage begins and the wave ends.</summary>
    public static readonly string[] VinteAsteroides = Onda.Concat(Absorve("MiniAsteroide", 1, 20)).Append("evento Onda TerminaEfeito").ToArray();

    /// <summary>From step 16: the boss stage and the dialogue up to objective 6.</summary>
    public static readonly string[] AteObjetivo6 = AteDialogo16.Concat(VinteAsteroides).Append("espera 5.1")
        .Concat(Enumerable.Range(0, 5).SelectMany(_ => Tecla("Espaco"))).ToArray();

    /// <summary>The wave touches each target, and its "Absorvido" animation ends.</summary>
    public static string[] Absorve(string nome, int de, int ate) =>
        Enumerable.Range(de, ate - de + 1).SelectMany(i => new[] { $"toca Onda {nome}{i}", $"evento {nome}{i} FinalAbsorvido" }).ToArray();

    public static string[] Tecla(string tecla) => new[] { $"aperta {tecla}", $"solta {tecla}" };

    /// <summary>Runs the scene on the commands, given as lines or arrays of lines.</summary>
    public static string Roda(string cena, params object[] comandos)
    {
        var linhas = comandos.SelectMany(c => c as IEnumerable<string> ?? new[] { (string)c });
        var saida = new StringWriter();
        new Hospedeiro(saida).Roda(cena, new StringReader(string.Join("\n", linhas)));
        Assert.DoesNotContain("Exceção", saida.ToString());
        Assert.DoesNotContain("linha ignorada", saida.ToString());
        return saida.ToString();
    }

    /// <summary>Each line appears, in this order.</summary>
    public static void EmOrdem(string saida, params string[] linhas)
    {
        var desde = 0;
        foreach (var linha in linhas)
        {
            var onde = saida.IndexOf(linha, desde);
            Assert.True(onde >= 0, $"falta, depois da posição {desde}: {linha}\n{saida}");
            desde = onde + linha.Length;
        }
    }

    /// <summary>What each `mostra` printed for the object: its line, then its components' lines.</summary>
    public static List<string> Mostrados(string saida, string objeto)
    {
        var linhas = saida.Split('\n');
        var blocos = new List<string>();
        var emMostra = false;
        for (var i = 0; i < linhas.Length; i++)
            if (linhas[i].Contains(", timeScale ") || !linhas[i].StartsWith("  "))
                emMostra = linhas[i].Contains(", timeScale ");
            else if (emMostra && (linhas[i] == "  " + objeto || linhas[i].StartsWith($"  {objeto} ")))
                blocos.Add(string.Join("\n", linhas.Skip(i).TakeWhile((l, n) => n == 0 || l.StartsWith("    ")).Select(l => l.Trim())));
        return blocos;
    }

    public static string Mostrado(string saida, string objeto) => Mostrados(saida, objeto).Last();
}
