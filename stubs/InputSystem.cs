// Stand-in for Unity, not Unity: Input System actions as the scripts use them. The host raises them
// from typed keys.
using System;

namespace UnityEngine.InputSystem
{
    public class InputActionReference
    {
        public InputAction action { get; set; }
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            public InputAction action { get; internal set; }
        }

        public event Action<CallbackContext> started, performed, canceled;
        readonly object repouso;
        object valor;
        bool emCurso;

        /// <summary>The rest value also sets the value's type (float or Vector2).</summary>
        public InputAction(object repouso) => this.repouso = valor = repouso;

        public T ReadValue<T>() where T : struct => (T)valor;

        /// <summary>
        /// Raised by the host with the value of the keys held, or null once the last one is
        /// released: started then performed from rest, performed on a change, canceled at release.
        /// </summary>
        public void Aciona(object novo)
        {
            var contexto = new CallbackContext { action = this };
            if (novo == null)
            {
                if (!emCurso) return;
                emCurso = false;
                valor = repouso;
                Mundo.Protege("canceled", () => canceled?.Invoke(contexto));
                return;
            }
            valor = novo;
            if (!emCurso)
            {
                emCurso = true;
                Mundo.Protege("started", () => started?.Invoke(contexto));
            }
            Mundo.Protege("performed", () => performed?.Invoke(contexto));
        }
    }
}
