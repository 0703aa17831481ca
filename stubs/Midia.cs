// Stand-in for Unity, not Unity: animation, sound and effects as the scripts call them. There is no
// picture and no sound: each change a player would see or hear prints one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds the current state and the float parameters. With no transitions here, a Play of the
    /// current state starts it again, unless it was already played in the step before (held).
    /// </summary>
    public class Animator : Component
    {
        string estado = "";
        int passoPlay = -2;
        readonly Dictionary<string, float> parametros = new Dictionary<string, float>();

        public void Play(string nome)
        {
            if (nome != estado || Mundo.Passo - passoPlay > 1) Mundo.Escreve($"{gameObject.name}: anima \"{nome}\"");
            estado = nome;
            passoPlay = Mundo.Passo;
        }

        public void SetFloat(string nome, float valor) => parametros[nome] = valor;

        /// <summary>Moves the parameter toward the value, with dampTime as its time constant.</summary>
        public void SetFloat(string nome, float valor, float dampTime, float deltaTime)
        {
            var atual = GetFloat(nome);
            parametros[nome] = atual + (valor - atual) * (1 - MathF.Exp(-deltaTime / dampTime));
        }

        public float GetFloat(string nome) => parametros.TryGetValue(nome, out var valor) ? valor : 0f;

        public override string Estado => $"animator \"{estado}\"" + string.Concat(parametros.Select(p => $" {p.Key}={p.Value:0.###}"));
    }

    public class AudioClip
    {
        public string name;

        public AudioClip(string name) => this.name = name;
    }

    /// <summary>
    /// A looping clip plays until stopped; a one-shot counts as playing only through the step after
    /// its Play, so a later Play of it is heard again.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        AudioClip tocando;
        bool pausado;
        int passoPlay;

        bool Tocando => tocando != null && !pausado && (loop || Mundo.Passo - passoPlay <= 1);

        public void Play()
        {
            if (!Tocando || tocando != clip) Mundo.Escreve($"{gameObject.name}: toca{(clip == null ? "" : " " + clip.name)}");
            tocando = clip;
            pausado = false;
            passoPlay = Mundo.Passo;
        }

        public void Stop()
        {
            if (Tocando) Mundo.Escreve($"{gameObject.name}: para");
            tocando = null;
        }

        public void Pause()
        {
            if (Tocando) Mundo.Escreve($"{gameObject.name}: pausa");
            pausado = true;
        }
    }

    /// <summary>Play and Stop, shared by ParticleSystem and VisualEffect.</summary>
    public class Efeito : Component
    {
        bool tocando;

        public void Play()
        {
            if (!tocando) Mundo.Escreve($"{gameObject.name}: liga");
            tocando = true;
        }

        public void Stop()
        {
            if (tocando) Mundo.Escreve($"{gameObject.name}: desliga");
            tocando = false;
        }
    }

    public class ParticleSystem : Efeito
    {
    }
}

namespace UnityEngine.VFX
{
    public class VisualEffect : Efeito
    {
        readonly Dictionary<string, bool> valores = new Dictionary<string, bool>();

        public void SetBool(string nome, bool valor)
        {
            if (valores.GetValueOrDefault(nome) != valor) Mundo.Escreve($"{gameObject.name}: {nome} = {valor}");
            valores[nome] = valor;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        public string name;
        readonly Dictionary<string, float> valores = new Dictionary<string, float>();

        public AudioMixer(string name) => this.name = name;

        public void SetFloat(string nome, float valor)
        {
            if (!valores.TryGetValue(nome, out var antes) || antes != valor) Mundo.Escreve($"{name}: {nome} = {valor}");
            valores[nome] = valor;
        }
    }
}
