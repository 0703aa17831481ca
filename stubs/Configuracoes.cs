// Stand-in for Unity, not Unity: saved preferences, settings, quitting and scene loading, kept in
// memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

        public static float GetFloat(string chave) => valores.TryGetValue(chave, out var valor) && valor is float f ? f : 0f;

        public static int GetInt(string chave, int padrao = 0) => valores.TryGetValue(chave, out var valor) && valor is int i ? i : padrao;

        public static void SetFloat(string chave, float valor) => Guarda(chave, valor);

        public static void SetInt(string chave, int valor) => Guarda(chave, valor);

        static void Guarda(string chave, object valor)
        {
            if (!valor.Equals(valores.GetValueOrDefault(chave))) Mundo.Escreve($"PlayerPrefs: {chave} = {valor}");
            valores[chave] = valor;
        }
    }

    public static class QualitySettings
    {
        internal static int nivel;

        public static int GetQualityLevel() => nivel;

        public static void SetQualityLevel(int valor)
        {
            if (valor != nivel) Mundo.Escreve($"QualitySettings: nível {valor}");
            nivel = valor;
        }
    }

    public static class Screen
    {
        internal static bool cheia = true;

        public static bool fullScreen
        {
            get => cheia;
            set
            {
                if (value != cheia) Mundo.Escreve($"Screen: fullScreen = {value}");
                cheia = value;
            }
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Mundo.Escreve("Application: Quit");
            Mundo.Encerrado = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in Unity, the scene changes after the current frame.</summary>
        public static void LoadScene(string nome) => Mundo.CenaPedida = nome;
    }
}
