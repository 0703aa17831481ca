/*
 * Runs the loading and intro scenes on scripted events and checks that the trace shows each step
 * in order, ending in the Menu scene.
 */
using Xunit;

public class CenasTests
{
    [Theory]
    [InlineData("DesaparecePC", "botaoPC: anima \"Desaparece PC\"", "PlayerPrefs: PC = 0")]
    [InlineData("DesapareceMobile", "botaoMobile: anima \"Desaparece Mobile\"", "PlayerPrefs: PC = 1")]
    public void EscolhaDePlataformaGuardaAEscolhaEAbreOMenu(string botao, string animacao, string preferencia)
    {
        // The two rows press different platform buttons, and each must store its own PC value
        // before the Fade event loads the menu.
        var saida = Jogo.Roda("Carregar", $"evento CarregarTela {botao}", "espera 1", "evento Fade AtivarFade", "espera 0.1");
        Jogo.EmOrdem(saida, "somBotao: toca", "avisoTXT: anima \"Desaparece Selecao\"", animacao, preferencia,
            "Fade: ativo", "Fade: anima \"Menu\"", "cena Menu", "  Menu (Menu)");
    }

    [Fact]
    public void IntroCarregaOMenu()
    {
        var saida = Jogo.Roda("Intro", "espera 0.5", "evento CenaIntro CarregaProximaCena");
        Jogo.EmOrdem(saida, "cena Intro", "cena Menu", "  Menu (Menu)");
    }
}
