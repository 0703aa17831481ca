/*
 * Covers the main menu and the in-game menu: settings sent as menu events are stored in
 * PlayerPrefs and applied again when a scene loads, panels toggle so only one is open, and the
 * quit events end the application.
 */
using Xunit;

public class MenusTests
{
    [Fact]
    public void AjustesDoMenuSaoGuardadosEReaplicadosACadaCena()
    {
        var saida = Jogo.Roda("Menu", "evento Menu AlteraVolumeMusica -20", "evento Menu AlteraVolumeEfeitos -10",
            "evento Menu AlteraSensibilidadeVertical 6", "evento Menu AlteraQualidadeGrafica 2", "evento Menu AlteraFullscreen false",
            "evento Menu Jogar", "mostra", "evento MenuJogo VoltarAoMenu", "mostra");
        // The volumes reappear after both the Jogo and the Menu loads, so stored values are
        // applied on each scene change.
        Jogo.EmOrdem(saida, "PlayerPrefs: volumeMusica = -20", "somGeral: VolumeMusica = -20", "PlayerPrefs: volumeEfeitos = -10",
            "somGeral: VolumeEfeitos = -10", "PlayerPrefs: sensibilidadeVertical = 6", "QualitySettings: nível 2",
            "PlayerPrefs: qualidadeGrafica = 2", "Screen: fullScreen = False",
            "cena Jogo\n", "somGeral: VolumeMusica = -20", "somGeral: VolumeEfeitos = -10",
            "cena Menu\n", "somGeral: VolumeMusica = -20", "somGeral: VolumeEfeitos = -10");
        // Only vertical sensitivity was changed, so horizontal stays at its 4.
        Assert.Contains("sensibilidadeHorizontal 4, sensibilidadeVertical 6", Jogo.Mostrado(saida, "Jogador"));
        Assert.Equal(new[] { "volumeMusica\nslider -20", "volumeMusica\nslider -20" }, Jogo.Mostrados(saida, "volumeMusica"));
        Assert.Equal(new[] { "sensibilidadeVertical\nslider 6", "sensibilidadeVertical\nslider 6" }, Jogo.Mostrados(saida, "sensibilidadeVertical"));
    }

    [Fact]
    public void VolumeZeroEQualidadeIgualNaoSaoReaplicados()
    {
        var saida = Jogo.Roda("Menu", "evento Menu AlteraVolumeMusica 0", "evento Menu AlteraQualidadeGrafica 2", "evento Menu Jogar", "mostra");
        // Only output from the Jogo scene's load onward is checked, so the menu's own changes do
        // not count.
        var jogo = saida.Substring(saida.IndexOf("cena Jogo\n"));
        Assert.DoesNotContain("VolumeMusica", jogo);
        Assert.DoesNotContain("QualitySettings", jogo);
        // The dropdown in the game scene's block reads 0 although level 2 was chosen.
        Assert.Equal("qualidadeGrafico\ndropdown 0", Jogo.Mostrado(saida, "qualidadeGrafico"));
    }

    [Fact]
    public void PaineisDoMenuNuncaAbremJuntosESairEncerra()
    {
        // Each panel event is sent twice, and opening Opcoes first sets Ajuda inactive.
        var saida = Jogo.Roda("Menu", "evento Menu AbreTelaOpcoes", "evento Menu AbreTelaOpcoes", "evento Menu AbreTelaAjuda",
            "evento Menu AbreTelaAjuda", "evento Menu Sair", "mostra");
        // The trace must end exactly here, so the mostra after Sair printed nothing.
        Assert.EndsWith("telaAjuda: inativo\ntelaOpcoes: ativo\ntelaOpcoes: inativo\ntelaAjuda: ativo\ntelaAjuda: inativo\nApplication: Quit\n", saida);
    }

    [Fact]
    public void MenuDoJogoPausaAplicaASensibilidadeNaHoraESai()
    {
        var saida = Jogo.Roda("Jogo", Jogo.Inicio, Jogo.Tecla("Esc"), "mostra", "evento MenuJogo AlteraSensibilidadeHorizontal 6", "mostra",
            Jogo.Tecla("Esc"), "mostra", "evento MenuJogo Sair", "mostra");
        // The pause prints timeScale 0.001 and resuming prints 1; the sensitivity already reads 6
        // in the mostra right after its event, while paused.
        Jogo.EmOrdem(saida, "tocaMusica: pausa", "telaMenu: ativo", "timeScale 0.001", "sensibilidadeHorizontal 6",
            "tocaMusica: toca musicaJogoPadrao", "telaMenu: inativo", "timeScale 1\n");
        Assert.EndsWith("Application: Quit\n", saida);
    }

    [Fact]
    public void SemAjusteGuardadoANaveMantemSuaSensibilidadeEGira()
    {
        var saida = Jogo.Roda("Jogo", Jogo.Passo0, Jogo.Tecla("R"), "aperta D", "espera 1", "mostra");
        Assert.Contains("sensibilidadeHorizontal 4, sensibilidadeVertical 4", Jogo.Mostrado(saida, "Jogador"));
        Assert.DoesNotContain("rotação (0, 0, 0, 1)", Jogo.Mostrado(saida, "Jogador"));
    }
}
