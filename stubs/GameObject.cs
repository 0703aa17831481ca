// Stand-in for Unity, not Unity: GameObject and the components the scripts use, written from the
// scripts' calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; }
        readonly List<Component> componentes = new List<Component>();

        public GameObject(string name, bool ativo = true)
        {
            this.name = name;
            activeSelf = ativo;
            transform = (Transform)AddComponent(typeof(Transform));
            Mundo.Objetos.Add(this);
        }

        public void SetActive(bool valor)
        {
            if (valor == activeSelf) return;
            activeSelf = valor;
            Mundo.Escreve($"{name}: {(valor ? "ativo" : "inativo")}");
            if (valor) Mundo.Acorda(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() where T : class => componentes.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type tipo) => componentes.FirstOrDefault(tipo.IsInstanceOfType);

        public T[] GetComponents<T>() => componentes.OfType<T>().ToArray();

        public Component AddComponent(Type tipo)
        {
            var componente = (Component)Activator.CreateInstance(tipo);
            componente.gameObject = this;
            componentes.Add(componente);
            return componente;
        }

        /// <summary>
        /// Calls the method on each component that has it (any access). A text value is converted
        /// to the parameter's type, as the host reads it from a command.
        /// </summary>
        public void SendMessage(string metodo, object valor = null)
        {
            var alvos = componentes.Where(c => Mundo.Metodo(c.GetType(), metodo) != null).ToList();
            if (alvos.Count == 0) Mundo.Escreve($"{name}: nenhum componente tem o método {metodo}");
            foreach (var alvo in alvos)
            {
                var parametros = Mundo.Metodo(alvo.GetType(), metodo).GetParameters();
                if (parametros.Length == 0)
                {
                    Mundo.Envia(alvo, metodo);
                    continue;
                }
                var tipo = parametros[0].ParameterType;
                Mundo.Envia(alvo, metodo, valor is string texto && tipo != typeof(string)
                    ? Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture) : valor);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        /// <summary>What the host's `mostra` prints for this component, if anything.</summary>
        public virtual string Estado => null;
    }

    public class MonoBehaviour : Component
    {
        internal bool acordado, iniciado;

        public void Invoke(string metodo, float atraso) => Mundo.Agenda(this, metodo, atraso);

        public static void Destroy(GameObject objeto) => Mundo.Destroi(objeto, false);

        public static void DestroyImmediate(GameObject objeto) => Mundo.Destroi(objeto, true);
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void Rotate(Vector3 eixo, float angulo) => rotation = rotation * Quaternion.AngleAxis(angulo, eixo);

        /// <summary>Euler angles in the object's own space, applied z, then x, then y.</summary>
        public void Rotate(float x, float y, float z) =>
            rotation = rotation * Quaternion.AngleAxis(y, Vector3.up) * Quaternion.AngleAxis(x, Vector3.right) * Quaternion.AngleAxis(z, new Vector3(0, 0, 1));
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public override string Estado => $"posição {transform.position}, velocidade {linearVelocity}, rotação {transform.rotation}";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
