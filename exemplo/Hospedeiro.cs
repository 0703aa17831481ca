// The host's part, which Unity plays in the real game: it builds the scenes, wires the scripts'
// fields, runs the loop and turns typed commands into the calls Unity would make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;

public class Hospedeiro
{
    /// <summary>
    /// Fields that reach an object already in the scene, or another field's blank, because two
    /// scripts reach the same thing. Null is the script's own object.
    /// </summary>
    static readonly Dictionary<string, string> Compartilhados = new Dictionary<string, string>
    {
        ["fadeTela"] = "Fade", ["fadeOut"] = "Fade", ["fadeIn"] = "Fade", ["fadeInAnim"] = "Fade",
        ["corpoJogador"] = "Jogador", ["animJogador"] = "Jogador",
        ["cameraCinematica"] = "CameraCinematica",
        ["asteroideFinal"] = "GrandeAsteroide", ["grandeAsteroideObjetivo"] = "GrandeAsteroide",
        ["chipObjetivo"] = "Chip",
        ["equipamentoAbsorver"] = "Onda", ["ondaAnim"] = "Onda",
        ["dialogoAnim"] = "animDialogo", ["defesaUI"] = "defesasUI", ["asteroideGigante"] = "primeiroAsteroid",
        ["animaAsteroide"] = null, ["efeitoAsteroide"] = null,
    };

    /// <summary>Blanks that the scripts only ever show, so they start hidden.</summary>
    static readonly HashSet<string> ComecamInativos = new HashSet<string>
    {
        "telaMenu", "telaOpcoes", "creditosFinal", "defesasUI", "ondaTrajeUI", "menuUI", "espacoIcone", "painelMissoes", "objetivoUI",
    };

    /// <summary>Where the spots stand, so that a move to one shows.</summary>
    static readonly Dictionary<string, Vector3> Posicoes = new Dictionary<string, Vector3>
    {
        ["chipSpot"] = new Vector3(120, 40, 300), ["finalSpot"] = new Vector3(0, 0, -1200),
        ["venceuSpot"] = new Vector3(0, 300, -800), ["derrotaSpot"] = new Vector3(0, 0, -600),
    };

    /// <summary>The keys the game's hints name: the action each raises and its part of the value.</summary>
    static readonly Dictionary<string, (string acao, float x, float y)> Teclas = new Dictionary<string, (string, float, float)>
    {
        ["R"] = ("moverJogador", 1, 0),
        ["W"] = ("girarJogador", 0, 1), ["S"] = ("girarJogador", 0, -1), ["A"] = ("girarJogador", -1, 0), ["D"] = ("girarJogador", 1, 0),
        ["Q"] = ("rotacionarJogador", -1, 0), ["E"] = ("rotacionarJogador", 1, 0),
        ["Shift"] = ("ativarTurbo", 1, 0), ["Espaco"] = ("inputDialogos", 1, 0), ["2"] = ("ativarAbsorver", 1, 0), ["Esc"] = ("ativarMenu", 1, 0),
    };

    readonly Dictionary<string, InputAction> acoes = new Dictionary<string, InputAction>();
    readonly HashSet<string> apertadas = new HashSet<string>();
    string cenaAtual;

