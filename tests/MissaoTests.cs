/*
 * Follows the objectives of the game scene: pulsar and asteroid counts, the wave that absorbs
 * asteroids and weak points, and the conditions on key 2. Scripts splice Jogo's step sequences
 * with single events, and the asserts read objective texts, the objective camera and the
 * missaoSlider and ondaTraje sliders.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MissaoTests
{
    [Fact]
    public void ObjetivosSeSucedemDoPrimeiroPulsarAoGrandeAsteroide()
    {
        // The Skip drops AteDialogo16, the wave, and the first asteroid's touch and end event from
        // AteObjetivo6, so the rest resumes with the second asteroid.
        var saida = Jogo.Roda("Jogo", Jogo.AteDialogo16, "mostra", Jogo.Onda, Jogo.Absorve("MiniAsteroide", 1, 1), "mostra",
            Jogo.AteObjetivo6.Skip(Jogo.AteDialogo16.Length + Jogo.Onda.Length + 2), "mostra", Jogo.Onda, Jogo.Absorve("Fraqueza", 1, 1), "mostra");
        Jogo.EmOrdem(saida, "missaoTexto: \"◘ Voe e colete 1 pulsar!\"", "missaoTexto: \"◘ Colete 10 pulsares!\"",
            "avisosTexto: \"MISSÃO 10 PULSARES COMPLETADA\"", "missaoTexto: \"◘ Voe no modo turbo uma vez!\"",
            "avisosTexto: \"MISSÃO ATIVAR TURBO COMPLETADA!\"", "missaoTexto: \"◘ Vasculhe os asteróides!\"", "Chip: ativo",
            "missaoTexto: \"◘ Pare de voar!\"", "Jogador: anima \"Coloca Chip\"", "missaoTexto: \"◘ Colete 20 asteróides!\"",
            "tocaMusica: toca musicaChefao", "avisosTexto: \"MISSÃO COLETAR 20 ASTERÓIDES COMPLETADA\"", "GrandeAsteroide: ativo",
            "pontoFraco1Efeito: liga", "pontoFraco2Efeito: liga", "pontoFraco3Efeito: liga", "GrandeAsteroide: anima \"Impacto\"",
            "missaoTexto: \"◘ Enfraqueça o grande asteróide!\"", "objetivoUI: ativo");
        var camera = Jogo.Mostrados(saida, "cameraObjetivo");
        // Blocks 0 and 2 come from the first and third mostra, before the first wave and after the
        // boss stage's dialogue.
        Assert.Equal(new[] { "cameraObjetivo em (120, 40, 300)", "cameraObjetivo em (0, 0, -1200)" }, new[] { camera[0], camera[2] });
        var slider = Jogo.Mostrados(saida, "missaoSlider");
        // One asteroid out of twenty puts the slider at 0.05.
        Assert.Equal(new[] { "missaoSlider\nslider 0.05", "missaoSlider\nslider 0.35" }, new[] { slider[1], slider[3] });
    }

    [Fact]
    public void OndaAbsorveAsteroidesEFraquezasEDepoisVoltaAEstarPronta()
    {
        var saida = Jogo.Roda("Jogo", Jogo.AteDialogo16, Jogo.Onda, "evento Onda AcionaEfeito", "mostra", Jogo.Absorve("MiniAsteroide", 1, 1),
            "mostra", "evento Onda TerminaEfeito", "espera 0.1", Jogo.Onda, "toca Onda Fraqueza1");
        Jogo.EmOrdem(saida, "Jogador: anima \"Ativa Chip\"", "Onda: ativo", "Onda: anima \"Choque\"", "efeitoOnda: liga",
            "MiniAsteroide1: liga", "MiniAsteroide1: anima \"Absorvido\"", "tocaCenario: toca efeitoAsteroideColetado",
            "MiniAsteroide1: destruído", "efeitoOnda: desliga", "Onda: inativo",
            "Jogador: anima \"Ativa Chip\"", "Onda: ativo", "Fraqueza1: liga", "Fraqueza1: anima \"Absorvido\"");
        // The wave slider reads 0.4 while the first wave is out and 0.6 after it absorbed an
        // asteroid.
        Assert.Equal(new[] { "ondaTraje\nslider 0.4", "ondaTraje\nslider 0.6" }, Jogo.Mostrados(saida, "ondaTraje"));
        Assert.Equal("missaoSlider\nslider 0.05", Jogo.Mostrado(saida, "missaoSlider"));
    }

    [Fact]
    public void Tecla2SoFuncionaParadoDepoisDoPasso16ESemOndaNoAr()
    {
        // Key 2 is tried before step 16, while flying, after a 3 s stop, and again 0.1 s later
        // with that wave still out.
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, Jogo.Tecla("2"), "espera 0.1", Jogo.AteDialogo16.Skip(Jogo.Passo0.Length),
            Jogo.Tecla("R"), Jogo.Tecla("2"), "espera 0.1", Jogo.Tecla("R"), "espera 3", Jogo.Tecla("2"), "espera 0.1", Jogo.Tecla("2"));
        Assert.Single(Regex.Matches(saida, "Ativa Chip"));
        // The one working press comes after the engine fire goes out.
        Jogo.EmOrdem(saida, "fogoCombustor: desliga", "Jogador: anima \"Ativa Chip\"");
    }

    [Fact]
    public void PulsarForaDoObjetivo1NaoContaEAsteroidesParamEm20()
    {
        // Pulsar12 is touched after objective 1 ended, then one wave absorbs 21 asteroids.
        var saida = Jogo.Roda("Jogo", Jogo.AteDialogo16, "mostra", "toca Jogador Pulsar12", "mostra", Jogo.Onda,
            Jogo.Absorve("MiniAsteroide", 1, 21), "evento Onda TerminaEfeito", "espera 5.1", "mostra");
        Assert.Single(Regex.Matches(saida, "PULSARES COMPLETADA"));
        // A 21st asteroid does not complete objective 5 again, so its dialogue still comes 5 s later.
        Assert.Contains("dialogoTexto: \"Consegui obter detritos", saida);
        var slider = Jogo.Mostrados(saida, "missaoSlider");
        // The late pulsar leaves the mission slider unchanged.
        Assert.Equal(slider[0], slider[1]);
        Assert.Equal("missaoSlider\nslider 0", slider[2]);
    }
}
