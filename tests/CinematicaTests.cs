/*
 * Plays the game scene's opening cinematic and tutorial by feeding animation events, key presses
 * and waits to Jogo.Roda. EmOrdem checks that trace lines come in sequence, and Mostrados or
 * Mostrado pull out the block a mostra printed for one object, so values can be compared across
 * mostra commands.
 */
using Xunit;

public class CinematicaTests
{
    [Fact]
    public void AberturaPassaPelosEventosEDevolveOControleAoJogador()
    {
        var saida = Jogo.Roda("Jogo", "mostra", "evento Fade IntroTerminou", "evento CameraCinematica AtivaDialogoIntro",
            "evento CameraCinematica AtivaDialogoContinuacaoIntro", "evento CameraCinematica AtivaDialogoTexto 3",
            "evento CameraCinematica AtivaAtmosfera", "evento CameraCinematica DesativaAtmosfera",
            "evento CameraCinematica MudaAnimacao 1", "espera 1", "mostra", "evento CameraCinematica MudaAnimacao 2", "espera 1", "mostra",
            "evento CameraCinematica IntroTerminou", "espera 1.9", "mostra", "espera 0.2", "espera 2.8", "mostra", "espera 0.2");
        Assert.Equal("CameraCinematica", Jogo.Mostrados(saida, "CameraCinematica")[0].Split('\n')[0]);
        // EmOrdem searches each string from where the last match ended, so the bare timeScale
        // entries match a later mostra header and force the lines after them to come from later
        // output.
        Jogo.EmOrdem(saida, "perfilUI: inativo", "trajeUI: inativo", "cameraJogador: inativo", "Fade: anima \"Intro\"",
            "primeiroAsteroid: anima \"Asteroide Intro\"", "CameraCinematica: anima \"Camera Intro\"", "animDialogo: anima \"Fade In\"",
            "dialogoTexto: \"Durante alguns períodos de anos", "dialogoTexto: \"Um cinturão", "dialogoTexto: \"Os asteróides passam",
            "entrandoAtmosfera: liga", "entrandoAtmosfera: desliga",
            "Fade: anima \"Fade Jogo\"", "dialogoTexto: \"\"", "perfilUI: ativo", "trajeUI: ativo", "CameraCinematica: inativo",
            "cameraJogador: ativo", "tocaMusica: toca musicaJogoPadrao",
            "timeScale", "dialogoTexto: \"Oh não! Mais um grande asteróide", "avisosTexto: \"PRESSIONE \"ESPAÇO\"", "espacoIcone: ativo",
            "timeScale", "star1: destruído", "star4: destruído", "primeiroAsteroid: destruído", "primeiroPlaneta: destruído");
        // Blocks 1 and 2 come from the mostra after MudaAnimacao 1 and the one after MudaAnimacao
        // 2, whose animator vertical values are 0.25 and 0.5.
        Assert.Equal(new[] { "titanAnim\nanimator \"\" vertical=0.25", "titanAnim\nanimator \"\" vertical=0.5" },
            Jogo.Mostrados(saida, "titanAnim").GetRange(1, 2));
    }

    [Fact]
    public void TutorialAvancaPassoAPassoComoOJogoConduz()
    {
        var saida = Jogo.Roda("Jogo", Jogo.AteDialogo16, "mostra");
        Jogo.EmOrdem(saida, "dialogoTexto: \"Bem-vindo Horul", "objetivoUI: ativo", "avisosTexto: \"PRESSIONE \"R\" PARA VOAR",
            "dialogoTexto: \"Parabéns, filho das estrelas", "dialogoTexto: \"Cada PULSAR", "dialogoTexto: \"Para coletar mais rápido",
            "avisosTexto: \"PRESSIONE \"SHITF\"", "dialogoTexto: \"PInicialmente", "dialogoTexto: \"Esses detritos",
            "animPerfil: anima \"Conversando Sozinho\"", "dialogoTexto: \"Sinto que há mais", "dialogoTexto: \"Mas eu não sei",
            "dialogoTexto: \"Sim Horul! Nossos antepassados", "animPerfil: anima \"Ameacando\"", "dialogoTexto: \"Se você conseguir",
            "dialogoTexto: \"Então procurarei", "dialogoTexto: \"Foi difícil mas achei", "dialogoTexto: \"Muito bem Horul!",
            // Step 12 runs by itself when the friend leaves, and step 13 follows once Horul stays still.
            "avisosTexto: \"PARE DE VOAR PARA USAR O OLHO CELESTIAL\"", "Jogador: anima \"Coloca Chip\"", "dialogoTexto: \"Agora você pode usar ondas",
            "dialogoTexto: \"Capture os detritos", "avisosTexto: \"PRESSIONE \"2\" PARA ABSORVER", "dialogoTexto: \"Horul! Você precisa estar");
        Assert.Contains("dialogoAtual 16", Jogo.Mostrado(saida, "Dialogo"));
    }

    [Fact]
    public void EspacoSemDialogoEsperandoNaoMudaNada()
    {
        // After Passo0 and the first pulsar the dialogue is at step 2, and Espaco is then pressed
        // between two mostra commands.
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, "toca Jogador Pulsar1", "mostra", Jogo.Tecla("Espaco"), "mostra");
        // Splitting on the mostra header makes mostras[^2] the text from the first header to the
        // second: the header's rest, the first block's indented lines, then whatever the Espaco
        // press printed.
        var mostras = saida.Split("cena Jogo, timeScale");
        // Skipping the header's rest, every line must be empty or indented, so the press printed
        // no event line.
        Assert.All(mostras[^2].Split('\n')[1..], linha => Assert.True(linha == "" || linha.StartsWith("  "), linha));
        Assert.Contains("dialogoAtual 2", Jogo.Mostrado(saida, "Dialogo"));
    }
}