    public Hospedeiro(TextWriter saida)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Mundo.Saida = saida;
        Mundo.Reinicia();
        foreach (var acao in Teclas.Values.Select(t => t.acao).Distinct())
            acoes[acao] = new InputAction(acao == "girarJogador" ? Vector2.zero : 0f);
    }

    /// <summary>Starts in the scene and runs the commands, until their end or until the game quits.</summary>
    public void Roda(string cena, TextReader comandos)
    {
        Carrega(cena);
        string linha;
        while (!Mundo.Encerrado && (linha = comandos.ReadLine()) != null) Executa(linha);
    }

    /// <summary>Builds a scene as Unity loads one: objects and scripts, then the fields, then Awake and Start.</summary>
    public void Carrega(string cena)
    {
        Mundo.DescarregaCena();
        Mundo.CenaPedida = null;
        cenaAtual = cena;
        Mundo.Escreve($"cena {cena}");
        switch (cena)
        {
            case "Carregar":
                Cria("CarregarTela", typeof(CarregarTela));
                Cria("Fade", false, typeof(CarregaFadeOut));
                break;
            case "Intro":
                Cria("CenaIntro", typeof(CenaIntro));
                break;
            case "Menu":
                Cria("Menu", typeof(Menu));
                break;
            case "Jogo":
                Cria("Som", typeof(SistemaSom));
                Cria("Missao", typeof(MissaoSystem));
                Cria("Cinematica", typeof(CinematicaSystem));
                Cria("Dialogo", typeof(DialogoSystem));
                Cria("Jogador", typeof(Servidor), typeof(PlayerControl), typeof(Collider));
                Cria("Onda", false, typeof(SistemaOnda), typeof(Collider));
                Cria("CameraCinematica", typeof(CameraControl));
                Cria("Fade", typeof(FadeSystem));
                Cria("MenuJogo", typeof(MenuJogo));
                Cria("GrandeAsteroide", false, typeof(FinalControl)).transform.position = new Vector3(0, 0, -5000);
                for (var i = 1; i <= 3; i++) Cria("Fraqueza" + i, typeof(FraquezaSystem), typeof(Collider)).tag = "Fraqueza";
                for (var i = 1; i <= 15; i++) Cria("Pulsar" + i, typeof(PulsarSystem), typeof(Collider)).tag = "Pulsar";
                Cria("Chip", false, typeof(PulsarSystem), typeof(Collider)).tag = "Chip";
                for (var i = 1; i <= 25; i++) Cria("MiniAsteroide" + i, typeof(MiniAsteroide), typeof(Collider)).tag = "Mini Asteroide";
                break;
            default:
                throw new ArgumentException($"cena desconhecida: {cena}");
        }
        foreach (var objeto in Mundo.Objetos.ToList())
        {
            var scripts = objeto.GetComponents<MonoBehaviour>();
            Mundo.Escreve($"  {objeto.name} ({string.Join(", ", scripts.Select(s => s.GetType().Name))}){(objeto.activeSelf ? "" : " inativo")}");
            foreach (var script in scripts) Liga(objeto, script);
        }
        Mundo.Inicia();
    }

    /// <summary>Runs one command line; a line it cannot read prints why and is skipped.</summary>
    public void Executa(string linha)
    {
        var partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0) return;
        try
        {
            switch (partes[0])
            {
                case "aperta":
                case "solta":
                    Tecla(partes[1], partes[0] == "aperta");
                    break;
                case "espera":
                    for (var passos = (int)MathF.Round(float.Parse(partes[1]) / Mundo.Intervalo); passos > 0 && !Mundo.Encerrado; passos--)
                    {
                        Mundo.ExecutaPasso();
                        Conclui();
                    }
                    break;
                case "evento":
                    Objeto(partes[1]).SendMessage(partes[2], partes.Length > 3 ? partes[3] : null);
                    break;
                case "toca":
                    Mundo.Toca(Objeto(partes[1]), Objeto(partes[2]));
                    break;
                case "separa":
                    Mundo.Separa(Objeto(partes[1]), Objeto(partes[2]));
                    break;
                case "posiciona":
                    Objeto(partes[1]).transform.position = new Vector3(float.Parse(partes[2]), float.Parse(partes[3]), float.Parse(partes[4]));
                    break;
                case "mostra":
                    Mostra();
                    break;
                default:
                    throw new ArgumentException($"comando desconhecido: {partes[0]}");
            }
            Conclui();
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            Mundo.Escreve($"linha ignorada \"{linha}\": {e.Message}");
        }
    }

    GameObject Cria(string nome, params Type[] componentes) => Cria(nome, true, componentes);

    GameObject Cria(string nome, bool ativo, params Type[] componentes)
    {
        var objeto = new GameObject(nome, ativo);
        foreach (var tipo in componentes) objeto.AddComponent(tipo);
        return objeto;
    }

    /// <summary>
    /// Sets each public field the way the scripts' code implies: scripts by their type, shared
    /// things by the table, and the rest to a blank named after the field (the blank art).
    /// </summary>
    void Liga(GameObject dono, MonoBehaviour script)
    {
        foreach (var campo in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var tipo = campo.FieldType;
            if (typeof(MonoBehaviour).IsAssignableFrom(tipo))
                campo.SetValue(script, Mundo.Objetos.Select(o => o.GetComponent(tipo)).First(c => c != null));
            else if (tipo == typeof(InputActionReference))
                campo.SetValue(script, new InputActionReference { action = acoes[campo.Name] });
            else if (tipo == typeof(AudioClip))
                campo.SetValue(script, new AudioClip(campo.Name));
            else if (tipo == typeof(AudioMixer))
                campo.SetValue(script, new AudioMixer(campo.Name));
            else if (tipo == typeof(GameObject) || typeof(Component).IsAssignableFrom(tipo))
            {
                var nome = Compartilhados.TryGetValue(campo.Name, out var outro) ? outro ?? dono.name : campo.Name;
                var alvo = Mundo.Objetos.FirstOrDefault(o => o.name == nome) ?? Vazio(nome);
                campo.SetValue(script, tipo == typeof(GameObject) ? alvo : alvo.GetComponent(tipo) ?? alvo.AddComponent(tipo));
            }
        }
    }

    GameObject Vazio(string nome)
    {
        var vazio = new GameObject(nome, !ComecamInativos.Contains(nome));
        if (Posicoes.TryGetValue(nome, out var posicao)) vazio.transform.position = posicao;
        return vazio;
    }

    GameObject Objeto(string nome) =>
        Mundo.Objetos.FirstOrDefault(o => o.name == nome) ?? throw new ArgumentException($"objeto {nome} não existe na cena {cenaAtual}");

    /// <summary>Raises the key's action with the value of its keys still held.</summary>
    void Tecla(string tecla, bool aperta)
    {
        if (!Teclas.TryGetValue(tecla, out var dados)) throw new ArgumentException($"tecla desconhecida: {tecla}");
        if (aperta ? !apertadas.Add(tecla) : !apertadas.Remove(tecla)) return;
        var seguradas = apertadas.Where(t => Teclas[t].acao == dados.acao).Select(t => Teclas[t]).ToList();
        var valor = new Vector2(seguradas.Sum(t => t.x), seguradas.Sum(t => t.y));
        acoes[dados.acao].Aciona(seguradas.Count == 0 ? null : dados.acao == "girarJogador" ? valor : (object)valor.x);
    }

    /// <summary>The end of the frame: destroyed objects go, and a scene asked for loads.</summary>
    void Conclui()
    {
        Mundo.FimDoQuadro();
        if (Mundo.CenaPedida != null) Carrega(Mundo.CenaPedida);
    }

    void Mostra()
    {
        Mundo.Escreve($"cena {cenaAtual}, timeScale {Time.timeScale}");
        foreach (var objeto in Mundo.Objetos)
        {
            var posicao = objeto.transform.position;
            Mundo.Escreve($"  {objeto.name}{(objeto.activeSelf ? "" : " (inativo)")}{(posicao.Equals(Vector3.zero) ? "" : $" em {posicao}")}");
            foreach (var estado in objeto.GetComponents<Component>().Select(c => c.Estado).Where(e => e != null))
                Mundo.Escreve($"    {estado}");
            // A script's public numbers and flags, as the inspector shows them.
            foreach (var script in objeto.GetComponents<MonoBehaviour>())
            {
                var campos = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(c => c.FieldType.IsPrimitive);
                if (campos.Any()) Mundo.Escreve($"    {script.GetType().Name}: {string.Join(", ", campos.Select(c => $"{c.Name} {c.GetValue(script)}"))}");
            }
        }
    }
}
