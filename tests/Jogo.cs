using System.IO;
using System.Linq;
using Xunit;

// The game's world is one static scene, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs exemplo on a command script and reads what it printed.</summary>
static class Jogo
{
    public static string Roda(string cena, params string[] comandos)
    {
        var saida = new StringWriter();
        new Hospedeiro(saida).Roda(cena, new StringReader(string.Join("\n", comandos)));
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

    /// <summary>What the output holds after the last occurrence of the marker.</summary>
    public static string Depois(string saida, string marca) => saida.Substring(saida.LastIndexOf(marca));
}
