/*
 * Checks the game scene's two endings: absorbing the third weak point leads through the victory
 * cinematic and credits to the menu, and three separate defeat paths each reach the game-over
 * screen and the menu.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FinaisTests
{
    [Fact]
    public void TerceiraFraquezaLevaAVitoriaEAosCreditos()
    {
        var saida = Jogo.Roda("Jogo", Jogo.AteObjetivo6, Jogo.Onda, Jogo.Absorve("Fraqueza", 1, 3), "espera 4.9", "mostra", "espera 0.2",
            "espera 2.8", "mostra", "espera 0.2", "evento CameraCinematica AtivaDialogoTexto 12", "evento CameraCinematica AtivaCreditos",
            "evento CameraCinematica AtivaFadeFinal", "espera 4.9", "mostra", "espera 0.2");
        Jogo.EmOrdem(saida, "Fraqueza3: anima \"Absorvido\"", "tocaMusica: toca musicaFinal", "objetivoUI: inativo", "defesasUI: inativo",
            "trajeUI: inativo", "Jogador: inativo", "CameraCinematica: ativo", "CameraCinematica: anima \"Venceu\"", "corpoTitan: ativo",
            "timeScale", "Fade: anima \"Fade Jogo\"", "timeScale", "GrandeAsteroide: anima \"Explosion\"",
            "dialogoTexto: \"Como forma de recompensá-lo", "creditosFinal: ativo", "Fade: anima \"Fade Atmosfera\"", "timeScale", "cena Menu\n");
        Assert.Equal("CameraCinematica em (0, 300, -800)", Jogo.Mostrados(saida, "CameraCinematica")[0].Split('\n')[0]);
    }

    [Theory]
    [InlineData("combustivel")]
    [InlineData("onda")]
    [InlineData("impacto")]
    public void CadaCaminhoDeDerrotaLevaAoFimDeJogoUmaVezSo(string caminho)
    {
        // Defeat comes from flying with turbo and Q held for 90 s after Passo0, from five wave
        // effects after step 16, or from the boss stage with the big asteroid moved to z = -400.
        var ate = caminho switch
        {
            "combustivel" => Jogo.Passo0.Concat(new[] { "aperta Shift", "aperta Q", "espera 90" }),
            "onda" => Jogo.AteDialogo16.Concat(Jogo.Onda).Concat(Enumerable.Repeat("evento Onda AcionaEfeito", 5)),
            _ => Jogo.AteDialogo16.Concat(Jogo.VinteAsteroides).Concat(new[] { "espera 0.1", "posiciona GrandeAsteroide 0 0 -400", "espera 0.1" }),
        };
        // The asteroid is moved again and the ending events are sent after defeat has begun, so
        // the run also covers a second trigger of the defeat.
        var saida = Jogo.Roda("Jogo", ate, "mostra", "posiciona GrandeAsteroide 0 0 -400", "espera 0.1",
            "evento CameraCinematica AtivaDialogoTexto 13", "evento CameraCinematica AtivaGameOver", "espera 19.9", "mostra", "espera 0.2");
        Jogo.EmOrdem(saida, "tocaMusica: toca musicaFinal", "Jogador: inativo", "GrandeAsteroide: anima \"Default\"",
            "CameraCinematica: anima \"Derrota\"", "timeScale", "dialogoTexto: \"Infelizmente você não conseguiu evitar", "gameOver: ativo",
            "timeScale", "cena Menu\n");
        Assert.Single(Regex.Matches(saida, "anima \"Derrota\""));
        // Every path's first mostra shows the big asteroid at (0, 0, -600), including the impacto
        // path that placed it at z = -400 just before.
        Assert.Equal("GrandeAsteroide em (0, 0, -600)", Jogo.Mostrados(saida, "GrandeAsteroide")[0].Split('\n')[0]);
        // corpoTitan's first block is only its header, marked inactive.
        Assert.Equal("corpoTitan (inativo)", Jogo.Mostrados(saida, "corpoTitan")[0]);
    }
}
