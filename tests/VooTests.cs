/*
 * Tests the ship's flight: keys ignored before dialogue step 0, speed and rotation, engine fire
 * and sound clips, fuel use, pulsar pickups and the stun after an asteroid hit. The helpers parse
 * Jogador blocks printed by mostra: Numero reads a named number, Rapidez the speed, Rotacao the
 * rotation text and Frente the facing. Each test compares these across successive blocks from
 * Jogo.Mostrados.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class VooTests
{
    /// <summary>
    /// Takes the first number after the name, allowing a minus sign and a decimal point, parsed in
    /// the invariant culture; a missing name leaves an empty group, which float.Parse rejects.
    /// </summary>
    static float Numero(string bloco, string nome) =>
        float.Parse(Regex.Match(bloco, nome + @" (-?[\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    static float Rapidez(string bloco)
    {
        var v = Regex.Match(bloco, @"velocidade \((\S+), (\S+), (\S+)\)").Groups;
        // The speed is the length of the velocity vector, so (3, 0, 4) gives sqrt(9 + 16) = 5.
        return MathF.Sqrt(new[] { 1, 2, 3 }.Select(i => float.Parse(v[i].Value, CultureInfo.InvariantCulture)).Sum(x => x * x));
    }

    /// <summary>
    /// Rotations are compared as printed text, not as numbers.
    /// </summary>
    static string Rotacao(string bloco) => Regex.Match(bloco, @"rotação \(.*\)").Value;

    /// <summary>Where the ship points: its rotation applied to (0, 0, 1).</summary>
    static float[] Frente(string bloco)
    {
        var g = Regex.Match(bloco, @"rotação \((\S+), (\S+), (\S+), (\S+)\)").Groups;
        var q = new[] { 1, 2, 3, 4 }.Select(i => float.Parse(g[i].Value, CultureInfo.InvariantCulture)).ToArray();
        float x = q[0], y = q[1], z = q[2], w = q[3];
        // This is the third column of the rotation matrix for q = (x, y, z, w): identity (0, 0, 0,
        // 1) gives (0, 0, 1), and (0, 0.7071, 0, 0.7071), a quarter turn about y, gives about (1,
        // 0, 0).
        return new[] { 2 * (x * z + w * y), 2 * (y * z - w * x), 1 - 2 * (x * x + y * y) };
    }

    [Fact]
    public void TeclasDeVooSoRespondemDepoisDoPasso0()
    {
        // The keys pressed before Passo0 must do nothing; after it the script starts the engine,
        // turns with D, waits, rolls with E, holds turbo and finally stops with R.
        var saida = Jogo.Roda("Jogo", "espera 0.1", Jogo.Tecla("R"), "aperta D", "aperta Q", "aperta Shift", "espera 0.5", "solta D", "solta Q",
            "solta Shift", "mostra", Jogo.Passo0, Jogo.Tecla("R"), "espera 1", "mostra", "aperta D", "espera 1", "solta D", "mostra",
            "espera 0.5", "mostra", "aperta E", "espera 0.5", "solta E", "mostra", "aperta Shift", "espera 1", "mostra",
            "solta Shift", Jogo.Tecla("R"), "espera 3", "mostra");
        var jogador = Jogo.Mostrados(saida, "Jogador");
        Assert.Contains("posição (0, 0, 0), velocidade (0, 0, 0), rotação (0, 0, 0, 1)", jogador[0]);
        // Output before the first mostra header may not light any effect or play a tocaEfeito
        // clip.
        var antes = saida.Substring(0, saida.IndexOf("timeScale"));
        Assert.DoesNotContain(": liga", antes);
        Assert.DoesNotContain("tocaEfeito", antes);
        // Turbo flips both the Turbo On and Turbo Off parameters of the right-arm effect, and
        // releasing it flips them back.
        Jogo.EmOrdem(saida, "dialogoTexto: \"Bem-vindo", "efeitoBracoDireito: liga", "efeitoPernaEsquerda: liga", "fogoCombustor: liga",
            "tocaTraje: toca efeitoLigaPropulsor", "tocaEfeito: toca efeitoLigaTurbo", "efeitoBracoDireito: Turbo On = True",
            "efeitoBracoDireito: Turbo Off = False", "tocaEfeito: toca efeitoDesligaTurbo", "efeitoBracoDireito: Turbo On = False",
            "efeitoBracoDireito: Turbo Off = True", "fogoCombustor: desliga", "tocaTraje: toca efeitoDesligaPropulsor");
        Assert.InRange(Rapidez(jogador[1]), 45, 51);
        Assert.NotEqual(Rotacao(jogador[1]), Rotacao(jogador[2]));
        Assert.Equal(Rotacao(jogador[2]), Rotacao(jogador[3]));
        Assert.NotEqual(Rotacao(jogador[3]), Rotacao(jogador[4]));
        // A roll turns the ship about its own forward axis only.
        Assert.All(Frente(jogador[3]).Zip(Frente(jogador[4])), f => Assert.Equal(f.First, f.Second, 0.01f));
        Assert.InRange(Rapidez(jogador[5]), 95, 101);
        Assert.Equal(0, Rapidez(jogador[6]));
    }

    [Fact]
    public void CadaParadaApagaOFogoAoFimDaRampa()
    {
        // Two stops run their full 3 s; the third stop is cut by R 0.1 s in.
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, Jogo.Tecla("R"), "espera 1", Jogo.Tecla("R"), "espera 3",
            Jogo.Tecla("R"), "espera 1", Jogo.Tecla("R"), "espera 3", Jogo.Tecla("R"), "espera 1", Jogo.Tecla("R"), "espera 0.1",
            Jogo.Tecla("R"), "espera 3", "mostra");
        // Relit before the stop ramp ends, the ship cruises on with its fire lit.
        Assert.Equal(2, Regex.Matches(saida, "fogoCombustor: desliga").Count);
        Assert.Contains("vertical=0.5", Jogo.Mostrado(saida, "Jogador"));
        // The scene's start plays the shutdown clip once, then each completed stop plays it.
        Assert.Equal(3, Regex.Matches(saida, "tocaTraje: toca efeitoDesligaPropulsor").Count);
    }

    [Fact]
    public void CombustivelGastaConformeAAcaoEOTurbo()
    {
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, "mostra", Jogo.Tecla("R"), "mostra", "aperta D", "mostra", "aperta Q", "mostra",
            "solta Q", "solta D", Jogo.Tecla("R"), "aperta Shift", "aperta Q", "mostra", "solta Q", "mostra", Jogo.Tecla("R"), "mostra",
            "aperta D", "mostra", "espera 1", "mostra");
        var jogador = Jogo.Mostrados(saida, "Jogador");
        // The rates are 1 at rest, 2 with the engine on, and 4 then 8 as D and Q are added.
        Assert.Equal(new[] { 1f, 2, 4, 8, 12, 2, 4, 8, 8 }, jogador.Select(b => Numero(b, "consumoCombustivel")));
        // At rate 8 over the one-second wait the total drops by 8, to two decimals.
        Assert.Equal(8, Numero(jogador[7], "totalCombustivel") - Numero(jogador[8], "totalCombustivel"), 2);
        // The suit's fuel slider is the total over 100, so a total of 73 reads 0.73.
        Assert.Equal(Numero(jogador[8], "totalCombustivel") / 100, Numero(Jogo.Mostrado(saida, "combustivelTraje"), "slider"), 3);
    }

    [Fact]
    public void PulsaresContamEAsteroideAtordoaAteRecuperar()
    {
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, "mostra", "toca Jogador Pulsar1", "espera 2.1", "mostra", "toca Jogador Pulsar2", "mostra",
            Jogo.Tecla("R"), "toca Jogador MiniAsteroide1", "mostra", Jogo.Tecla("R"), Jogo.Tecla("Shift"), Jogo.Tecla("D"), "espera 0.5",
            "toca Jogador MiniAsteroide2", "mostra", "evento Jogador PodeSeRecuperar", Jogo.Tecla("R"), "espera 0.5", "mostra");
        var jogador = Jogo.Mostrados(saida, "Jogador");
        Jogo.EmOrdem(saida, "tocaCenario: toca efeitoPulsarColetado", "Pulsar1: destruído", "missaoTexto: \"◘ Colete 10 pulsares!\"",
            "Pulsar2: destruído", "tocaTraje: toca efeitoImpacto", "Jogador: anima \"Atingido\"", "fogoCombustor: desliga");
        // The first pulsar moves the dialogue on but gives no fuel and does not count toward objective 1.
        Assert.Contains("dialogoAtual 2", Jogo.Mostrados(saida, "Dialogo")[1]);
        // Over 2.1 s at the rest rate of 1 per second the total drops by 2.1, so Pulsar1 added
        // nothing.
        Assert.Equal(Numero(jogador[0], "totalCombustivel") - 2.1f, Numero(jogador[1], "totalCombustivel"), 1);
        // Pulsar1 leaves the objective slider at 0 and Pulsar2 puts it at 0.1, one of ten.
        Assert.Equal(new[] { "missaoSlider\nslider 0", "missaoSlider\nslider 0.1" }, Jogo.Mostrados(saida, "missaoSlider").GetRange(1, 2));
        Assert.Equal(30, Numero(jogador[2], "totalCombustivel") - Numero(jogador[1], "totalCombustivel"), 2);
        // Stunned: the engine is cut and the flight keys do nothing until the recovery event.
        Assert.Equal(0, Rapidez(jogador[3]));
        // The second-to-last timeScale is the header of the mostra before PodeSeRecuperar, ending
        // the stunned span.
        var recupera = saida.LastIndexOf("timeScale", saida.LastIndexOf("timeScale") - 1);
        // Indented block lines are dropped so only event output from the stunned span is checked.
        var atordoado = string.Join("\n", saida.Substring(saida.IndexOf("Atingido"), recupera - saida.IndexOf("Atingido"))
            .Split('\n').Where(linha => !linha.StartsWith(" ")));
        Assert.DoesNotContain("fogoCombustor: liga", atordoado);
        Assert.DoesNotContain("tocaEfeito", atordoado);
        // The presses and second hit while stunned leave the rotation as it was after the first
        // hit and the speed at 0.
        Assert.Equal(Rotacao(jogador[3]), Rotacao(jogador[4]));
        Assert.Equal(0, Rapidez(jogador[4]));
        Assert.Contains("fogoCombustor: liga", saida.Substring(recupera));
        Assert.True(Rapidez(jogador[5]) > 0);
    }

    [Fact]
    public void SonsDoTrajeDaMissaoEDaMusica()
    {
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, Jogo.Tecla("R"), "aperta D", "espera 0.5", "solta D", Jogo.Tecla("R"), "espera 3",
            Jogo.Tecla("R"), "toca Jogador Pulsar1");
        Jogo.EmOrdem(saida, "tocaMissao: toca efeitoNovoObjetivo", "tocaIdle: toca efeitoTrajeIdle", "tocaTraje: toca efeitoDesligaPropulsor",
            "tocaIdle: para", "tocaTraje: para", "tocaMissao: para", "tocaCenario: toca efeitoNovoDialogo", "tocaIdle: toca efeitoTrajeIdle",
            "tocaMusica: toca musicaJogoPadrao", "tocaMissao: toca efeitoNovoAviso", "tocaTraje: toca efeitoLigaPropulsor",
            "tocaIdle: toca efeitoTrajeIdle", "tocaTraje: toca efeitoDesligaPropulsor", "tocaTraje: toca efeitoLigaPropulsor",
            "tocaCenario: toca efeitoPulsarColetado", "tocaMissao: toca efeitoObjetivoColetado");
        // The loop starts once per ignition: the shutdown clip re-arms it for the next one.
        Assert.Equal(2, Regex.Matches(saida, "toca efeitoLigaPropulsor").Count);
    }
}
